/*
 * Connects the native sketch library to a RevolveDialog through four callbacks: create opens the
 * dialog seeded with an angle mode, start and end angles and remove/reverse flags, set overwrites
 * those values, get copies them back, and delete closes the window. Remove and reverse cross the
 * boundary as ints in both directions. The angle mode arrives as a bool but is returned as an int.
 * InitCallbacks must be called before the native side uses any callback, and all four callbacks
 * share the static dlg stored by the latest create call.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Runtime.InteropServices;

namespace Spatial.RADF.FeatureSketcher
{
    class FeatureSketcherCommandRevolve
    {
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetCreateRevolveDialogCallback([In]CreateDialogCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetDeleteRevolveDialogCallback([In]DeleteDialogCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetRevolveSetValueCallback([In]SetValueCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetRevolveGetValueCallback([In]GetValueCallback callback);

        /// <summary>
        /// Shared by all four callbacks; only the most recently created dialog can be reached.
        /// </summary>
        private static RevolveDialog dlg;

        private delegate void CreateDialogCallback(bool bSetAngle, double dStartAngle, double dEndAngle, int bRemove, int bReverse);
        private delegate void DeleteDialogCallback();
        private delegate void SetValueCallback(bool bSetAngle, double dStartAngle, double dEndAngle, int bRemove, int bReverse);
        private delegate void GetValueCallback(ref int bSetAngle, ref double dStartAngle, ref double dEndAngle, ref int bRemove, ref int bReverse);
        
        /// <summary>
        /// Static references keep these delegates from being collected while native code still
        /// holds pointers to them.
        /// </summary>
        private static CreateDialogCallback createRevolveDialogCallbackDelegate;
        private static DeleteDialogCallback deleteRevolveDialogCallbackDelegate;
        private static SetValueCallback setValueCallbackDelegate;
        private static GetValueCallback getValueCallbackDelegate;

        public static void InitCallbacks()
        {
            createRevolveDialogCallbackDelegate = new CreateDialogCallback(CreateDialog);
            if(createRevolveDialogCallbackDelegate != null)
                SetCreateRevolveDialogCallback(createRevolveDialogCallbackDelegate);

            deleteRevolveDialogCallbackDelegate = new DeleteDialogCallback(DeleteDialog);
            if (deleteRevolveDialogCallbackDelegate != null)
                SetDeleteRevolveDialogCallback(deleteRevolveDialogCallbackDelegate);

            setValueCallbackDelegate = new SetValueCallback(SetValue);
            if (setValueCallbackDelegate != null)
                SetRevolveSetValueCallback(setValueCallbackDelegate);

            getValueCallbackDelegate = new GetValueCallback(GetValue);
            if (getValueCallbackDelegate != null)
                SetRevolveGetValueCallback(getValueCallbackDelegate);
        }

        private static void CreateDialog(bool bSetAngle, double dStartAngle, double dEndAngle, int bRemove, int bReverse)
        { 
            dlg = new RevolveDialog();
            dlg.data.StartAngle = dStartAngle;
            dlg.data.EndAngle = dEndAngle;
            dlg.data.SetAngle = bSetAngle;
            // Only exactly 1 counts as true; 0, 2 or -1 all become false, and SetValue uses the
            // same rule.
            dlg.data.Reverse = (bReverse == 1) ? true : false;
            dlg.data.Remove = (bRemove == 1) ? true : false;
            dlg.Show();
        }

        private static void DeleteDialog()
        {
            // readyToClose is raised before Close, in the same order the work-plane delete
            // callbacks use.
            dlg.readyToClose = true;
            dlg.Close();
        }

        private static void SetValue(bool bSetAngle, double dStartAngle, double dEndAngle, int bRemove, int bReverse)
        {
            dlg.data.SetAngle = bSetAngle;
            dlg.data.StartAngle = dStartAngle;
            dlg.data.EndAngle = dEndAngle;
            dlg.data.Remove = (bRemove == 1) ? true : false;
            dlg.data.Reverse = (bReverse == 1) ? true : false;
        }

        /// <summary>
        /// Each bool is turned back into 1 or 0, matching the ints that CreateDialog and SetValue
        /// accept; for example SetAngle true, Remove false and Reverse true come out as 1, 0 and 1.
        /// </summary>
        private static void GetValue(ref int iSetAngle, ref double dStartAngle, ref double dEndAngle, ref int iRemove, ref int iReverse)
        {
            if (dlg.data.SetAngle)
                iSetAngle = 1;
            else
                iSetAngle = 0;

            if (dlg.data.Remove)
                iRemove = 1;
            else
                iRemove = 0;

            if (dlg.data.Reverse)
                iReverse = 1;
            else
                iReverse = 0;
            
            dStartAngle = dlg.data.StartAngle;
            dEndAngle = dlg.data.EndAngle;
        }
    }
}
