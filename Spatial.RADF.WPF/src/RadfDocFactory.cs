/*
 * Plugin factory that reports whether it can create RadfDoc documents and builds them by type
 * name. Initialize and Terminate toggle a static flag shared by all factory instances and a
 * per-instance licence flag.
 */
using System;
using Spatial.RADF.Core;

namespace Spatial.RADF.WPF
{
    public class RadfDocFactory : IDocumentPluginFactory
    {
        public RadfDocFactory()
        {
        }

        #region IPluginFactory

        /// <summary>
        /// Static, so the first Initialize on any instance marks every instance as initialized,
        /// while licensed is set only on the instance that made that call.
        /// </summary>
        private static bool initialized = false;
        private bool licensed;

        public virtual bool IsLicensed
        {
            get
            {
                // Before Initialize has run, or after Terminate, IsLicensed reports true.
                if (!initialized)
                    return true;
                return licensed;
            }
        }

        public virtual bool Initialize()
        {
            if (!initialized)
            {
                licensed = true;
                initialized = true;
            }
            return true;
        }

        public virtual bool Terminate()
        {
            initialized = false;
            licensed = false;
            return true;
        }
        #endregion IPluginFactory

        #region IDocumentPluginFactory

        /// <summary>
        /// Matching is an exact, case-sensitive comparison with RadfDoc.TypeName; null or empty
        /// gives false.
        /// </summary>
        public virtual bool CanCreate(String type)
        {
            if (String.IsNullOrEmpty(type))
                return false;
            if (type.Equals(RadfDoc.TypeName))
                return true;

            return false;
        }

        public virtual IDocument Create(UId id)
        {
            // Passes true for isAssembly on every call.
            return RadfDoc.MakeNewDocument(id, true);
        }
        #endregion IDocumentPluginFactory
    }
}
