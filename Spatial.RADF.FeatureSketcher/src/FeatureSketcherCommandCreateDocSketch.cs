/*
 * Registers four managed callbacks with the native sketch library so it can drive a
 * WorkPlaneDialog for the document-sketch command. One callback opens the dialog, one closes it,
 * and two copy an origin, an Euler-axis choice and three angles into or out of the dialog's data
 * object. InitCallbacks must run before the native side fires any of them. The set, get and delete
 * callbacks all act on the dialog that the latest create call stored in the shared static dlg
 * field. Values come in through SetCoordinate, reach the text boxes by data binding, and go back
 * out through GetCoordinate after the user edits them.
 */
using System.Windows;
using System.Runtime.InteropServices;

namespace Spatial.RADF.FeatureSketcher
{
    class FeatureSketcherCommandCreateDocSketch
    {
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetCreateDocSketchDialogCallback([In]CreateDialogCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetDeleteDocSketchDialogCallback([In]DeleteDocSketchDialogCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetDocSketchSetCoordinateCallback([In]SetCoordinateCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetDocSketchGetCoordinateCallback([In]GetCoordinateCallback callback);
        /// <summary>
        /// Single dialog shared by every callback in this class; each create call replaces it, so
        /// later set, get and delete calls reach only the newest window.
        /// </summary>
        private static WorkPlaneDialog dlg;
        private delegate void CreateDialogCallback();
        private delegate void DeleteDocSketchDialogCallback();
        private delegate void SetCoordinateCallback(double originx, double originy, double originz, int iEulerAxisId, double angle_z0, double angle_y, double angle_z1);
        private delegate void GetCoordinateCallback(ref double originx, ref double originy, ref double originz, ref int iEulerAxisId, ref double angle_z0, ref double angle_y, ref double angle_z1);
        
        /// <summary>
        /// The delegates are kept in static fields so the garbage collector keeps them alive while
        /// the native library holds function pointers made from them; a delegate held only in a
        /// local could be collected after InitCallbacks returns.
        /// </summary>
        private static CreateDialogCallback createDocSketchDialogCallbackDelegate;
        private static DeleteDocSketchDialogCallback deleteDocSketchDialogCallbackDelegate;
        private static SetCoordinateCallback setCoordinateCallbackDelegate;
        private static GetCoordinateCallback getCoordinateCallbackDelegate;

        public static void InitCallbacks()
        {
            createDocSketchDialogCallbackDelegate = new CreateDialogCallback(CreateDialog);
            if (createDocSketchDialogCallbackDelegate != null)
                SetCreateDocSketchDialogCallback(createDocSketchDialogCallbackDelegate);

            deleteDocSketchDialogCallbackDelegate = new DeleteDocSketchDialogCallback(DeleteDocSketchDialog);
            if (deleteDocSketchDialogCallbackDelegate != null)
                SetDeleteDocSketchDialogCallback(deleteDocSketchDialogCallbackDelegate);

            setCoordinateCallbackDelegate = new SetCoordinateCallback(SetCoordinate);
            if (setCoordinateCallbackDelegate != null)
                SetDocSketchSetCoordinateCallback(setCoordinateCallbackDelegate);

            getCoordinateCallbackDelegate = new GetCoordinateCallback(GetCoordinate);
            if (getCoordinateCallbackDelegate != null)
                SetDocSketchGetCoordinateCallback(getCoordinateCallbackDelegate);
        }

        private static void CreateDialog()
        {
            // A fresh dialog brings fresh data, so values written by SetCoordinate into an earlier
            // dialog do not carry over.
            dlg = new WorkPlaneDialog();

            System.Collections.ObjectModel.ObservableCollection<ComboElement> listItem = new System.Collections.ObjectModel.ObservableCollection<ComboElement>();
            // Each entry's Id is its array index, so XYZ is 0 and ZYZ is 1; these are the
            // EulerAxisId values the combo binds as its selected value and that
            // RefreshControlStatus switches on.
            string[] itemName = { "XYZ", "ZYZ" };
            for (int itr = 0; itr < itemName.Length; ++itr)
            {
                ComboElement element = new ComboElement();
                element.Id = itr;
                element.Name = itemName[itr];
                listItem.Add(element);
            }

            dlg.cmbEulerAxis.ItemsSource = listItem;
            dlg.Show();
        }

        private static void DeleteDocSketchDialog()
        {
            if (dlg != null)
            {
                // The flag is raised before Close so that Window_Closing lets the window shut
                // instead of cancelling and posting an exit command.
                dlg.readyToClose = true;
                dlg.Close();
            }
        }

        private static void SetCoordinate(double originx, double originy, double originz, int iEulerAxisId, double angle_z0, double angle_y, double angle_z1)
        {
            dlg.data.OriginX = originx;
            dlg.data.OriginY = originy;
            dlg.data.OriginZ = originz;
            dlg.data.EulerAxisId = iEulerAxisId;
            dlg.data.Angle1 = angle_z0;
            dlg.data.Angle2 = angle_y;
            dlg.data.Angle3 = angle_z1;
        }

        /// <summary>
        /// Fills the native caller's variables from the bound data, so values typed in the dialog
        /// are returned as they stand at the moment of the call.
        /// </summary>
        private static void GetCoordinate(ref double originx, ref double originy, ref double originz, ref int iEulerAxisId, ref double angle_z0, ref double angle_y, ref double angle_z1)
        {
            originx = dlg.data.OriginX;
            originy = dlg.data.OriginY;
            originz = dlg.data.OriginZ;
            iEulerAxisId = dlg.data.EulerAxisId;
            angle_z0 = dlg.data.Angle1;
            angle_y = dlg.data.Angle2;
            angle_z1 = dlg.data.Angle3;
        }
    }
}
