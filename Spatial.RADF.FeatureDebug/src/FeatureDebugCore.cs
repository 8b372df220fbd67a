/*
 * Carries out the debug actions behind the ribbon's debug buttons by passing each one to the
 * native CLI layer. One action hands a fixed name to RadfUtilityCli and needs no open document.
 * Every other action first looks up the current document view and calls the matching debug method
 * on its document's RadfDocCli. The class keeps no state, so callers create a fresh instance for
 * each click.
 */
using System.Windows;
using radf_cli;
using Spatial.RADF.WPF;
using Spatial.RADF.Core;
namespace Spatial.RADF.FeatureDebug
{
    internal sealed class FeatureDebugCore
    {

        /// <summary>
        /// Runs without looking up a document view, so it still reaches the CLI when no
        /// DocumentViewFacade is current.
        /// </summary>
        public void DoExecutedDebugSaveRoot()
        {
            radf_cli.RadfUtilityCli.DebugCommand("Save_Root");
        }

        public void DoExecutedDebugHistory()
        {
            // The as-cast gives null both when no facade is current and when the current one is of
            // another type, and either way the debug call is skipped without any error.
            Spatial.RADF.WPF.DocumentViewFacade docView = DocumentViewFacadeManager.Instance.CurrentFacade as Spatial.RADF.WPF.DocumentViewFacade;
            
            if (docView == null)
                return;
            docView.radfDoc.RadfDocCli.DebugHistory();
        }

        public void DoExecutedDebugLifeCycle()
        {
            Spatial.RADF.WPF.DocumentViewFacade docView = DocumentViewFacadeManager.Instance.CurrentFacade as Spatial.RADF.WPF.DocumentViewFacade;
           
            if (docView == null)
                return;

            docView.radfDoc.RadfDocCli.DebugLifeCycle();
        }

        public void DoExecutedDebugCommand()
        {
            Spatial.RADF.WPF.DocumentViewFacade docView = DocumentViewFacadeManager.Instance.CurrentFacade as Spatial.RADF.WPF.DocumentViewFacade;
            
            if (docView == null)
                return;

            docView.radfDoc.RadfDocCli.DebugCommand();
        }

        public void DoExecutedDebugSelection()
        {
            Spatial.RADF.WPF.DocumentViewFacade docView = DocumentViewFacadeManager.Instance.CurrentFacade as Spatial.RADF.WPF.DocumentViewFacade;
            if (docView == null)
                return;

            docView.radfDoc.RadfDocCli.DebugSelection();
        }

        public void DoExecutedDebugPerformance()
        {
            Spatial.RADF.WPF.DocumentViewFacade docView = DocumentViewFacadeManager.Instance.CurrentFacade as Spatial.RADF.WPF.DocumentViewFacade;
            if (docView == null)
                return;

            docView.radfDoc.RadfDocCli.DebugPerformance();
        }
    }
}
