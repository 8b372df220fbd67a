/*
 * Connects the native sketch library's extrude command to ExtrudeDialog. InitCallbacks hands four
 * managed callbacks to the library. The library then calls CreateDialog to open the dialog with
 * starting values, SetValue to push new values, GetValue to read the current values back and
 * DeleteDialog to close it. All four act on one static dialog reference, so CreateDialog must run
 * before the others. Flags cross the boundary as ints, 1 for true and 0 for false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Spatial.RADF.WPF;
using radf_sketch_cli;
using Spatial.RADF.FeatureSketcher.Properties;
using radf_cli;

namespace Spatial.RADF.FeatureSketcher
{
    class FeatureSketcherCommandExtrude
    {
        /// <summary>
        /// Each import registers a function pointer with the library, and the stdcall convention
        /// must match the native exports.
        /// </summary>
        [DllImport("radf_sketch2700.dll", EntryPoint = "SetCreateExtrudeDialogCallback", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetCreateExtrudeDialogCallback([In] CreateDialogCallback callback);

        [DllImport("radf_sketch2700.dll", EntryPoint = "SetDeleteExtrudeDialogCallback", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetDeleteExtrudeDialogCallback([In] DeleteDialogCallback callback);

        [DllImport("radf_sketch2700.dll", EntryPoint = "SetExtrudeSetValueCallback", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetExtrudeSetValueCallback([In] SetValueCallback callback);

        [DllImport("radf_sketch2700.dll", EntryPoint = "SetExtrudeGetValueCallback", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetExtrudeGetValueCallback([In] GetValueCallback callback);

        /// <summary>
        /// These signatures must match what the library calls: flags arrive as int, and GetValue
        /// fills its arguments through ref so the library receives the values in its own variables.
        /// </summary>
        private delegate void CreateDialogCallback(double dHeight, int bReverse, int bRemove, int bBothSide, int bUseAngle, double dAngle);
        private delegate void DeleteDialogCallback();
        private delegate void GetValueCallback(ref double dHeight, ref int bReverse, ref int bRemove, ref int bBothSide, ref int bUseAngle, ref double dAngle);
        private delegate void SetValueCallback(double dHeight, int bReverse, int bRemove, int bBothSide, int bUseAngle, double dAngle);

        /// <summary>
        /// Only the most recently created dialog is tracked. A second CreateDialog replaces the
        /// reference, and later callbacks reach only the new dialog.
        /// </summary>
        private static ExtrudeDialog dlg;
        /// <summary>
        /// The delegates are kept in static fields so they stay reachable. The library holds only
        /// the marshalled function pointers, and a collected delegate would leave it calling into
        /// freed code.
        /// </summary>
        private static CreateDialogCallback createExtrudeDialogCallbackDelegate;
        private static DeleteDialogCallback deleteExtrudeDialogCallbackDelegate;
        private static SetValueCallback setValueCallbackDelegate;
        private static GetValueCallback getValueCallbackDelegate;

        /// <summary>
        /// Called from the FeatureSketcher constructor. Calling it again registers fresh delegates
        /// and replaces the stored ones.
        /// </summary>
        public static void InitCallbacks()
        {
            createExtrudeDialogCallbackDelegate = CreateDialog;
            if (createExtrudeDialogCallbackDelegate != null)
            {
                SetCreateExtrudeDialogCallback(createExtrudeDialogCallbackDelegate);
            }

            deleteExtrudeDialogCallbackDelegate = DeleteDialog;
            if (deleteExtrudeDialogCallbackDelegate != null)
            {
                SetDeleteExtrudeDialogCallback(deleteExtrudeDialogCallbackDelegate);
            }

            setValueCallbackDelegate = new SetValueCallback(SetValue);
            if (setValueCallbackDelegate != null)
            {
                SetExtrudeSetValueCallback(setValueCallbackDelegate);
            }

            getValueCallbackDelegate = new GetValueCallback(GetValue);
            if (getValueCallbackDelegate != null)
            {
                SetExtrudeGetValueCallback(getValueCallbackDelegate);
            }      
        }

        /// <summary>
        /// Show opens the dialog modelessly and returns at once, so the library regains control
        /// while the user edits. Only 1 maps to true: a flag of 2 or -1 opens the dialog unchecked.
        /// </summary>
        private static void CreateDialog(double dHeight, int bReverse, int bRemove, int bBothSide, int bUseAngle, double dAngle)
        {
            // Values are assigned after construction, so the bindings made in the ExtrudeDialog
            // constructor carry them into the controls.
            dlg = new ExtrudeDialog();
            dlg.data.Height = dHeight;
            dlg.data.Reverse = (bReverse == 1) ? true : false;
            dlg.data.Remove = (bRemove == 1) ? true : false;
            dlg.data.BothSide = (bBothSide == 1) ? true : false;
            dlg.data.UseAngle = (bUseAngle == 1) ? true : false;
            dlg.data.DraftAngle = dAngle;
            dlg.Show();
        }

        /// <summary>
        /// Setting readyToClose before Close lets Window_Closing accept the close instead of
        /// cancelling it and posting the exit command.
        /// </summary>
        private static void DeleteDialog()
        {
            dlg.readyToClose = true;
            dlg.Close();
        }

        /// <summary>
        /// Applies the same int-to-bool mapping as CreateDialog to the existing dialog, without
        /// showing it again.
        /// </summary>
        private static void SetValue(double dHeight, int bReverse, int bRemove, int bBothSide, int bUseAngle, double dAngle)
        {
            dlg.data.Height = dHeight;
            dlg.data.Reverse = (bReverse == 1) ? true : false;
            dlg.data.Remove = (bRemove == 1) ? true : false;
            dlg.data.BothSide = (bBothSide == 1) ? true : false;
            dlg.data.UseAngle = (bUseAngle == 1) ? true : false;
            dlg.data.DraftAngle = dAngle;
        }

        /// <summary>
        /// Writes every argument: Height and DraftAngle as doubles, and each flag as exactly 1 or
        /// 0, so a checked box reaches the library as 1.
        /// </summary>
        private static void GetValue(ref double dHeight, ref int iReverse, ref int iRemove, ref int iBothSide, ref int iUseAngle, ref double dAngle)
        {
            dHeight = dlg.data.Height;
            if (dlg.data.Reverse == true)
            {
                iReverse = 1;
            }
            else
            {
                iReverse = 0;
            }
            if (dlg.data.Remove == true)
            {
                iRemove = 1;
            }
            else
            {
                iRemove = 0;
            }
            if (dlg.data.BothSide == true)
            {
                iBothSide = 1;
            }
            else
            {
                iBothSide = 0;
            }
            if (dlg.data.UseAngle == true)
            {
                iUseAngle = 1;
            }
            else
            {
                iUseAngle = 0;
            }
            dAngle = dlg.data.DraftAngle;
        }
        
    }
}
