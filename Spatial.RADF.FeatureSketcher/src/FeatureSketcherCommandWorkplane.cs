/*
 * Registers four callbacks with the native sketch library that let it open, close, fill and read a
 * WorkPlaneDialog for the work-plane command. The dialog carries an origin, an Euler-axis choice
 * and three angles. This class keeps its own static dialog and delegates, separate from the
 * document-sketch command's, so each command's callbacks touch only their own window.
 * InitCallbacks must run before any callback fires. After that, set and get exchange values with
 * whichever dialog the latest create call stored.
 */
using System.Windows;
using System.Runtime.InteropServices;

namespace Spatial.RADF.FeatureSketcher
{
    class FeatureSketcherCommandWorkplane
    {
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetCreateWorkplaneDialogCallback([In]CreateDialogCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetDeleteWorkplaneDialogCallback([In]DeleteWorkplaneDialogCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetWorkplaneSetCoordinateCallback([In]SetCoordinateCallback callback);
        [DllImport("radf_sketch2700.dll", CharSet = CharSet.Ansi)]
        private static extern void SetWorkplaneGetCoordinateCallback([In]GetCoordinateCallback callback);
        /// <summary>
        /// Latest dialog opened by CreateDialog; SetCoordinate, GetCoordinate and
        /// DeleteWorkplaneDialog all work on it.
        /// </summary>
        private static WorkPlaneDialog dlg;
        private delegate void CreateDialogCallback();
        private delegate void DeleteWorkplaneDialogCallback();
        /// <summary>
        /// The delegate names its angles angle_1 to angle_3, while the handlers call them angle_z0,
        /// angle_y and angle_z1; arguments match by position, so the first angle always lands in
        /// Angle1.
        /// </summary>
        private delegate void SetCoordinateCallback(double originx, double originy, double originz, int iEulerAxisId, double angle_1, double angle_2, double angle_3);
        private delegate void GetCoordinateCallback(ref double originx, ref double originy, ref double originz, ref int iEulerAxisId, ref double angle_1, ref double angle_2, ref double angle_3);

        /// <summary>
        /// Kept static so each delegate stays reachable for as long as the native library may call
        /// through the pointer registered for it.
        /// </summary>
        private static CreateDialogCallback createWorkplaneDialogCallbackDelegate;
        private static DeleteWorkplaneDialogCallback deleteWorkplaneDialogCallbackDelegate;
        private static SetCoordinateCallback setCoordinateCallbackDelegate;
        private static GetCoordinateCallback getCoordinateCallbackDelegate;

        public static void InitCallbacks()
        {
            createWorkplaneDialogCallbackDelegate = new CreateDialogCallback(CreateDialog);
            if(createWorkplaneDialogCallbackDelegate != null)
                SetCreateWorkplaneDialogCallback(createWorkplaneDialogCallbackDelegate);

            deleteWorkplaneDialogCallbackDelegate = new DeleteWorkplaneDialogCallback(DeleteWorkplaneDialog);
            if (deleteWorkplaneDialogCallbackDelegate != null)
                SetDeleteWorkplaneDialogCallback(deleteWorkplaneDialogCallbackDelegate);

            setCoordinateCallbackDelegate = new SetCoordinateCallback(SetCoordinate);
            if (setCoordinateCallbackDelegate != null)
                SetWorkplaneSetCoordinateCallback(setCoordinateCallbackDelegate);

            getCoordinateCallbackDelegate = new GetCoordinateCallback(GetCoordinate);
            if (getCoordinateCallbackDelegate != null)
                SetWorkplaneGetCoordinateCallback(getCoordinateCallbackDelegate);
        }

        private static void CreateDialog()
        {
            // Each create call starts from a new dialog and a new data object, so no values
            // survive from a dialog opened earlier.
            dlg = new WorkPlaneDialog();
            
            System.Collections.ObjectModel.ObservableCollection<ComboElement> listItem = new System.Collections.ObjectModel.ObservableCollection<ComboElement>();
            // Index order fixes the ids: XYZ becomes Id 0 and ZYZ becomes Id 1, the values
            // RefreshControlStatus uses to relabel the angle boxes.
            string[] itemName = {"XYZ", "ZYZ"};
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

        private static void DeleteWorkplaneDialog()
        {
            // A delete that arrives before any create does nothing.
            if (dlg != null)
            {
                // Without this flag set first, Window_Closing would cancel the close and post an
                // exit command.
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
        /// Reads through the bindings' source, so edits already pushed from the text boxes are what
        /// the native side receives.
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
