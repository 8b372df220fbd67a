/*
 * Builds the ACIS ribbon tab from XAML and binds its buttons to command objects. The constructor
 * detaches tabAcis from the ribbon declared in the XAML, exposes it through TAB for another ribbon
 * to host, and gives it a CommandImpl as data context. Each ExecuteCommand wraps a command id
 * string: its enablement comes from RadfCommandStatusCli, and it runs through RadfUtilityCli only
 * while the current facade is a WPF DocumentViewFacade. The exit command is enabled only while the
 * current document reports an active command. Both command types hook CanExecuteChanged to
 * CommandManager.RequerySuggested, so WPF decides when enablement is queried again.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using radf_cli;
using radf_acis_cli;


namespace Spatial.RADF.FeatureACIS
{
	/// <summary>
	/// Interaction logic for FeatureACISRibbon.xaml
	/// </summary>
	public partial class FeatureACISRibbon : UserControl
	{
		public Microsoft.Windows.Controls.Ribbon.RibbonTab TAB
		{ get; set; }
		
		public FeatureACISRibbon()
		{
			InitializeComponent();
			// A WPF element can have only one logical parent, so the tab must leave rbnAcis before
			// the host ribbon can add it.
			rbnAcis.Items.Remove(tabAcis);
			TAB = tabAcis;
			tabAcis.Loaded += new RoutedEventHandler(FeatureACISRibbon_Loaded);
			// The tab and its children inherit this object as their binding source.
			tabAcis.DataContext = new CommandImpl();
		}
		void FeatureACISRibbon_Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// Specifies whether execution of a given command (defined in args)
		/// should be enabled.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="args"></param>
		void OnCanExecute(object target, CanExecuteRoutedEventArgs args)
		{
			// Always true, so any command routed to this handler is enabled.
			args.CanExecute = true;
		}
		public class CommandImpl
		{
			public ExecuteCommand cmdNewAcisPart { get; set; }
			public ExecuteCommand cmdImportGraphical { get; set; }
			public ExecuteCommand cmdImportBRep { get; set; }
			public ExecuteCommand cmdImportAcis { get; set; }
			public ExecuteCommand cmdReverse { get; set; }
			public ExecuteCommand cmdEraseBody { get; set; }

			public ExitCammandCommand cmdExitCommand { get; set; }

			public CommandImpl()
			{
				// The second argument is kept in m_bRefresh; only cmdEraseBody passes false.
				cmdNewAcisPart = new ExecuteCommand("cmd_acis_new_doc", true);
                cmdImportGraphical = new ExecuteCommand("cmd_iopex_acis_import", true);
                cmdImportBRep = new ExecuteCommand("cmd_acis_brep_import", true);
                cmdImportAcis = new ExecuteCommand("cmd_import_acis", true);
                cmdReverse = new ExecuteCommand("cmd_reverse_body", true);
                cmdEraseBody = new ExecuteCommand("cmd_erase_body", false);
                cmdExitCommand = new ExitCammandCommand();
			}

			public class ExecuteCommand : ICommand
			{
				protected string m_CommandId;
				protected bool m_bRefresh;
                public ExecuteCommand(string CommandId, bool bRefresh = false)
				{
					m_CommandId = CommandId;
					m_bRefresh = bRefresh;
				}

                public bool CanExecute(object parameter)
				{
                    // A new status object is built on every query, and WPF queries again each time
                    // RequerySuggested fires.
                    return new RadfCommandStatusCli(m_CommandId).IsStatusExacutable();
				}

				public event EventHandler CanExecuteChanged
				{
					// Forwarding to RequerySuggested means handlers are called when WPF suggests a
					// requery, not when command state changes.
					add { CommandManager.RequerySuggested += value; }
					remove { CommandManager.RequerySuggested -= value; }
				}

				public void Execute(object parameter)
				{
                    // When another facade type is current, Execute does nothing.
                    if (Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade is WPF.DocumentViewFacade)
                    {
                        RadfUtilityCli.RunCommand(m_CommandId);
                    }
				}
			}
			public class ExitCammandCommand : ICommand
			{
				public ExitCammandCommand() { }

				public bool CanExecute(object parameter)
				{
					// Stays false when there is no WPF facade or it has no document.
					bool bAllowClick = false;
                    WPF.DocumentViewFacade facade = Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade as WPF.DocumentViewFacade;
                    if (facade != null && facade.radfDoc != null)
					{
                        bAllowClick = facade.radfDoc.IsActiveCommand();
					}
					return bAllowClick;
				}

				public event EventHandler CanExecuteChanged
				{
					add { CommandManager.RequerySuggested += value; }
					remove { CommandManager.RequerySuggested -= value; }
				}

				public void Execute(object parameter)
				{
                    RadfUtilityCli.ExitCommand();
				}
			}
		}
	}
}
