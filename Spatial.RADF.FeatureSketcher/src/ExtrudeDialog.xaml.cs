/*
 * Runs a modeless WPF dialog for the values of an extrude: height, draft angle and four flags.
 * These values live in an ExtrudeDialogData object that the constructor binds to the controls.
 * Edits to the checkboxes and text boxes, and the preview and OK buttons, call into
 * RadfUtilityCli. The readyToClose flag decides whether a close request is honoured. The
 * constructor places the window near the lower right of the current 3D view's native window, or
 * centres it on screen when no such view exists.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Interop;
using System.ComponentModel;
using radf_cli;

namespace Spatial.RADF.FeatureSketcher
{
    /// <summary>
    /// Interaction logic for ExtrudeDialog.xaml
    /// </summary>
    public partial class ExtrudeDialog : Window
    {
        /// <summary>
        /// Created in the constructor and replaced only there. The callback code writes and reads
        /// its properties directly, so the controls follow it through the bindings below.
        /// </summary>
        public ExtrudeDialogData data = null;
        protected bool m_bButtonClose = false;

        /// <summary>
        /// Stays false while the dialog is in use. When true, Window_Closing lets the window close
        /// and the LostFocus handlers skip their update, so losing focus during closing sends no
        /// update.
        /// </summary>
        public bool readyToClose
        {
            get { return m_bButtonClose; }
            set { m_bButtonClose = value; }
        }

        public ExtrudeDialog()
        {
            InitializeComponent();
            data = new ExtrudeDialogData();

            // Each binding uses data as its source with the default mode, which is two-way for
            // TextBox.Text and CheckBox.IsChecked. A value set through data shows in the control
            // because ExtrudeDialogData raises PropertyChanged.
            System.Windows.Data.Binding bindingHeight = new System.Windows.Data.Binding();
            bindingHeight.Source = data;
            bindingHeight.Path = new PropertyPath("Height");
            textBoxHeight.SetBinding(TextBox.TextProperty, bindingHeight);

            System.Windows.Data.Binding bindingRemove = new System.Windows.Data.Binding();
            bindingRemove.Source = data;
            bindingRemove.Path = new PropertyPath("Remove");
            checkRemove.SetBinding(CheckBox.IsCheckedProperty, bindingRemove);

            System.Windows.Data.Binding bindingReverse = new System.Windows.Data.Binding();
            bindingReverse.Source = data;
            bindingReverse.Path = new PropertyPath("Reverse");
            checkReverse.SetBinding(CheckBox.IsCheckedProperty, bindingReverse);

            System.Windows.Data.Binding bindingBothSide = new System.Windows.Data.Binding();
            bindingBothSide.Source = data;
            bindingBothSide.Path = new PropertyPath("BothSide");
            checkBothSide.SetBinding(CheckBox.IsCheckedProperty, bindingBothSide);

            System.Windows.Data.Binding bindingUserAngle = new System.Windows.Data.Binding();
            bindingUserAngle.Source = data;
            bindingUserAngle.Path = new PropertyPath("UseAngle");
            checkUserAngle.SetBinding(CheckBox.IsCheckedProperty, bindingUserAngle);

            System.Windows.Data.Binding bindingAngle = new System.Windows.Data.Binding();
            bindingAngle.Source = data;
            bindingAngle.Path = new PropertyPath("DraftAngle");
            textBoxAngle.SetBinding(TextBox.TextProperty, bindingAngle);

            // Placement needs the current facade to be a WPF DocumentViewFacade. Any other facade
            // type, or none, falls to the centre-screen branch.
            Spatial.RADF.WPF.DocumentViewFacade facade =  Core.DocumentViewFacadeManager.Instance.CurrentFacade as Spatial.RADF.WPF.DocumentViewFacade;
            if (facade != null) 
            {
                IntPtr wndHandle = facade.radfView._windowHandle;

                this.WindowStartupLocation = WindowStartupLocation.Manual;

                Spatial.RADF.Core.WinUserAPI.RECT windowInRadfView = new Core.WinUserAPI.RECT();
                Spatial.RADF.Core.WinUserAPI.GetWindowRect(wndHandle, ref windowInRadfView);

                // Aims for the bottom right corner of the view rectangle, inset 10 from the right
                // and 135 from the bottom. Example: a view with Left 0, Right 1000, Top 0 and
                // Bottom 800 and a 300 by 250 window gives left 690 and top 415.
                double left = windowInRadfView.Right - this.Width - 10;
                double top = windowInRadfView.Bottom - this.Height - 135;

                // When the dialog is wider than the view, the computed left falls at or before the
                // view's left edge. For example, a 1200-wide window in the view above gives -210,
                // so left becomes the midpoint 500. The window's left edge, not its centre, is
                // placed there.
                if (left <= windowInRadfView.Left || left >= windowInRadfView.Right)
                {
                    left = (windowInRadfView.Left + windowInRadfView.Right) / 2;
                }

                if (top <= windowInRadfView.Top || top >= windowInRadfView.Bottom)
                {
                    top = (windowInRadfView.Top + windowInRadfView.Bottom) / 2;
                }

                this.Left = left;
                this.Top = top;
            }
            else
	        {
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;                
	        }
        }

        /// <summary>
        /// Close here only completes if readyToClose is already true by then; otherwise
        /// Window_Closing cancels it.
        /// </summary>
        void okButton_Click(object sender, RoutedEventArgs e)
        {
            RadfUtilityCli.ProcessUpdate();
            RadfUtilityCli.ProcessOkButton(); 
            this.Close();                
        }

        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            RadfUtilityCli.ProcessCancelButton();
            this.Close();                
        }

        void previewButton_Click(object sender, RoutedEventArgs e)
        {
            RadfUtilityCli.ProcessUpdate();
        }

        /// <summary>
        /// For a CheckBox, IsChecked toggles and the two-way binding writes into data before Click
        /// is raised, so the update sees the new flag.
        /// </summary>
        private void checkRemove_Click(object sender, RoutedEventArgs e)
        {
            RadfUtilityCli.ProcessUpdate();
        }

        private void checkReverse_Click(object sender, RoutedEventArgs e)
        {
            RadfUtilityCli.ProcessUpdate();
        }

        private void checkBothSide_Click(object sender, RoutedEventArgs e)
        {
            RadfUtilityCli.ProcessUpdate();
        }

        private void checkUserAngle_Click(object sender, RoutedEventArgs e)
        {
            RadfUtilityCli.ProcessUpdate();
        }

        /// <summary>
        /// Also raised when UseAngle is set through data, so values pushed from CreateDialog or
        /// SetValue decide whether the angle box can be edited.
        /// </summary>
        private void checkUserAngle_Checked(object sender, RoutedEventArgs e)
        {            
            this.textBoxAngle.IsEnabled = true;
        }

        private void checkUserAngle_Unchecked(object sender, RoutedEventArgs e)
        {
            this.textBoxAngle.IsEnabled = false;
        }

        /// <summary>
        /// Parses the text itself instead of relying on the binding, so data.Height holds the typed
        /// value before the update. Text that does not parse leaves the old height in place, but
        /// the update still runs.
        /// </summary>
        private void textBoxHeight_LostFocus(object sender, RoutedEventArgs e)
        {
            if (readyToClose == false)
            {
                float value;
                if (float.TryParse(textBoxHeight.Text, out value)) data.Height = value;
                RadfUtilityCli.ProcessUpdate();
            }
        }

        /// <summary>
        /// Same steps as textBoxHeight_LostFocus, applied to the draft angle.
        /// </summary>
        private void textBoxAngle_LostFocus(object sender, RoutedEventArgs e)
        {
            if (readyToClose == false)
            {
                float value;
                if (float.TryParse(textBoxAngle.Text, out value)) data.DraftAngle = value;
                RadfUtilityCli.ProcessUpdate();
            }
        }

        /// <summary>
        /// A close that arrives with readyToClose true proceeds normally; DeleteDialog in
        /// FeatureSketcherCommandExtrude sets the flag before closing.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (readyToClose == false)
            {
                // Closing from the title bar is refused. Instead, RADF_WM_EXIT_COMMAND is posted to
                // the main window and this handler returns without waiting.
                WPF.RadfDoc.PostMessage(new System.Windows.Interop.WindowInteropHelper(Application.Current.MainWindow).Handle, WPF.RadfWindowsMessage.RADF_WM_EXIT_COMMAND, 0, 0);
                e.Cancel = true;
            }
        }
    }
}
