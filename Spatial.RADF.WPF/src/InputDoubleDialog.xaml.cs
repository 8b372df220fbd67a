using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Spatial.RADF.Core;
namespace Spatial.RADF.WPF
{
	/// <summary>
	/// InputDoubleDialog.xaml 的交互逻辑
	/// </summary>
	public partial class InputDoubleDialog : Window
	{
		public DoubleValue dValue;
		public InputDoubleDialog()
		{
			InitializeComponent();
			dValue = new DoubleValue();
			System.Windows.Data.Binding textBind = new System.Windows.Data.Binding();
			textBind.Source = dValue;
			textBind.Path = new System.Windows.PropertyPath("Value");
			// TextBox.Text updates its source on lost focus by default, so dValue.Value changes
			// when the box loses focus; text that does not convert to a double leaves the value
			// unchanged.
			textBoxInputDouble.SetBinding(TextBox.TextProperty, textBind);
			DocumentViewFacade facade = DocumentViewFacadeManager.Instance.CurrentFacade as DocumentViewFacade;
			if (facade != null)
			{
				IntPtr dialogParentWnd = facade.radfView._windowHandle;
				// set dialog box location
				WindowStartupLocation = WindowStartupLocation.Manual;
				// get window size and position of the main window
				Spatial.RADF.Core.WinUserAPI.RECT mainWindowRect = new Spatial.RADF.Core.WinUserAPI.RECT();
				// Example: a view window with Right 1000 and Bottom 800 puts the 260 by 130 dialog
				// at 730, 535; a position outside the window edges falls back to the centre.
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
	public class DoubleValue: System.ComponentModel.INotifyPropertyChanged
	{
		private double dValue;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public double Value{
			get{return dValue;}
			set{
				dValue = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Value"));
			}
		}
	}

}
