/*
 * Plugin factory that the host uses to make the debug feature. Create checks the ribbon and makes
 * at most one FeatureDebug per factory instance, building its ribbon tab at once. Activated and
 * Feature then report that instance. Initialize and Terminate do no work and report success, and
 * IsLicensed is always true.
 */
using Spatial.RADF.CoreGui;
using Spatial.RADF.Core;
using radf_debug_cli;
using System.Windows.Controls;

namespace Spatial.RADF.FeatureDebug
{
    [PluginFactory("FeatureDebugFactory", "Factory for Debug Feature", "")]
    public class FeatureDebugFactory : IFeatureFactory, IPluginFactory
    {
        public static RadfDebugCli _radfDebugCli;

        private FeatureDebug feature = null;

        public FeatureDebugFactory()
        {
            // The field is static, so each new factory replaces it and it holds the RadfDebugCli
            // of the last factory constructed.
            _radfDebugCli = new RadfDebugCli();
        }

        public string Id
        {
            get { return "FeatureDebugFactory"; }
        }

        public string Title
        {
            get { return Spatial.RADF.FeatureDebug.Properties.Resources.sDebug; }
        }

        public bool Activated
        {
            get { return feature != null; }
        }

        public IFeature Feature
        {
            get { return feature; }
        }

        public bool Initialize()
        {
            return true;
        }

        public bool Terminate()
        {
            return true;
        }

        public bool IsLicensed
        {
            get { return true; }
        }

        /// <summary>
        /// Order matters: a control that is not a Ribbon throws before anything changes, and a
        /// second call throws because feature is already set, so the first feature is never
        /// replaced.
        /// </summary>
        public IFeature Create(Control ribbon, CreateFeatureWindowCallback createFeatureWindow, CreateView3DWindowCallback createView3DWindowCallback)
        {
            if (!(ribbon is Microsoft.Windows.Controls.Ribbon.Ribbon))
                throw new RadfException("FeatureDebugFactory needs a WPF Ribbon to create a new feature.");

            if (Activated)
                throw new RadfException("FeatureDebugFactory is already activated");

            feature = new FeatureDebug(ribbon as Microsoft.Windows.Controls.Ribbon.Ribbon);
            feature.CreateRibbonTab();
            return feature;
        }

    }
}
