/*
 * Singleton that lets the native save routine notify every open view before and after a document
 * is saved. InitCallbacks must run to hand both callbacks to radf2900.dll. Each callback then
 * walks all document containers and calls the matching method on every view's RadfViewCli. The
 * delegates live in fields of the static instance, so they stay reachable for the life of the
 * process.
 */
using radf_cli;
using System.Runtime.InteropServices;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;

namespace Spatial.RADF.WPF
{
    public class RadfSaveRestoreUtilityInterface
    {
        // Singleton

        private RadfSaveRestoreUtilityInterface()
        {
        }

        /// <summary>
        /// Created when the class is first used; the private constructor keeps it the only
        /// instance.
        /// </summary>
        static RadfSaveRestoreUtilityInterface instance = new RadfSaveRestoreUtilityInterface();

        public static RadfSaveRestoreUtilityInterface Instance
        {
            get
            {
                return instance;
            }
        }
        #region C++/CLI Interface
        private delegate void SetPreProcessBeforeSaveCallback();
        private delegate void SetPostProcessAfterSaveCallback();

        #region declaration_C_function
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void Set_SetPreProcessBeforeSaveCallback([In] SetPreProcessBeforeSaveCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void Set_SetPostProcessAfterSaveCallback([In] SetPostProcessAfterSaveCallback callback);
        #endregion declaration_C_function

        SetPreProcessBeforeSaveCallback setpreProcessBeforeSaveCallbackDelegate;
        SetPostProcessAfterSaveCallback setpostProcessAfterSaveCallbackDelegate;
        #region member_function
        /// <summary>
        /// Stores each delegate in a field before passing it, so the function pointer held by
        /// native code stays valid.
        /// </summary>
        public void InitCallbacks()
        {
            // setup callbacks
            setpreProcessBeforeSaveCallbackDelegate = this.PreProcessBeforeSave;
            if (setpreProcessBeforeSaveCallbackDelegate != null)
                Set_SetPreProcessBeforeSaveCallback(setpreProcessBeforeSaveCallbackDelegate);
            setpostProcessAfterSaveCallbackDelegate = this.PostProcessAfterSave;
            if (setpostProcessAfterSaveCallbackDelegate != null)
                Set_SetPostProcessAfterSaveCallback(setpostProcessAfterSaveCallbackDelegate);

        }

        /// <summary>
        /// Visits every container by index, skipping null entries, and every view in each. Every
        /// view must be a RadfView, since the as cast gives null for any other type and the
        /// following call would then throw.
        /// </summary>
        private void PreProcessBeforeSave()
        {
            DocumentViewContainerManager documentMgr = Spatial.RADF.Core.DocumentViewContainerManager.Instance;
            for (int index = 0; index < documentMgr.Count; index++)
            {
                DocumentViewContainer documentViewContainer = documentMgr[index];
                if (documentViewContainer != null)
                {

                    foreach (IView radfView in documentViewContainer.Views)
                    {
                        (radfView as RadfView).RadfViewCli.PreProcessBeforeSave();
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of PreProcessBeforeSave, calling PostProcessAfterSave in the same container and
        /// view order.
        /// </summary>
        private void PostProcessAfterSave()
        {
            DocumentViewContainerManager documentMgr = Spatial.RADF.Core.DocumentViewContainerManager.Instance;
            for (int index = 0; index < documentMgr.Count; index++)
            {
                DocumentViewContainer documentViewContainer = documentMgr[index];
                if (documentViewContainer != null)
                {
                    foreach (IView radfView in documentViewContainer.Views)
                    {
                        (radfView as RadfView).RadfViewCli.PostProcessAfterSave();
                    }
                }
            }
        }
        #endregion member_function
        #endregion C++/CLI Interface
    }
}
