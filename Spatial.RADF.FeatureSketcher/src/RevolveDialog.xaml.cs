/*
 * Gathers revolve settings (start and end angle, remove, reverse, and whether angles are set) and
 * relays the user's actions to RADF. The constructor binds the controls to a RevolveDialogData and
 * places the window near the lower right of the current view's window. Control changes and the
 * preview button call RadfUtilityCli.ProcessUpdate, and OK and Cancel call their RADF handlers
 * before closing. Every close passes through Window_Closing. While readyToClose is false, it
 * cancels the close and posts an exit-command message to the main window instead.
 */
using System;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;
using radf_cli;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using System.Windows.Interop;

namespace Spatial.RADF.FeatureSketcher
{
    /// <summary>
    /// Interaction logic for RevolveDialog.xaml
    /// </summary>
    public partial class RevolveDialog : Window
    {
        protected bool m_bButtonClose = false;
        /// <summary>
        /// Gates Window_Closing. It starts false, so a close from Close(), the title bar or the
        /// system is cancelled and replaced by an exit message. A close goes through only once this
        /// is set to true.
        /// </summary>
        public bool readyToClose {get { return m_bButtonClose;} set { m_bButtonClose = value; }}
        /// <summary>
        /// Public holder of the bound values, so the controls and any reader share one object.
        /// </summary>
        public RevolveDialogData data;

        public RevolveDialog()
        {
            InitializeComponent();

            //Create custom data
            data = new RevolveDialogData();

            //Bind textbox to data
            System.Windows.Data.Binding textBinding1 = new System.Windows.Data.Binding();
            // No Mode is set, so TextBox.Text's default applies: two-way, with the source updated
            // when the box loses focus.
            textBinding1.Source = data;
            textBinding1.Path = new System.Windows.PropertyPath("StartAngle");
            textBoxStartAngle.SetBinding(TextBox.TextProperty, textBinding1);

            //Bind checkbox to data
            System.Windows.Data.Binding bindRemove = new System.Windows.Data.Binding();
            bindRemove.Source = data;
            bindRemove.Path = new System.Windows.PropertyPath("Remove");
            // IsChecked binds two-way by default, so clicking the box writes straight into data.
            checkRemove.SetBinding(CheckBox.IsCheckedProperty, bindRemove);

            //Bind checkbox to data
            System.Windows.Data.Binding bindReverse = new System.Windows.Data.Binding();
            bindReverse.Source = data;
            bindReverse.Path = new System.Windows.PropertyPath("Reverse");
            checkReverse.SetBinding(CheckBox.IsCheckedProperty, bindReverse);

            //Bind checkbox to data
            System.Windows.Data.Binding bindSetAngle = new System.Windows.Data.Binding();
            bindSetAngle.Source = data;
            bindSetAngle.Path = new System.Windows.PropertyPath("SetAngle");
            checkAngle.SetBinding(CheckBox.IsCheckedProperty, bindSetAngle);

            //Bind textbox to data
            System.Windows.Data.Binding textBinding2 = new System.Windows.Data.Binding();
            textBinding2.Source = data;
            textBinding2.Path = new System.Windows.PropertyPath("EndAngle");
            textBoxEndAngle.SetBinding(TextBox.TextProperty, textBinding2);

            //Update window based on data
            textBoxStartAngle.IsEnabled = false;
            // The angle boxes start disabled to match SetAngle's initial false. checkAngle_Checked
            // and checkAngle_Unchecked switch them afterwards.
            textBoxEndAngle.IsEnabled = false;

            //Get Coords
            Spatial.RADF.WPF.DocumentViewFacade dVFacade = Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade as Spatial.RADF.WPF.DocumentViewFacade;
            if (dVFacade != null)
            {
                // The view's native window handle is needed because GetWindowRect reads the view's
                // screen rectangle.
                IntPtr mHandle = dVFacade.radfView._windowHandle;
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;

                WinUserAPI.RECT stcMainWindow = new WinUserAPI.RECT();
                WinUserAPI.GetWindowRect(mHandle, ref stcMainWindow);

                // Aims for the lower-right corner of the view. For example, Right 1600 and Width
                // 300 give X 1290, and Bottom 900 and Height 400 give Y 365.
                double dCoordX = (stcMainWindow.Right - Width) - 10;
                double dCoordY = (stcMainWindow.Bottom - Height) - 135;

                // If the aimed point falls outside the view's span, that axis uses the span's
                // midpoint instead. For example, Left 0, Right 200 and Width 300 give X -110,
                // which is at or below Left, so X becomes 100.
                if (dCoordX <= stcMainWindow.Left || dCoordX >= stcMainWindow.Right)
                    dCoordX = ((stcMainWindow.Left + stcMainWindow.Right) / 2);
                if (dCoordY <= stcMainWindow.Top || dCoordY >= stcMainWindow.Bottom)
                    dCoordY = ((stcMainWindow.Top + stcMainWindow.Bottom) / 2);

                Left = dCoordX;
                Top = dCoordY;
            }
            else
            {
                // Without a WPF facade there is no view rectangle to place against, so the window
                // is centred on the screen.
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
        }

        void okButton_Click(object sender, RoutedEventArgs e)
        {
            //Call ok
            RadfUtilityCli.ProcessUpdate();
            // An update is pushed before the OK call so that RADF receives the dialog's latest
            // values first.
            RadfUtilityCli.ProcessOkButton();
            // Close raises Window_Closing, so the window only actually closes if readyToClose is
            // already true.
            Close();
        }

        void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            //Call cancel
            RadfUtilityCli.ProcessCancelButton();
            // As with OK, this close is subject to the readyToClose check in Window_Closing.
            Close();
        }

