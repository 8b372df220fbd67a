/*
 * Builds the sketching ribbon tab and the command objects its controls run. The constructor
 * detaches tabSketcher from rbnSketcher, publishes it through TAB and sets the tab's DataContext
 * to a CommandImpl, so bindings inside the tab resolve to CommandImpl's properties by name. Each
 * command asks a RADF source whether it is enabled: a RadfCommandStatusCli for a string id, or the
 * current document for exit, undo and redo. Its Execute then runs the id through RadfUtilityCli or
 * calls the document. All CanExecuteChanged events forward to CommandManager.RequerySuggested, so
 * WPF re-polls CanExecute on its own schedule instead of each command raising the event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using radf_cli;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;


namespace Spatial.RADF.FeatureSketcher
{

    public partial class FeatureSketcherRibbon : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Holds tabSketcher after it has been taken out of rbnSketcher, so a host can place it in
        /// a different ribbon.
        /// </summary>
        public Microsoft.Windows.Controls.Ribbon.RibbonTab TAB { get; set; }

        /// <summary>
        /// Construction/Initialization of this instance.
        /// </summary>
        public FeatureSketcherRibbon()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(FeatureSketcherRibbon_Loaded);

            //Removed Tab
            rbnSketcher.Items.Remove(tabSketcher);

            //Load Ribbon
            TAB = tabSketcher;
            // The tab was detached above because a WPF element can have only one logical parent.
            // The DataContext is set on the tab rather than on this control so its bindings still
            // reach CommandImpl once the tab lives under another parent.
            this.tabSketcher.DataContext = new CommandImpl();
        }


        void FeatureSketcherRibbon_Loaded(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Summary description for CommandImpl
        /// </summary>
        public class CommandImpl
        {
            /// <summary>
            /// Each property is built once in the constructor. CommandImpl does not raise
            /// PropertyChanged, so a bound control keeps the instance it first read even if a
            /// setter later replaces it.
            /// </summary>
            public ExecuteCommand cmdNewSketch { get; set; }
            public ExecuteCommand cmdNewWorkPlane { get; set; }
            public ExecuteCommand cmdDrawLine { get; set; }
            public ExecuteCommand cmdDrawPolyline { get; set; }
            public ExecuteCommand cmdDrawPolygon { get; set; }
            public ExecuteCommand cmdDrawEllipse { get; set; }
            public ExecuteCommand cmdDrawTan2Circles { get; set; }
            public ExecuteCommand cmdDrawCircle { get; set; }
            public ExecuteCommand cmdDrawArc { get; set; }
            public ExecuteCommand cmdDrawRect { get; set; }
            public ExecuteCommand cmdDrawSpline { get; set; }
            public ExecuteCommand cmdDrawCenterLine { get; set; }
            public ExecuteCommand cmdDrawDot { get; set; }

            /// <summary>
            /// Extrude and revolve use the same ExecuteCommand path as the drawing tools and differ
            /// only in the id they pass.
            /// </summary>
            public ExecuteCommand cmdExtrude { get; set; }
            public ExecuteCommand cmdRevolve { get; set; }

            /// <summary>
            /// Unlike the id-based commands, exit, undo and redo query the current document
            /// directly.
            /// </summary>
            public ExitCammandCommand cmdExitCommand { get; set; }

            public UndoCommand cmdUndo { get; set; }
            public RedoCommand cmdRedo { get; set; }

            /// <summary>
            /// Initializes a new instance of the CommandImpl class.
            /// </summary>
            public CommandImpl()
            {
                // Each id is passed unchanged both to RadfCommandStatusCli for enablement and to
                // RadfUtilityCli.RunCommand for execution, so one string controls both.
                cmdNewSketch = new ExecuteCommand("cmd_doc_sketch"); //New Sketch
                cmdNewWorkPlane = new ExecuteCommand("cmd_workplane"); //new work plane

                cmdDrawLine = new ExecuteCommand("cmd_create_sketch_line"); //Draw Line
                cmdDrawPolyline = new ExecuteCommand("cmd_create_sketch_polyline"); //Draw Polyline
                cmdDrawPolygon = new ExecuteCommand("cmd_create_sketch_polygon"); //Draw Polygon
                cmdDrawEllipse = new ExecuteCommand("cmd_create_sketch_ellipse"); //Draw Ellipse
                cmdDrawTan2Circles = new ExecuteCommand("cmd_create_sketch_tan_2_circles"); //Draw Tan 2 Circles
                cmdDrawCircle = new ExecuteCommand("cmd_create_sketch_circle"); //Draw Circle
                cmdDrawArc = new ExecuteCommand("cmd_create_sketch_arc"); //Draw Arc
                cmdDrawRect = new ExecuteCommand("cmd_create_sketch_rect"); //Draw Rect
                cmdDrawSpline = new ExecuteCommand("cmd_create_sketch_spline"); //Draw Spline
                cmdDrawCenterLine = new ExecuteCommand("cmd_create_sketch_center_line"); //Draw Center Line
                cmdDrawDot = new ExecuteCommand("cmd_create_sketch_dot"); //Draw Dot

                cmdExtrude = new ExecuteCommand("cmd_skt_extrude"); //Extrude
                cmdRevolve = new ExecuteCommand("cmd_skt_revolve"); //Revolve

                // Takes no id; it acts on whatever command the document reports as active.
                cmdExitCommand = new ExitCammandCommand(); //Exit Sketch / Exit feature
               
                cmdUndo = new UndoCommand(); //Undo
                cmdRedo = new RedoCommand(); //Redo
            }

            /// <summary>
            /// Summary description for ExecuteCommand
            /// </summary>
            public class ExecuteCommand : ICommand
            {
                /// <summary>
                /// The id this instance checks and runs; it is fixed at construction.
                /// </summary>
                protected string m_CommandId;
                /// <summary>
                /// Defaults to false; every instance created in CommandImpl uses the default.
                /// </summary>
                protected bool m_bRefresh;
                public ExecuteCommand(string CommandId, bool bRefresh = false)
                {
                    m_CommandId = CommandId;
                    m_bRefresh = bRefresh;
                }
                public bool CanExecute(object parameter)
                {
                    // A new status object is built on every query, so each re-poll reads the
                    // current state rather than a cached one. The parameter is ignored.
                    return new RadfCommandStatusCli(m_CommandId).IsStatusExacutable();
                }
                /// <summary>
                /// There is no explicit raise. WPF calls CanExecute again whenever RequerySuggested
                /// fires, for example after input or after
                /// CommandManager.InvalidateRequerySuggested.
                /// </summary>
                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }
                }
                public void Execute(object parameter)
                {
                    // If there is no current facade, or it is not the WPF DocumentViewFacade, the
                    // `is` test fails and the command returns silently without running.
                    if (!(Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade is Spatial.RADF.WPF.DocumentViewFacade)
                        )
                        return;
                    RadfUtilityCli.RunCommand(m_CommandId);
                }
            }//..class ExecuteCommand

            /// <summary>
            /// Summary description for OnOffCommand
            /// </summary>
            public class OnOffCommand : ICommand
            {
                protected string m_CommandId;
                protected bool m_bRefresh;
                public OnOffCommand(string CommandId, bool bRefresh = false)
                {
                    m_CommandId = CommandId;
                    m_bRefresh = bRefresh;
                }
                /// <summary>
                /// Works like ExecuteCommand but also reports an on/off state.
                /// </summary>
                public bool CanExecute(object parameter)
                {
                    RadfCommandStatusCli status = new RadfCommandStatusCli(m_CommandId);
                    bool canExecute = status.IsStatusExacutable();
                    // When the bound control passes itself as CommandParameter, each re-poll
                    // copies IsStatusOn into the toggle button's IsChecked, keeping its checked
                    // look in step with the command's state. Any other parameter only gets
                    // enablement.
                    if (parameter != null && parameter is Microsoft.Windows.Controls.Ribbon.RibbonToggleButton)
                        ((Microsoft.Windows.Controls.Ribbon.RibbonToggleButton)parameter).IsChecked = status.IsStatusOn();
                    return canExecute;
                }
                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }
                }
                public void Execute(object parameter)
                {
                    // Uses the same facade guard as ExecuteCommand.Execute.
                    if (!(Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade is Spatial.RADF.WPF.DocumentViewFacade))
                        return;
                    RadfUtilityCli.RunCommand(m_CommandId);
                }
            }//..class OnOffCommand


            /// <summary>
            /// Summary description for ExitCammand
            /// </summary>
            public class ExitCammandCommand : ICommand
            {
                public ExitCammandCommand()
                {
                }
                public bool CanExecute(object parameter)
                {
                    // Stays false when there is no WPF facade or it has no radfDoc. Otherwise the
                    // button is enabled only while the document reports an active command.
                    bool bCanExecute = false;
                    Spatial.RADF.WPF.DocumentViewFacade dVFacade =
                      Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade as
                        Spatial.RADF.WPF.DocumentViewFacade;
                    if (dVFacade != null && dVFacade.radfDoc != null)
                        bCanExecute = dVFacade.radfDoc.IsActiveCommand();
                    return bCanExecute;
                }
                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }
                }
                public void Execute(object parameter)
                {
                    // Unlike the other Execute methods, this one does not check the facade before
                    // calling ExitCommand.
                    RadfUtilityCli.ExitCommand();
                }
            }//..class ExitCammandCommand



            /// <summary>
            /// Summary description for UndoCommand
            /// </summary>
            public class UndoCommand : ICommand
            {
                public UndoCommand()
                {
                }
                public bool CanExecute(object parameter)
                {
                    bool bCanExecute = false;
                    Spatial.RADF.WPF.DocumentViewFacade dVFacade =
                      Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade as
                        Spatial.RADF.WPF.DocumentViewFacade;
                    if (dVFacade != null && dVFacade.radfDoc != null)
                        bCanExecute = dVFacade.radfDoc.CanEditUndo();
                    return bCanExecute;
                }
                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }
                }
                public void Execute(object parameter)
                {
                    Spatial.RADF.WPF.DocumentViewFacade dVFacade =
                      Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade as
                        Spatial.RADF.WPF.DocumentViewFacade;
                    // The checks are repeated here because ICommand.Execute can be called without
                    // a preceding CanExecute, and the state may have changed since the last poll.
                    if (dVFacade != null && dVFacade.radfDoc != null && dVFacade.radfDoc.CanEditUndo())
                        dVFacade.radfDoc.OnEditUndo();
                }
            }//..class UndoCommand



            /// <summary>
            /// Summary description for RedoCommand
            /// </summary>
            public class RedoCommand : ICommand
            {
                public RedoCommand()
                {
                }
                public bool CanExecute(object parameter)
                {
                    bool bCanExecute = false;
                    Spatial.RADF.WPF.DocumentViewFacade dVFacade =
                      Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade as
                        Spatial.RADF.WPF.DocumentViewFacade;
                    if (dVFacade != null && dVFacade.radfDoc != null)
                        bCanExecute = dVFacade.radfDoc.CanEditRedo();
                    return bCanExecute;
                }
                public event EventHandler CanExecuteChanged
                {
                    add { CommandManager.RequerySuggested += value; }
                    remove { CommandManager.RequerySuggested -= value; }
                }
                public void Execute(object parameter)
                {
                    Spatial.RADF.WPF.DocumentViewFacade dVFacade =
                      Spatial.RADF.Core.DocumentViewFacadeManager.Instance.CurrentFacade as
                        Spatial.RADF.WPF.DocumentViewFacade;
                    // Same re-check as UndoCommand.Execute, for the same reason.
                    if (dVFacade != null && dVFacade.radfDoc != null && dVFacade.radfDoc.CanEditRedo())
                        dVFacade.radfDoc.OnEditRedo();
                }
            }//..class RedoCommand              

        }//..class CommandImpl

    }//..class FeatureSketcherRibbon 

}
