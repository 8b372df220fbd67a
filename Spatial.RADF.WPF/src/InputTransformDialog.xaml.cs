using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Spatial.RADF.Core;
using radf_cli;
namespace Spatial.RADF.WPF
{
	/// <summary>
	/// Interaction logic for InputTransformDialog.xaml
	/// </summary>
	public partial class InputTransformDialog : Window
	{

		/// <summary>
		/// The bound data object; the caller reads the entered origin, angles and axis order from
		/// it.
		/// </summary>
		public InputTransformDialogData data;

		#region Member Variables
		/// <summary>
		/// readyToClose and modalMode steer Window_Closing; readyToClose starts true, so by default
		/// the window can close.
		/// </summary>
		protected bool m_bButtonClose;
		protected bool m_bModal;
		#endregion

		#region Member Access Methods
		public bool readyToClose
		{
			get { return m_bButtonClose; }
			set { m_bButtonClose = value; }
		}
		public bool modalMode
		{
			get { return m_bModal; }
			set { m_bModal = value; }
		}
		#endregion

		#region Constructor
		public InputTransformDialog()
		{
			InitializeComponent();
			//Note: The following lines are dependent on the contents of the bound data's data class.
			// We instance a data class and feed it to the binding system, which pulls out elements from
			// the data class.
			data = new InputTransformDialogData();
			m_bButtonClose = true;
			//Note: This defines the text format to display in the combobox, in this case we want the "Name" part of
			// each data class.
			cmbEulerAxis.DisplayMemberPath = "Name";
			//Note: This defines the hidden data behind each display, in this case each name is associated with an id number.
			cmbEulerAxis.SelectedValuePath = "Id";

			//Note: This defines where the displayed selection of the combobox goes.
			Binding cmbEulerAxisSelectedValueBind = new Binding();
			cmbEulerAxisSelectedValueBind.Source = data;
			cmbEulerAxisSelectedValueBind.Path = new PropertyPath("EulerAxisId");
			cmbEulerAxis.SetBinding(Selector.SelectedValueProperty, cmbEulerAxisSelectedValueBind);

			// Set up binding data.
			Binding txtOrigBind1 = new Binding();
			// Text fields push to data on every keystroke rather than on lost focus, so
			// ProcessUpdate in the LostFocus handlers sees the final text.
			txtOrigBind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			txtOrigBind1.Source = data;
			txtOrigBind1.Path = new PropertyPath("OriginX");
			txtBoxOriginX.SetBinding(TextBox.TextProperty, txtOrigBind1);

			Binding txtOrigBind2 = new Binding();
			txtOrigBind2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			txtOrigBind2.Source = data;
			txtOrigBind2.Path = new PropertyPath("OriginY");
			txtBoxOriginY.SetBinding(TextBox.TextProperty, txtOrigBind2);

			Binding txtOrigBind3 = new Binding();
			txtOrigBind3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			txtOrigBind3.Source = data;
			txtOrigBind3.Path = new PropertyPath("OriginZ");
			txtBoxOriginZ.SetBinding(TextBox.TextProperty, txtOrigBind3);

			Binding txtRotBind1 = new Binding();
			txtRotBind1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			txtRotBind1.Source = data;
			txtRotBind1.Path = new PropertyPath("Angle1");
			txtAngle1.SetBinding(TextBox.TextProperty, txtRotBind1);

			Binding txtRotBind2 = new Binding();
			txtRotBind2.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			txtRotBind2.Source = data;
			txtRotBind2.Path = new PropertyPath("Angle2");
			txtAngle2.SetBinding(TextBox.TextProperty, txtRotBind2);

			Binding txtRotBind3 = new Binding();
			txtRotBind3.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
			txtRotBind3.Source = data;
			txtRotBind3.Path = new PropertyPath("Angle3");
			txtAngle3.SetBinding(TextBox.TextProperty, txtRotBind3);

			//Note: This makes an ComboBoxItem collection that defines the combobox item data.
			// ComboElement is my own class, Name is displayed, and Id is hidden data that we take from the
			// combobox later.
			ObservableCollection<ComboElement> comboEle = new ObservableCollection<ComboElement>();

			//Note: Load up the ObservableCollection (a sort of dynamic array) with ComboBox items to be 
			// bound to the actual ComboBox.

			string[] names = { "XYZ", "ZYZ" };
			// Each Id is the item's index, 0 for XYZ and 1 for ZYZ; RefreshControlStatus switches
			// on these values.
			for (int i = 0; i < names.Length; i++)
			{
				ComboElement e = new ComboElement();
				e.Id = i;
				e.Name = names[i];
				comboEle.Add(e);
			}

			//Note: Then we load it up into the ComboBox here.
			cmbEulerAxis.ItemsSource = comboEle;

			DocumentViewFacade facade = DocumentViewFacadeManager.Instance.CurrentFacade as DocumentViewFacade;
			if (facade != null)
			{
				IntPtr dialogParentWnd = facade.radfView._windowHandle;
				// set dialog box location
				WindowStartupLocation = WindowStartupLocation.Manual;
				// get window size and position of the main window
				Spatial.RADF.Core.WinUserAPI.RECT mainWindowRect = new Spatial.RADF.Core.WinUserAPI.RECT();
				// Example: with Right 1000 and Bottom 800 the 280 by 330 dialog lands at 710, 335.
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
		#endregion


		#region Event Handlers


		/// <summary>
		/// Modal mode returns the result through DialogResult; otherwise pending values are pushed
		/// with ProcessUpdate before ProcessOkButton, and the window closes itself.
		/// </summary>
		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
		if (modalMode)
			{
				DialogResult = true;
				Close();
			}
			else
			{
				RadfUtilityCli.ProcessUpdate();
				RadfUtilityCli.ProcessOkButton();
				Close();
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			if (modalMode)
			{
				DialogResult = false;
				Close();
			}
			else
			{
				RadfUtilityCli.ProcessCancelButton();
				Close();
			}
		}

		private void txtBoxOrigin_LostFocus(object sender, RoutedEventArgs e)
		{
			RadfUtilityCli.ProcessUpdate();
		}


		private void txtRotate_LostFocus(object sender, RoutedEventArgs e)
		{
			RadfUtilityCli.ProcessUpdate();
		}

		/// <summary>
		/// Labels are refreshed before ProcessUpdate runs for the newly selected order.
		/// </summary>
		private void cmbEulerAxis_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			RefreshControlStatus();
			RadfUtilityCli.ProcessUpdate();
		}
		#endregion

		/// <summary>
		/// We bind the windows content's being rendered to the event Window_ContentRendered.
		/// </summary>
		private void Window_ContentRendered(object sender, EventArgs e)
		{
			//Note: needs to happen after Window is loaded, probably.
			// if we do this before, InitComponent doesn't work, at least not in combobox.
			//We bind the combobox to an event handler forthe selection changed event.
				cmbEulerAxis.SelectionChanged += cmbEulerAxis_SelectionChanged;
			// Subscribing after first render keeps the selection applied by the binding during
			// load from firing ProcessUpdate; the labels are then set once for that selection.
			RefreshControlStatus();
		}

		/// <summary>
		/// RefreshControlStatus is a method used to update the fields.
		/// Used initially and when swapping between modes
		/// </summary>
		private void RefreshControlStatus()
		{
			// Ids other than 0 and 1 leave the labels as they are.
			switch (data.EulerAxisId)
			{
				case 0: //Coordinate Order XYZ
					lblAngle1.Content = "X";
					lblAngle2.Content = "Y";
					lblAngle3.Content = "Z";
					break;
				case 1: //Coordinate Order ZYZ
					lblAngle1.Content = "Z";
					lblAngle2.Content = "Y'";
					lblAngle3.Content = "Z''";
					break;
			}
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// In the modal mode, dialog box can be closed even if Ok or Cancel buttons are not pressed.
			if (modalMode)
				return;

			// In non-modal mode, a close without readyToClose is cancelled and RADF_WM_EXIT_COMMAND
			// is posted to the main window instead.
			if (!readyToClose)
			{
				RadfDoc.PostMessage(
					new WindowInteropHelper(Application.Current.MainWindow).Handle,
					RadfWindowsMessage.RADF_WM_EXIT_COMMAND,
					0,
					0);
				e.Cancel = true;
			}
		}

	}
}