        void previewButton_Click(object sender, RoutedEventArgs e)
        {
            //Call update
            RadfUtilityCli.ProcessUpdate();
        }

        private void checkAngle_Checked(object sender, RoutedEventArgs e)
        {
            // Enabling the angle boxes also enables Reverse. checkAngle_Unchecked disables all
            // three again.
            textBoxStartAngle.IsEnabled = true;
            textBoxEndAngle.IsEnabled = true;
            checkReverse.IsEnabled = true;
        }

        private void checkAngle_Unchecked(object sender, RoutedEventArgs e)
        {
            textBoxStartAngle.IsEnabled = false;
            textBoxEndAngle.IsEnabled = false;
            checkReverse.IsEnabled = false;
        }

        private void checkAngle_Click(object sender, RoutedEventArgs e)
        {
            // Click is raised after the box has toggled and Checked or Unchecked has run, so the
            // update sees the new state.
            RadfUtilityCli.ProcessUpdate();
        }

        private void textBoxStartAngle_LostFocus(object sender, RoutedEventArgs e)
        {
            float dValue = 0;
            // The text is parsed with the current culture. Text that fails to parse leaves
            // data.StartAngle unchanged, but the update still runs.
            if (float.TryParse(textBoxStartAngle.Text, out dValue))
            {
                data.StartAngle = dValue;
            }
            RadfUtilityCli.ProcessUpdate();
        }

        private void textBoxEndAngle_LostFocus(object sender, RoutedEventArgs e)
        {
            float dValue = 0;
            if (float.TryParse(textBoxEndAngle.Text, out dValue))
            {
                // Same rule as the start angle. The float result widens to the double property.
                data.EndAngle = dValue;
            }
            RadfUtilityCli.ProcessUpdate();
        }


        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (readyToClose == false)
            {
                // The message goes to the application's main window, not to this dialog.
                IntPtr handle = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;

                //SKT_ON_REVOLVE_DLG_CANCEL 
                RadfDoc.PostMessage(handle, RadfWindowsMessage.RADF_WM_EXIT_COMMAND, 0, 0);
                e.Cancel = true;
            }
        }

        private void checkReverse_Click(object sender, RoutedEventArgs e)
        {
            // Reverse changes only trigger an update. The value itself reaches data through the
            // IsChecked binding.
            RadfUtilityCli.ProcessUpdate();
        }
    }

    /// <summary>
    /// Summary description for RevolveDialogData
    /// </summary>
    /// 
    public class RevolveDialogData : INotifyPropertyChanged
    {
        /// <summary>
        /// The defaults match the dialog's initial look: zero angles and every box unchecked.
        /// </summary>
        private double dStartAngle = 0;
        private double dEndAngle = 0;
        private bool bReverse = false;
        private bool bSetAngle = false;
        private bool bRemove = false;

        /// <summary>
        /// Every setter raises this on each assignment, even when the value is unchanged, so bound
        /// controls refresh after code-side writes such as those in the LostFocus handlers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public double StartAngle
        {
            get { return dStartAngle; }
            set
            {
                dStartAngle = value;
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("StartAngle"));
                }
            }
        }

        public double EndAngle
        {
            get { return dEndAngle; }
            set
            {
                dEndAngle = value;
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("EndAngle"));
                }
            }
        }

        public bool Reverse
        {
            get { return bReverse; }
            set
            {
                bReverse = value;
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Reverse"));
                }
            }
        }

        public bool SetAngle
        {
            get { return bSetAngle; }
            set
            {
                bSetAngle = value;
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("SetAngle"));
                }
            }
        }

        public bool Remove
        {
            get { return bRemove; }
            set
            {
                bRemove = value;
                if (this.PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Remove"));
                }
            }
        }
    }
}
