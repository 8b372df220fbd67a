using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using AvalonDock;
using Spatial.RADF.Core;
using Spatial.RADF.CoreGui;
using Spatial.RADF.WPF;

namespace Spatial.RADF.Example
{
    /// <summary>
    /// A ribbon with the tabs of every loaded feature, over a document area with a tab for each
    /// open panel.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DocumentViewFacadeManager.Instance.FacadeCreated += facadeCreated;
            foreach (IFeatureFactory factory in PluginManager.Instance.GetFactories(typeof(IFeatureFactory)))
                factory.Create(ribbon, null, CreateView3DWindow);
            OpenDocument();
        }

        /// <summary>
        /// Opens a panel with a 3D view on the container's document; the panel always has its
        /// viewport.
        /// </summary>
        public ContentControl CreateView3DWindow(string title, bool createViewport, UId docViewContainerId)
        {
            return (ContentControl)DocumentViewFacadeManager.Instance.CreateFacade(title, docViewContainerId, RadfView.TypeName);
        }

        private void OpenDocument()
        {
            DocumentViewContainer container = CoreManager.Instance.DVCManager.CreateDocumentViewContainer();
            ((RadfDoc)container.Document).NewPartDocument();
            CreateView3DWindow("Part", true, container.DocumentViewContainerId);
        }

        private void facadeCreated(object sender, FacadeCreatedEventArgs e)
        {
            DocumentViewFacade facade = (DocumentViewFacade)e.Facade;
            facade.StateChanged += facadeStateChanged;
            TabItem tab = new TabItem();
            tab.Header = facade.Title;
            tab.Content = facade;
            documentArea.Items.Add(tab);
            documentArea.SelectedItem = tab;
        }

        private void facadeStateChanged(object sender, EventArgs e)
        {
            DocumentViewFacade facade = (DocumentViewFacade)sender;
            if (facade.State == DockableContentState.Closed)
                documentArea.Items.Remove(facade.Parent);
        }

        private void documentArea_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabItem tab = documentArea.SelectedItem as TabItem;
            if (tab != null)
                DocumentViewFacadeManager.Instance.CurrentIndex = DocumentViewFacadeManager.Instance.GetFacadeIndex((IDocumentViewFacade)tab.Content);
        }

        /// <summary>
        /// The engine posts its requests to the main window.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(engineMessage);
        }

        private IntPtr engineMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == RadfWindowsMessage.RADF_WM_OPEN_2D_DOCUMENT)
                OpenDocument();
            else if (msg == RadfWindowsMessage.RADF_WM_EXIT_COMMAND)
                RadfUtility.RadfUtilityExitCommand();
            return IntPtr.Zero;
        }

        /// <summary>
        /// Each open panel is closed; one that stays open, as when its save is cancelled, keeps
        /// the window open too.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            foreach (IDocumentViewFacade facade in DocumentViewFacadeManager.Instance.DocumentViewFacades)
            {
                if (!((DocumentViewFacade)facade).Close())
                {
                    e.Cancel = true;
                    return;
                }
            }
            base.OnClosing(e);
        }
    }
}
