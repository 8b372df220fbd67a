/*
 * Shows a modal dialog for entering a U and V position. The constructor creates a UVPositionValue
 * and binds the two text boxes to its U and V properties, so typed text is converted into the
 * object held in the public dValue field. It then places the window near the lower right of the
 * current document view's window, or centres it on screen when no DocumentViewFacade is current.
 * OK and Cancel only set DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Spatial.RADF.CoreGui;
using System.Windows.Data;
using Spatial.RADF.Core;
using System.ComponentModel;
namespace Spatial.RADF.WPF
{
    /// <summary>
    /// Lógica de interacción para InputUVPositionDialog.xaml
    /// </summary>
    public partial class InputUVPositionDialog : Window
    {
        /// <summary>
        /// Replaced in the constructor; it holds whatever the user typed, even after Cancel.
        /// </summary>
        public UVPositionValue dValue = null;
        public InputUVPositionDialog()
        {
            InitializeComponent();

            dValue = new UVPositionValue();

            // A binding with only a source set uses the TextBox default: two-way, updating when
            // the box loses focus. Text that cannot convert to double leaves U unchanged.
            Binding bindPosU = new Binding();
            bindPosU.Source = dValue;
            bindPosU.Path = new PropertyPath("U");
            textBoxInputU.SetBinding(TextBox.TextProperty, bindPosU);

            Binding bindPosV = new Binding();
            bindPosV.Source = dValue;
            bindPosV.Path = new PropertyPath("V");
            textBoxInputV.SetBinding(TextBox.TextProperty, bindPosV);

            DocumentViewFacade facade = DocumentViewFacadeManager.Instance.CurrentFacade as DocumentViewFacade;
            if (null != facade)
            {
                IntPtr hWnd = facade.radfView._windowHandle;
                this.WindowStartupLocation = WindowStartupLocation.Manual;

                WinUserAPI.RECT rect = new WinUserAPI.RECT();
                WinUserAPI.GetWindowRect(hWnd, ref rect);

                // Example: the view window spans 100 to 900 horizontally and Width is 300, so
                // dLeft is 900 - 300 - 10 = 590. That is inside the window, so it is kept. With
                // Width 900 it would be -10, so it falls back to the midpoint 500, which places
                // the dialog's left edge there.
                double dLeft = rect.Right - this.Width - 10;
                double dTop = rect.Bottom - this.Height - 135;

                //if outside window position, center it on the window.
                if (dLeft <= rect.Left || dLeft >= rect.Right)
                    dLeft = (rect.Left + rect.Right) / 2;
                if (dTop >= rect.Bottom || dTop <= rect.Top)
                    dTop = (rect.Top + rect.Bottom) / 2;

                this.Left = dLeft;
                this.Top = dTop;
            }
            else
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


    }

    /// <summary>
    /// Each setter raises PropertyChanged even when the value is unchanged.
    /// </summary>
    public class UVPositionValue : INotifyPropertyChanged
    {
        private double dU = 0.0;
        private double dV = 0.0;

        public event PropertyChangedEventHandler PropertyChanged;

        public double U
        {
            get
            {
                return dU;
            }
            set
            {
                dU = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("U"));
            }
        }

        public double V
        {
            get
            {
                return dV;
            }
            set
            {
                dV = value;
                if (null != PropertyChanged)
                    PropertyChanged(this, new PropertyChangedEventArgs("V"));
            }
        }
    }

}
