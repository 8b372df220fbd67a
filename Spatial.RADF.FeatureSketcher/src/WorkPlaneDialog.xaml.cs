/*
 * Code-behind for the work-plane window. The constructor binds the Euler-axis combo and six text
 * boxes to a WorkplaneDialogData object and places the window near the lower right of the current
 * document view. Edits reach the data object through those bindings. Focus loss, axis changes and
 * OK then ask the native layer to update through RadfUtilityCli. A close is refused unless
 * readyToClose is set; otherwise the window posts an exit command to the main window and stays
 * open. ComboElement supplies the Id and Name pairs shown in the axis combo.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Interop;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using RadfDoc = Spatial.RADF.WPF.RadfDoc;
using UserControl = System.Windows.Controls.UserControl;
using Window = System.Windows.Window;

namespace Spatial.RADF.FeatureSketcher
{
    /// <summary>
    /// Interaction logic for WorkPlaneDialog.xaml
    /// </summary>
    public partial class WorkPlaneDialog : Window
    {
        /// <summary>
        /// Set by the owning command just before Close so that Window_Closing lets the window shut;
        /// while it is true, losing focus in a text box no longer triggers an update.
        /// </summary>
        protected bool m_bButtonClose;
        public bool readyToClose
        {
            get
            {
                return m_bButtonClose;
            }
            set
            {
                m_bButtonClose = value;
            }
        }

        /// <summary>
        /// Starts true and is cleared by both OK and Cancel, so it stays true only when the window
        /// was closed some other way.
        /// </summary>
        private bool bCancelFlagAfterClose;
        public bool CancelFlagAfterClose
        {
            get
            {
                return bCancelFlagAfterClose;
            }
            set
            {
                bCancelFlagAfterClose = value;
            }
        }
        public WorkplaneDialogData data;

        public WorkPlaneDialog()
        {
            InitializeComponent();
            data = new WorkplaneDialogData();
            bCancelFlagAfterClose = true;
            // The combo shows each ComboElement's Name but exposes its Id as the selected value,
            // which the binding writes to EulerAxisId.
            cmbEulerAxis.DisplayMemberPath = "Name";
            cmbEulerAxis.SelectedValuePath = "Id";
            Binding cwBinding = new Binding();
            cwBinding.Source = data;
            cwBinding.Path = new System.Windows.PropertyPath("EulerAxisId");
            cmbEulerAxis.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty, cwBinding);


            Binding sBindingOrigin_X = new Binding();
            // PropertyChanged pushes every keystroke into data instead of waiting for focus loss,
            // so a get callback sees the text as currently typed.
            sBindingOrigin_X.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            sBindingOrigin_X.Source = data;
            sBindingOrigin_X.Path = new System.Windows.PropertyPath("OriginX");
            txtBoxOriginX.SetBinding(System.Windows.Controls.TextBox.TextProperty, sBindingOrigin_X);

            Binding sBindingOrigin_Y = new Binding();
            sBindingOrigin_Y.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            sBindingOrigin_Y.Source = data;
            sBindingOrigin_Y.Path = new System.Windows.PropertyPath("OriginY");
            txtBoxOriginY.SetBinding(System.Windows.Controls.TextBox.TextProperty, sBindingOrigin_Y);

            Binding sBindingOrigin_Z = new Binding();
            sBindingOrigin_Z.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            sBindingOrigin_Z.Source = data;
            sBindingOrigin_Z.Path = new System.Windows.PropertyPath("OriginZ");
            txtBoxOriginZ.SetBinding(System.Windows.Controls.TextBox.TextProperty, sBindingOrigin_Z);


            Binding sBindingAngle_1 = new Binding();
            sBindingAngle_1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            sBindingAngle_1.Source = data;
            sBindingAngle_1.Path = new System.Windows.PropertyPath("Angle1");
            txtAngle1.SetBinding(System.Windows.Controls.TextBox.TextProperty, sBindingAngle_1);

            Binding sBindingAngle_2 = new Binding();
            sBindingAngle_2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            sBindingAngle_2.Source = data;
            sBindingAngle_2.Path = new System.Windows.PropertyPath("Angle2");
            txtAngle2.SetBinding(System.Windows.Controls.TextBox.TextProperty, sBindingAngle_2);

            Binding sBindingAngle_3 = new Binding();
            sBindingAngle_3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            sBindingAngle_3.Source = data;
            sBindingAngle_3.Path = new System.Windows.PropertyPath("Angle3");
            txtAngle3.SetBinding(System.Windows.Controls.TextBox.TextProperty, sBindingAngle_3);


            DocumentViewFacade facade = DocumentViewFacadeManager.Instance.CurrentFacade as DocumentViewFacade;
            if (facade != null)
            {
                // The window is placed relative to the document view's screen rectangle rather
                // than the main window.
                IntPtr topHwnd = facade.radfView._windowHandle;
                WindowStartupLocation = System.Windows.WindowStartupLocation.Manual;
                WinUserAPI.RECT rect = new WinUserAPI.RECT();
                WinUserAPI.GetWindowRect(topHwnd, ref rect);
                {
                    // Aims for the view's lower-right area, 10 in from the right and 135 up from
                    // the bottom; for example, a view spanning 0 to 1000 by 0 to 800 with a 300 by
                    // 400 window gives left 690 and top 265.
                    double left = rect.Right - Width - 10;
                    double top = rect.Bottom - Height - 135;
                    // If the left edge would fall outside the view's horizontal span, as when a
                    // 1200-wide window gives left -210 against rect.Left 0, it falls back to the
                    // view's midpoint, 500; the vertical check works the same way.
                    if (left <= rect.Left || left >= rect.Right)
                        left = (rect.Left + rect.Right)/2;
                    if (top <= rect.Top || top >= rect.Bottom)
                        top = (rect.Top + rect.Bottom)/2;
                    Left = left;
                    Top = top;
                }
            }
            else
                WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // The update runs before the OK notification so the native side takes the latest bound
            // values before it confirms.
            radf_cli.RadfUtilityCli.ProcessUpdate();
            radf_cli.RadfUtilityCli.ProcessOkButton();
            bCancelFlagAfterClose = false;
            // Unless readyToClose was already set, Window_Closing cancels this close and posts an
            // exit command instead.
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            radf_cli.RadfUtilityCli.ProcessCancelButton();
            bCancelFlagAfterClose = false;
            this.Close();
        }
        private void txtBoxOrigin_LostFocus(object sender, RoutedEventArgs e)
        {
            // Skips the update once the dialog is being closed, because focus can leave a text box
            // during shutdown.
            if(!readyToClose)
                radf_cli.RadfUtilityCli.ProcessUpdate();
        }

        private void txtRotate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!readyToClose)
                radf_cli.RadfUtilityCli.ProcessUpdate();
        }

        private void cmbEulerAxis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshControlStatus();
            radf_cli.RadfUtilityCli.ProcessUpdate();
        }



        /// <summary>
        /// Subscribing only after the first render keeps the selection applied while ItemsSource
        /// and the binding settle from calling ProcessUpdate.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            cmbEulerAxis.SelectionChanged += new SelectionChangedEventHandler(cmbEulerAxis_SelectionChanged);
            RefreshControlStatus();
        }

        private void RefreshControlStatus()
        {
            // Relabels the angle boxes for the chosen convention; any id other than 0 or 1 leaves
            // the labels as they were.
            switch (data.EulerAxisId)
            {
                case 0: // XYZ
                    lblAngle1.Content = "X";
                    lblAngle2.Content = "Y";
                    lblAngle3.Content = "Z";
                    break;
                case 1: //ZYZ
                    lblAngle1.Content = "Z";
                    lblAngle2.Content = "Y'";
                    lblAngle3.Content = "Z''";
                    break;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!readyToClose)
            {
                // Posting rather than sending lets this handler return and cancel the close before
                // the main window handles the exit command.
                RadfDoc.PostMessage(new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle, RadfWindowsMessage.RADF_WM_EXIT_COMMAND, 0, 0);
                e.Cancel = true;
            }
        }
    }
    /// <summary>
    /// Item for the Euler-axis combo: Id is the value bound to EulerAxisId and Name is the text
    /// shown.
    /// </summary>
    public class ComboElement
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public override string ToString()
        {
            // Formatting through {0} turns a null Name into an empty string instead of returning
            // null.
            return string.Format("{0}", Name);
        }
    }
}
