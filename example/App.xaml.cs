using System.Windows;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;

namespace Spatial.RADF.Example
{
    public partial class App : Application
    {
        /// <summary>
        /// The config comes first, then its plug-ins, the core, the panels and the engine's
        /// callbacks; the window is built last, from the loaded features.
        /// </summary>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            RadfConfig.Initialize();
            CoreManager.Instance.InitPluginManager(RadfConfig.Instance.Configuration);
            CoreManager.Instance.InitCore();
            DocumentViewFacadeManager.Instance.Init(new DocumentViewFacadeFactory());
            RadfTimerInterface.Instance.InitCallbacks();
            RadfSaveRestoreUtilityInterface.Instance.InitCallbacks();

            new MainWindow().Show();
        }
    }
}
