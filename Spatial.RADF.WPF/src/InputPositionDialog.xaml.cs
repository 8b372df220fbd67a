using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Spatial.RADF.Core;
namespace Spatial.RADF.WPF
{
	/// <summary>
	/// InputPositionDialog.xaml 的交互逻辑
	/// </summary>
	public partial class InputPositionDialog : Window
	{
		public PositionValue dValue;
		public InputPositionDialog()
		{
			InitializeComponent();
			// X, Y and Z bind with the default lost-focus trigger; text that does not convert to a
			// double leaves the previous coordinate.
			dValue = new PositionValue();
			System.Windows.Data.Binding textBind1 = new System.Windows.Data.Binding();
			textBind1.Source = dValue;
			textBind1.Path = new System.Windows.PropertyPath("X");
			textBoxInputX.SetBinding(TextBox.TextProperty, textBind1);
			System.Windows.Data.Binding textBind2 = new System.Windows.Data.Binding();
			textBind2.Source = dValue;
			textBind2.Path = new System.Windows.PropertyPath("Y");
			textBoxInputY.SetBinding(TextBox.TextProperty, textBind2);
			System.Windows.Data.Binding textBind3 = new System.Windows.Data.Binding();
			textBind3.Source = dValue;
			textBind3.Path = new System.Windows.PropertyPath("Z");
			textBoxInputZ.SetBinding(TextBox.TextProperty, textBind3);
			DocumentViewFacade facade = DocumentViewFacadeManager.Instance.CurrentFacade as DocumentViewFacade;
			if (facade != null)
			{
				IntPtr dialogParentWnd = facade.radfView._windowHandle;
				// set dialog box location
				WindowStartupLocation = WindowStartupLocation.Manual;
				// get window size and position of the main window
				Spatial.RADF.Core.WinUserAPI.RECT mainWindowRect = new Spatial.RADF.Core.WinUserAPI.RECT();
				// Example: with Right 1000 and Bottom 800 the 260 by 190 dialog lands at 730, 485;
				// a narrow view with Left 900 fails the check and X is centred at 950.
				Spatial.RADF.Core.WinUserAPI.GetWindowRect(dialogParentWnd, ref mainWindowRect);
				// dialogox is located at lower right side of the main window
				double dialogX = mainWindowRect.Right - Width - 10;
				double dialogY = mainWindowRect.Bottom - Height - 135;
				// if dialogOX falls out of main window, dialog box is located at the center of the main window
				if (dialogX <= mainWindowRect.Left || dialogX >= mainWindowRect.Right)
					dialogX = (mainWindowRect.Left + mainWindowRect.Right) / 2;
				// if dialogOY falls out of main window, dialog box is located at the center of the main window
				if (dialogY <= mainWindowRect.Top || dialogY >= mainWindowRect.Bottom)
					dialogY = (mainWindowRect.Top + mainWindowRect.Bottom) / 2;
				Left = dialogX;
				Top = dialogY;
			}
			else
				WindowStartupLocation = WindowStartupLocation.CenterScreen;
		}

		/// <summary>
		/// Setting DialogResult closes a dialog shown with ShowDialog, which then returns this
		/// value.
		/// </summary>
		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}
	}

		//Value:
	public class PositionValue: System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// Each setter raises PropertyChanged even when the value is unchanged.
		/// </summary>
		private double dX;
		private double dY;
		private double dZ;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public double X{
		get{return dX;}
			set{
				dX = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("X"));
			}
		}
		public double Y{
		get{return dY;}
			set{
				dY = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Y"));
			}
		}
		public double Z{
			get{return dZ;}
			set{
				dZ = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Z"));
			}
		}
	}
}
