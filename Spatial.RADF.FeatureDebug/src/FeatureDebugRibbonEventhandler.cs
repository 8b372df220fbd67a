/*
 * Supplies the WPF commands that the debug tab binds to, collected in CommandImpl and set as the
 * tab's DataContext. Three kinds forward to the native layer: ExecuteCommand runs a named command
 * through RadfUtilityCli, OnOffCommand does the same but also mirrors the command's on state onto
 * a toggle button, and DebugCommand maps a debug type name to a FeatureDebugCore method.
 * ExitCammandCommand ends the document's active command. Every command ties CanExecuteChanged to
 * CommandManager.RequerySuggested, so WPF re-asks CanExecute on its own input and focus changes
 * instead of the commands raising the event.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Windows.Controls.Ribbon;
using radf_cli;

namespace Spatial.RADF.FeatureDebug
{
    public partial class FeatureDebugRibbon
    {
        /// <summary>
        /// Set by the constructor to the detached tab; FeatureDebug reads it to add the tab to the
        /// application ribbon.
        /// </summary>
        public RibbonTab TAB;
        void FeatureDebugRibbon_Loaded(object sender, RoutedEventArgs e)
        {
 
        }

        /// <summary>
        /// One instance per tab; each property is a command object that lives as long as the tab's
        /// DataContext, and the property names are what the bindings in the tab refer to.
        /// </summary>
        public class CommandImpl
        {
            // debug command
            public DebugCommand cmdDebugSaveRoot { get; set; }
            public ExecuteCommand cmdDebugSaveSnapshot { get; set; }
            public DebugCommand cmdDebugHistory { get; set; }
            public DebugCommand cmdDebugLifeCycle { get; set; }
            public DebugCommand cmdDebugCommand { get; set; }
            public DebugCommand cmdDebugSelection { get; set; }
            public ExecuteCommand cmdDebugAddBlock { get; set; }
            public OnOffCommand cmdDebugOnOffHistory { get; set; }
             public DebugCommand cmdDebugTestPerformance { get; set; }
             public ExecuteCommand cmdDebugSegmentBrowser { get; set; }
             public OnOffCommand cmdDebugOnOffHyperMode { get; set; }
            public ExecuteCommand cmdSwitchSketchKernel { get; set; }
            public ExecuteCommand cmdDebugGetInfo { get; set; }
            public ExecuteCommand cmdUserDebug1 { get; set; }
            public ExecuteCommand cmdUserDebug2 { get; set; }
            public ExecuteCommand cmdUserDebug3 { get; set; }
            public ExecuteCommand cmdUserDebug4 { get; set; }
            public ExecuteCommand cmdUserDebug5 { get; set; }

            public ExitCammandCommand cmdExitCommand { get; set; }

            /// <summary>
            /// The string given to each command is its key: for ExecuteCommand and OnOffCommand it
            /// is the name passed to the native command status and run calls, and for DebugCommand
            /// it must match a case in DebugCommand.Execute.
            /// </summary>
            public CommandImpl()
            {
                cmdDebugSaveRoot = new DebugCommand("SaveRoot");
                cmdDebugSaveSnapshot = new ExecuteCommand("cmd_debug_save_snapshot");
                cmdDebugHistory = new DebugCommand("History");
                cmdDebugLifeCycle = new DebugCommand("LifeCycle");
                cmdDebugCommand = new DebugCommand("Command");
                cmdDebugSelection = new DebugCommand("Selection");
                cmdDebugAddBlock = new ExecuteCommand("cmd_debug_add_blocks");
                cmdDebugOnOffHistory = new OnOffCommand("cmd_debug_toggle_history");
                cmdDebugTestPerformance = new DebugCommand("Performance");
                cmdDebugSegmentBrowser = new ExecuteCommand("cmd_debug_segment_browser");
                cmdDebugOnOffHyperMode = new OnOffCommand("cmd_debug_onoff_hyper_mode");
                cmdSwitchSketchKernel = new ExecuteCommand("cmd_switch_sketch_container");
                cmdDebugGetInfo = new ExecuteCommand("cmd_debug_get_info");
                cmdUserDebug1 = new ExecuteCommand("cmd_user_debug1");
                cmdUserDebug2 = new ExecuteCommand("cmd_user_debug2");
                cmdUserDebug3 = new ExecuteCommand("cmd_user_debug3");
                cmdUserDebug4 = new ExecuteCommand("cmd_user_debug4");
                cmdUserDebug5 = new ExecuteCommand("cmd_user_debug5");

                cmdExitCommand = new ExitCammandCommand();
            }

            /// <summary>
            /// Button command whose enabled state and action both come from the native command
            /// named by m_CommandId.
            /// </summary>
            public class ExecuteCommand : ICommand
            {
                protected string m_CommandId;
                protected bool m_bRefresh;

                public ExecuteCommand(string CommandId, bool bRefresh=false)
                {
                    m_CommandId = CommandId;
                    m_bRefresh = bRefresh;
                }

                /// <summary>
                /// A new RadfCommandStatusCli is built on every query, so the state is read fresh
                /// each time WPF requeries.
                /// </summary>
                public bool CanExecute(object parameter)
                {
                    return new RadfCommandStatusCli(m_CommandId).IsStatusExacutable();
                }

                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }

                }

                /// <summary>
                /// The command runs only when the current facade is a DocumentViewFacade; otherwise
                /// the click does nothing.
                /// </summary>
                public void Execute(object parameter)
                {
                    if ( ((Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade) as Spatial.RADF.WPF.DocumentViewFacade) == null)
                        return;
            
                    RadfUtilityCli.RunCommand(m_CommandId);
                }
            }

            /// <summary>
            /// Like ExecuteCommand, but meant for toggle buttons whose checked state must follow
            /// the native command.
            /// </summary>
            public class OnOffCommand : ICommand
            {
                protected string m_CommandId;
                protected bool m_bRefresh;

                public OnOffCommand(string CommandId, bool bRefresh=false)
                {
                    m_CommandId = CommandId;
                    m_bRefresh = bRefresh;
                }

                /// <summary>
                /// Besides answering the query, this sets the toggle button's IsChecked from
                /// IsStatusOn when the button is passed as the parameter, so the check mark is
                /// refreshed on each requery rather than only on click.
                /// </summary>
                public bool CanExecute(object parameter)
                {
                    RadfCommandStatusCli CommandStatus = new RadfCommandStatusCli(m_CommandId);
                    bool result = CommandStatus.IsStatusExacutable();
                    if (parameter != null && parameter is RibbonToggleButton)
                        (parameter as RibbonToggleButton).IsChecked = CommandStatus.IsStatusOn();
                    return result;
                }

                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }

                }

                public void Execute(object parameter)
                {
                    if(((Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade) as Spatial.RADF.WPF.DocumentViewFacade) == null)
                        return;

                    RadfUtilityCli.RunCommand(m_CommandId);
                }
            }

            /// <summary>
            /// Enabled whenever a facade is current, whatever its type.
            /// </summary>
            public class DebugCommand : ICommand
            {
                private string m_DebugType;

                public DebugCommand(string debug_type)
                {
                    m_DebugType = debug_type;
                }

                /// <summary>
                /// This test is looser than the DocumentViewFacade cast done in FeatureDebugCore,
                /// so a facade of another type enables the button while most actions then return
                /// without doing anything.
                /// </summary>
                public bool CanExecute(object parameter)
                {
                    return !Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacadeIsEmpty();
                }

                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }

                }

                /// <summary>
                /// For example, cmdDebugHistory holds "History", so a click reaches
                /// DoExecutedDebugHistory and then RadfDocCli.DebugHistory on the current document.
                /// A type string that matches no case falls into default and does nothing.
                /// </summary>
                public void Execute(object parameter)
                {
                    FeatureDebugCore aCore = new FeatureDebugCore();
                    switch (m_DebugType)
                    {
                        case "SaveRoot":
                            aCore.DoExecutedDebugSaveRoot();
                            break;
                        case "History":
                            aCore.DoExecutedDebugHistory();
                            break;
                        case "LifeCycle":
                            aCore.DoExecutedDebugLifeCycle();
                            break;

                        case "Command":
                            aCore.DoExecutedDebugCommand();
                            break;
                        case "Selection":
                            aCore.DoExecutedDebugSelection();
                            break;
                        case "Performance":
                            aCore.DoExecutedDebugPerformance();
                            break;

                        default:
                            break;
                    }

                }
            }

            public class ExitCammandCommand : ICommand
            {
                public ExitCammandCommand()
                {
                }

                /// <summary>
                /// Enabled only while the current DocumentViewFacade has a document whose
                /// IsActiveCommand is true; with no such view or no document the button stays
                /// disabled.
                /// </summary>
                public  bool CanExecute(object parameter)
                {
                    bool isActive = false;
                    WPF.DocumentViewFacade docView = (Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade) as WPF.DocumentViewFacade;
                    if (docView != null && docView.radfDoc != null)
                    {
                        isActive = docView.radfDoc.IsActiveCommand();
                    }
                    return isActive;
                }

                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }

                }

                /// <summary>
                /// Does not check the document again and relies on CanExecute having enabled the
                /// button.
                /// </summary>
                public  void Execute(object parameter)
                {
                    RadfUtilityCli.ExitCommand();
                }
            }
        }
    }
}
