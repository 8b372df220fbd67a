/*
 * Hosts a native 3D view engine inside a Windows Forms control and links it to the document
 * framework. RadfView creates the engine's view object on the control's window handle and forwards
 * painting, layout, resizing, mouse and key input to it. It also rebuilds the engine's popup menu
 * as a Forms context menu when the engine asks for it. RadfTimerInterface registers callbacks so
 * the engine can start and stop timers: each request is matched to a document by its base-model
 * pointer, and a Forms timer on that document's first view sends ticks back. RadfViewFactory
 * creates views for the framework, and RadfUtility wraps engine commands.
 */
using Spatial.RADF.Core;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace Spatial.RADF.WPF
{
    /// <summary>
    /// Immutable record of one engine timer: the base model that asked for it, the view whose Forms
    /// timer runs it, the engine's timer ID and the interval.
    /// </summary>
    public class RadfTimerSpec
    {
        private IntPtr m_pBaseModel = IntPtr.Zero;
        private RadfView m_view = null;
        private int m_iID = -1;
        private int m_iTick = 0;

        public RadfTimerSpec(IntPtr pBaseModel, RadfView view, int iID, int iTick)
        {
            m_pBaseModel = pBaseModel;
            m_view = view;
            m_iID = iID;
            m_iTick = iTick;
        }

        public IntPtr BaseModel
        {
            get { return m_pBaseModel; }
        }
        public RadfView View
        {
            get { return m_view; }
        }
        public int ID
        {
            get { return m_iID; }
        }
        public int Tick
        {
            get { return m_iTick; }
        }
    }

    /// <summary>
    /// Process-wide singleton that connects engine timer requests to view timers. InitCallbacks
    /// must run before the engine can reach SetTimer or KillTimer. The spec list allows one entry
    /// per (base model, ID) pair.
    /// </summary>
    public class RadfTimerInterface
    {
        //Default Instance 
        private static RadfTimerInterface instance = new RadfTimerInterface();

        //Callback function delegate for Impl process 
        private delegate void SetTimerCallback(IntPtr pBaseModel, int iID, int iTick);

        private delegate void KillTimerCallback(IntPtr pBaseModel, int iID);

        /// <summary>
        /// The engine stores the delegate passed here and calls it later as a native function
        /// pointer.
        /// </summary>
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "Set_SetTimerTimerInterfaceCallback")]
        private static extern void Set_SetTimerTimerInterfaceCallback([In] SetTimerCallback callback);

        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "Set_KillTimerTimerInterfaceCallback")]
        private static extern void Set_KillTimerTimerInterfaceCallback([In] KillTimerCallback callback);

        /// <summary>
        /// Entries are matched by base-model pointer plus ID, so two models can use the same ID
        /// independently.
        /// </summary>
        private readonly List<RadfTimerSpec> timerSpecList;

        //Callback function delegate instance
        private SetTimerCallback settimerCallbackDelegate;
        /// <summary>
        /// Both delegates are held in fields so they are not garbage collected while the engine
        /// still holds pointers to them.
        /// </summary>
        private KillTimerCallback killtimerCallbackDelegate;

        /// <summary>
        /// Private, so the static instance is the only one.
        /// </summary>
        private RadfTimerInterface()
        {
            timerSpecList = new List<RadfTimerSpec>();
        }

        public static RadfTimerInterface Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Engine callback. Scans the open document containers for the RadfDoc whose base-model
        /// pointer equals pBaseModel. It records a spec and starts the timer on that container's
        /// first view. If a spec for the pair already exists, CreateTimerSpec fails for every
        /// container, so a repeated request changes nothing.
        /// </summary>
        private void SetTimer(IntPtr pBaseModel, int iID, int iTick)
        {
            // find doc with basemodel
            DocumentViewContainerManager docViewManager = DocumentViewContainerManager.Instance;
            for (int i = 0; i < docViewManager.Count; i++)
            {
                DocumentViewContainer doccontainer = docViewManager[i];
                if (doccontainer == null)
                {
                    continue;
                }
                RadfDoc radfdoc = doccontainer.Document as RadfDoc;
                if (radfdoc == null)
                {
                    continue;
                }
                if (radfdoc.RadfDocCli.GetIntPtrOfRadfBaseModel() == pBaseModel)
                {
                    // find topview
                    RadfView topView = doccontainer.Views[0] as RadfView;
                    // The spec is recorded before the view timer starts, so a later KillTimer for
                    // this pair can find the view.
                    if (CreateTimerSpec(pBaseModel, topView, iID, iTick))
                    {
                        topView.SetTimer(iID, iTick);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Engine callback. Stops and disposes the view's timer for this ID, then drops the spec.
        /// An unknown pair is ignored.
        /// </summary>
        private void KillTimer(IntPtr pBaseModel, int iID)
        {
            int iIndex = findIndex(pBaseModel, iID);
            if (iIndex >= 0)
            {
                RadfView view = timerSpecList[iIndex].View;
                if (view != null)
                {
                    view.KillTimer(iID);
                }
                // The index is still valid here because nothing has changed the list since
                // findIndex.
                RemoveAt(iIndex);
            }
        }

        /// <summary>
        /// Returns false without adding anything when the pair is already registered, which keeps
        /// one spec per pair.
        /// </summary>
        private bool CreateTimerSpec(IntPtr pBaseModel, RadfView view, int iID, int iTick)
        {
            bool bResult = false;
            if (findIndex(pBaseModel, iID) < 0)
            {
                RadfTimerSpec spec = new RadfTimerSpec(pBaseModel, view, iID, iTick);
                Add(spec);
                bResult = true;
            }
            return bResult;
        }

        /// <summary>
        /// Linear search for the first spec matching both the base model and the ID. Returns -1
        /// when there is none.
        /// </summary>
        private int findIndex(IntPtr pBaseModel, int iID)
        {
            int iIndex = -1;
            if (timerSpecList == null)
            {
                return -1;
            }
            for (int i = 0; i < timerSpecList.Count; i++)
            {
                if (timerSpecList[i].BaseModel == pBaseModel && timerSpecList[i].ID == iID)
                {
                    iIndex = i;
                    break;
                }
            }
            return iIndex;
        }

        /// <summary>
        /// Creates both delegates, stores them in fields and passes them to the engine. Calling
        /// this again replaces the stored delegates with new ones.
        /// </summary>
        public void InitCallbacks()
        {
            settimerCallbackDelegate = new SetTimerCallback(SetTimer);
            if (settimerCallbackDelegate != null)
            {
                Set_SetTimerTimerInterfaceCallback(settimerCallbackDelegate);
            }
            killtimerCallbackDelegate = new KillTimerCallback(KillTimer);
            if (killtimerCallbackDelegate != null)
            {
                Set_KillTimerTimerInterfaceCallback(killtimerCallbackDelegate);
            }
        }

        /// <summary>
        /// A null spec is ignored.
        /// </summary>
        public void Add(RadfTimerSpec timerSpec)
        {
            if (timerSpec != null)
            {
                timerSpecList.Add(timerSpec);
            }
        }

        /// <summary>
        /// A negative index or an empty list is ignored. Callers pass indexes from findIndex, which
        /// are in range.
        /// </summary>
        public void RemoveAt(int index)
        {
            if (timerSpecList == null)
            {
                return;
            }
            if (timerSpecList.Count == 0 || index < 0)
            {
                return;
            }
            timerSpecList[index] = null;
            timerSpecList.RemoveAt(index);
        }
    }

    /// <summary>
    /// Static pass-throughs to the engine's command runner.
    /// </summary>
    public class RadfUtility
    {
        public static void RadfUtilityRunCommand(String command)
        {
            radf_cli.RadfUtilityCli.RunCommand(command);
        }

        public static void RadfUtilityExitCommand()
        {
            radf_cli.RadfUtilityCli.ExitCommand();
        }

    }

    /// <summary>
    /// Windows Forms control that owns one engine view object. Engine calls happen on the control's
    /// UI thread: input handlers, Forms timer ticks and menu clicks all run there.
    /// </summary>
    public class RadfView : UserControl, IView3DSetting, IView
    {
        //Impl(csharp) class pointer
        private radf_cli.RadfViewCli _radfViewCli;
        /// <summary>
        /// Engine document that receives timer ticks, Escape presses and tree rebuilds.
        /// </summary>
        public radf_cli.RadfDocCli _radfDocCli;
        private RadfDoc _radfDoc;

        private static string viewTypeName = "RadfView";
        private string renderingMode;
        private bool isDisplayTree;
        private bool isDisplayWorkPlane;
        private bool isToolCuttingPlane;

        /// <summary>
        /// Set between middle-button down and up. While set, a right-click opens no popup menu and
        /// mouse flags include the middle button.
        /// </summary>
        private bool _bMiddleButtonDown;

        /// <summary>
        /// Client position of the last right-click that opened a popup menu. CallBack shows the
        /// menu there.
        /// </summary>
        private System.Drawing.Point _pos;
        private bool isCtrl;
        private bool isAlt;
        private bool isShift;


        /// <summary>
        /// Created on the first SetTimer call. It holds at most one Forms timer per ID.
        /// </summary>
        private List<TimerValue> _listTimer;
        public delegate void ContextMenuCallback();
        //Callback function delegate for Impl process 
        private delegate void ExitCommandCallback();

        /// <summary>
        /// Handle of this control's window, which the engine view draws into.
        /// </summary>
        public IntPtr _windowHandle = IntPtr.Zero; //window handle

        //Callback function delegate instance
        private static ExitCommandCallback exitcommandCallbackDelegate;
        /// <summary>
        /// Held in a field so the delegate outlives the registration call while the engine keeps
        /// its pointer.
        /// </summary>
        private ContextMenuCallback contextMenuCallbackDelegate;
        private System.Windows.Forms.ContextMenu popmenu;

        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern void SetExecutePopupMenuCallback([In] ContextMenuCallback callback);

        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetExitCommandCallback([In] ExitCommandCallback callback);

        /// <summary>
        /// Disposes the engine view, then stops and disposes every remaining timer. It iterates
        /// over a copy of the list because items are removed during the loop.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_radfViewCli != null)
            {
                _radfViewCli.Dispose();
            }
            if (_listTimer != null && _listTimer.Count > 0)
            {
                foreach (TimerValue value in _listTimer.ToArray())
                {
                    _listTimer.Remove(value);
                    value.timer.Stop();
                    value.timer.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public static string TypeName
        {
            get { return viewTypeName; }
        }

        /// <summary>
        /// Leaves _radfDoc null, so Document returns null until it is set.
        /// </summary>
        public RadfView(radf_cli.RadfDocCli radfDocCli)      //Constructor of RadfView Class
        {
            _radfDocCli = radfDocCli;
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Keeps both the document and its engine document, so Document returns it.
        /// </summary>
        public RadfView(RadfDoc radfDoc)
        {
            _radfDoc = radfDoc;
            _radfDocCli = radfDoc.RadfDocCli; 
            InitializeComponent();
            Init();
        }

        public radf_cli.RadfViewCli RadfViewCli //RadfView Class pointer (For C++ use)
        {
            get { return _radfViewCli; }
        }

        /// <summary>
        /// Subscribes every input and drawing event that the handlers below forward to the engine.
        /// </summary>
        public void InitializeComponent()
        {
            this.SuspendLayout();

            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Name = "RadfView";

            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(RadfView_MouseWheel);
            this.Paint += new System.Windows.Forms.PaintEventHandler(RadfView_Paint);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(RadfView_Layout);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(RadfView_MouseMove);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(RadfView_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(RadfView_MouseDown);
            this.Resize += new System.EventHandler(RadfView_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(RadfView_MouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(RadfView_KeyDown);

            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reading Handle creates the window if it does not exist yet; the engine view needs that
        /// handle when it is built. The engine view is created with the configured driver type,
        /// then given its first update, its axis-window size and activation.
        /// </summary>
        public void Init()
        {
            _windowHandle = this.Handle;
            radf_cli.RadfOptionsCli options = new radf_cli.RadfOptionsCli();
            string driver = options.Get_RADF_OPT_HOOPS_DRIVER_TYPE();

            _radfViewCli = new radf_cli.RadfViewCli(_radfDocCli, "", driver, "", _windowHandle, IntPtr.Zero);
            _radfViewCli.OnInitialUpdate();

            isDisplayTree = true;
            isDisplayWorkPlane = true;
            isToolCuttingPlane = false;
            renderingMode = "model";

            // Called before activation so the engine has the current client size from the start.
            AdjustAxisWindow();

            if(_radfViewCli != null)
            {
                _radfViewCli.OnActivateView(true);
            }

            // The exit callback is registered again for every view that is built. Its delegate is
            // static, so it outlives the view that registered it.
            exitcommandCallbackDelegate = new ExitCommandCallback(ExitCommand);
            if (exitcommandCallbackDelegate != null)
            {
                SetExitCommandCallback(exitcommandCallbackDelegate);
            }
        }

        /// <summary>
        /// Copies the client rectangle into the engine view, then has the engine lay out its axis
        /// window for it.
        /// </summary>
        public void AdjustAxisWindow()
        {
            if (_radfViewCli != null)
            {
                System.Drawing.Rectangle rect = this.ClientRectangle;
                radf_cli.RadfRectCli rectCli = new radf_cli.RadfRectCli();
                rectCli.top = rect.Left;
                rectCli.bottom = rect.Bottom;
                rectCli.right = rect.Right;
                rectCli.left = rect.Left;
                _radfViewCli.SetRect(rectCli);
                _radfViewCli.AdjustAxisWindow();
            }
        }

        /// <summary>
        /// Forwards a redraw request to the engine. It does nothing before the engine view exists.
        /// </summary>
        public void Update()
        {
            if (_radfViewCli != null)
            {
                _radfViewCli.Update();
            }
        }

        /// <summary>
        /// The cached mode changes only when the engine view exists, so the cache and the engine
        /// stay in step.
        /// </summary>
        public void SetRenderingMode(String smode)
        {
            if (_radfViewCli != null)
            {
                renderingMode = smode;
                _radfViewCli.SetRenderingMode(smode);
            }
        }

        /// <summary>
        /// Reads the mode from the engine, not from the cached field.
        /// </summary>
        public String GetRenderingMode()
        {
            return _radfViewCli.GetRenderingMode();
        }

        /// <summary>
        /// Update runs even when there is no engine view; it does nothing in that case.
        /// </summary>
        public void SetViewMode(String smode)
        {
            if (_radfViewCli != null)
            {
                _radfViewCli.SetViewMode(smode);
            }
            Update();
        }

        public void ZoomAll()
        {
            if (_radfViewCli != null)
            {
                _radfViewCli.ZoomAll();
            }
            Update();
        }

        /// <summary>
        /// Toggles the work-plane flag and sends the new value to the engine. For example, true
        /// becomes false and the engine is told false.
        /// </summary>
        public void DisplayWorkPlane()
        {
            if (_radfViewCli != null)
            {
                IsDisplayWorkPlane = !isDisplayWorkPlane;
                _radfViewCli.SetDisplayWorldPlane(IsDisplayWorkPlane);
            }
            Update();
        }

        public void DisplayTree()
        {
            if (_radfViewCli != null)
            {
                IsDisplayTree = !isDisplayTree;
                _radfViewCli.SetDisplayTree(IsDisplayTree);
            }
            Update();
        }

        /// <summary>
        /// Painting is left entirely to the engine.
        /// </summary>
        private void RadfView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            _radfViewCli.OnPaint();
        }

        /// <summary>
        /// Each layout pass sends the current size to the engine.
        /// </summary>
        private void RadfView_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            if (_radfViewCli != null)
            {
                AdjustAxisWindow();
            }
        }

        /// <summary>
        /// Called by the engine during ProcessContextMenu, after the right-click handler has
        /// registered it. Rebuilds a Forms menu from the engine's items, one entry per engine item,
        /// and shows it at the stored click position.
        /// </summary>
        private void CallBack()
        {
            // The menu of the last right-click is released here, once its click has been handled.
            if (popmenu != null)
                popmenu.Dispose();
            popmenu = new System.Windows.Forms.ContextMenu();

            // The engine supplies the item count, the types and the texts.
            radf_cli.RadfPopupMenuCli radfMenu = _radfViewCli.GetPopupMenuCli();
            int iItems = radfMenu.GetNumItems();

            for (int i = 0; i < iItems; i++)
            {
                // Separators are added as "-", which Forms menus draw as a divider. Every engine
                // index therefore still gets exactly one menu entry.
                if (radfMenu.GetMenuType(i) == (int)radf_cli.RadfPopupMenuCli.e_menu_type.SEPERATOR)
                {
                    popmenu.MenuItems.Add("-");
                    continue;
                }
                System.Windows.Forms.MenuItem item = new System.Windows.Forms.MenuItem();
                item.Text = radfMenu.GetMenuText(i);
                item.Click += new System.EventHandler(MenuItem_Click);
                popmenu.MenuItems.Add(item);
            }
            // _pos was stored by the right-click handler just before this call.
            popmenu.Show(this, _pos);
        }

        /// <summary>
        /// Runs on the UI thread. The Tag set in SetTimer gives the engine timer ID to report back.
        /// </summary>
        private void timerTick(object sender, EventArgs e)
        {
            int iID = (int)(((System.Windows.Forms.Timer)sender).Tag);
            _radfDocCli.TimerTick(iID);
        }

        /// <summary>
        /// Passes the chosen item's value back to the engine, then has it process the menu again.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem item = sender as System.Windows.Forms.MenuItem;
            if (item != null)
            {
                radf_cli.RadfPopupMenuCli radfMenu = _radfViewCli.GetPopupMenuCli();
                // Works because menu positions match engine indexes. For items [Open, separator,
                // Close], clicking Close gives Index 2 and asks for the value of engine item 2.
                int iValue = radfMenu.GetMenuValue(item.Index);
                radfMenu.SetValue(iValue);
                _radfViewCli.ProcessContextMenu(radf_cli.RadfPopupMenuCli.e_menu_event_type.uninit);
            }
        }

        /// <summary>
        /// Pairs an engine timer ID with the Forms timer that serves it.
        /// </summary>
        private class TimerValue
        {
            public int iID;
            public System.Windows.Forms.Timer timer;
        }

        /// <summary>
        /// Starts a repeating Forms timer for iID unless one already exists. A second request for
        /// the same ID keeps the first interval.
        /// </summary>
        public void SetTimer(int iID, int iTick)
        {
            if (_listTimer == null)
            {
                _listTimer = new List<TimerValue>();
            }
            bool bFind = false;
            foreach (TimerValue value in _listTimer)
            {
                if (value.iID == iID)
                {
                    bFind = true;
                    break;
                }
            }
            if (!bFind)
            {
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Tick += new System.EventHandler(timerTick);
                // The interval is in milliseconds, and the Forms timer requires it to be at least
                // 1.
                timer.Interval = iTick;
                timer.Tag = iID;
                timer.Start();
                TimerValue value = new TimerValue();
                value.iID = iID;
                value.timer = timer;
                _listTimer.Add(value);
            }
        }

        /// <summary>
        /// Stops, disposes and forgets the timer for iID. An unknown ID is ignored.
        /// </summary>
        public void KillTimer(int iID)
        {
            if (_listTimer != null)
            {
                foreach (TimerValue value in _listTimer)
                {
                    if (value.iID == iID)
                    {
                        // The loop breaks right after removing, so the changed list is never
                        // enumerated again.
                        _listTimer.Remove(value);
                        value.timer.Stop();
                        value.timer.Dispose();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Static so the static delegate can target it without keeping any view alive.
        /// </summary>
        private static void ExitCommand()
        {
            radf_cli.RadfUtilityCli.ExitCommand();
        }

        #region MouseEvent

        /// <summary>
        /// Forwards button presses to the engine with the current modifier flags. A left press with
        /// a click count of 2 is sent as a double-click instead of a press.
        /// </summary>
        private void RadfView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radf_cli.RadfPointCli point = new radf_cli.RadfPointCli(e.X, e.Y);
            UInt32 flags = MapFlags_Mouse(e);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (e.Clicks == 2)
                {
                    _radfViewCli.OnLButtonDblClk(flags, point);
                }
                else
                {
                    _radfViewCli.OnLButtonDown(flags, point);
                }
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                _radfViewCli.OnMButtonDown(flags, point);
                _bMiddleButtonDown = true;
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // A right-click while the middle button is held skips the popup menu and is only
                // forwarded as a press.
                if (!_bMiddleButtonDown)
                {
                    // The popup callback must be registered and the click position stored before
                    // ProcessContextMenu, because the engine may call CallBack during that call. The
                    // field keeps the delegate alive while the engine holds it.
                    contextMenuCallbackDelegate = new ContextMenuCallback(CallBack);
                    SetExecutePopupMenuCallback(contextMenuCallbackDelegate);

                    _pos.X = e.X;
                    _pos.Y = e.Y;

                    _radfViewCli.ProcessContextMenu(radf_cli.RadfPopupMenuCli.e_menu_event_type.rdbgClick);
                }
                // The press reaches the engine even when a menu was processed first.
                _radfViewCli.OnRButtonDown(flags, point);
            }
        }

        /// <summary>
        /// Forwards the move, then asks WPF to re-check its commands' CanExecute, since engine
        /// state may have changed.
        /// </summary>
        private void RadfView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radf_cli.RadfPointCli point = new radf_cli.RadfPointCli(e.X, e.Y);
            UInt32 flags = MapFlags_Mouse(e);
            _radfViewCli.OnMouseMove(flags, point);

            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }

        private void RadfView_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radf_cli.RadfPointCli point = new radf_cli.RadfPointCli(e.X, e.Y);
            UInt32 flags = MapFlags_Mouse(e);
            // Delta is a multiple of the wheel notch, usually 120 per notch, so the cast to short
            // holds it.
            short zDelta = (short)e.Delta;
            _radfViewCli.OnMouseWheel(flags, zDelta, point);
        }

        /// <summary>
        /// Releasing the middle button clears its flag before forwarding, so this release's flags
        /// are built without the held state.
        /// </summary>
        private void RadfView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            radf_cli.RadfPointCli point = new radf_cli.RadfPointCli(e.X, e.Y);
            UInt32 flags = MapFlags_Mouse(e);

            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                _radfViewCli.OnLButtonUp(flags, point);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Middle)
            {
                _bMiddleButtonDown = false;
                _radfViewCli.OnMButtonUp(flags, point);
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                _radfViewCli.OnRButtonUp(flags, point);
            }
        }

        /// <summary>
        /// Builds the engine flag word from the event button, the held middle button and the
        /// modifier keys tracked by the key handlers. For example, a left press with Shift while
        /// the middle button is held gives FLAG_L_BUTTON | FLAG_M_BUTTON | FLAG_SHIFT.
        /// </summary>
        protected UInt32 MapFlags_Mouse(System.Windows.Forms.MouseEventArgs e)
        {
            UInt32 flags = 0;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                flags |= (UInt32)e_view_cammand_key_flag.FLAG_L_BUTTON;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                flags |= (UInt32)e_view_cammand_key_flag.FLAG_R_BUTTON;
            }
            // The held middle button counts even when another button raised the event.
            if (e.Button == System.Windows.Forms.MouseButtons.Middle || _bMiddleButtonDown)
            {
                flags |= (UInt32)e_view_cammand_key_flag.FLAG_M_BUTTON;
            }
            if (isShift)
            {
                flags |= (uint)e_view_cammand_key_flag.FLAG_SHIFT;
            }
            if (isCtrl)
            {
                flags |= (uint)e_view_cammand_key_flag.FLAG_CONTROL;
            }
            if (isAlt)
            {
                flags |= (uint)e_view_cammand_key_flag.FLAG_ALT;
            }
            return flags;
        }

        #endregion

        /// <summary>
        /// Drawing happens through the engine's paint handler instead, so this and ReRender do
        /// nothing.
        /// </summary>
        public void Render()
        {

        }

        public void ReRender()
        {

        }

        /// <summary>
        /// Returns a boxed zero.
        /// </summary>
        public object GetViewData()
        {
            return 0;
        }

        /// <summary>
        /// Setting a value that is not a RadfDoc stores null.
        /// </summary>
        public IDocument Document
        {
            get { return _radfDoc; }
            set { _radfDoc = value as RadfDoc; }
        }

        /// <summary>
        /// Stored for the framework; nothing in this class reads it.
        /// </summary>
        public UId ViewId
        { get; set; }

        public string GetTypeName()
        {
            return viewTypeName;
        }

        /// <summary>
        /// Only holds the flag. DisplayTree sends it to the engine.
        /// </summary>
        public bool IsDisplayTree
        {
            get { return isDisplayTree; }
            set { isDisplayTree = value; }
        }

        public bool IsDisplayWorkPlane
        {
            get { return isDisplayWorkPlane; }
            set { isDisplayWorkPlane = value; }
        }

        public bool IsToolCuttingPlane
        {
            get { return isToolCuttingPlane; }
            set { isToolCuttingPlane = value; }
        }

        public String RenderingMode
        {
            get { return renderingMode;}
            set { renderingMode = value;}
        }

        /// <summary>
        /// Escape is matched on KeyData, so it reaches the engine only with no modifier held.
        /// Control, Shift and Alt (Keys.Menu) set the flags that MapFlags_Mouse reads.
        /// </summary>
        private void RadfView_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyData == Keys.Escape)
            {
                _radfDocCli.ProcessESC();
            }

            if (e.KeyCode == Keys.ControlKey)
            {
                isCtrl = true;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                isShift = true;
            }
            if (e.KeyCode == Keys.Menu)
            {
                isAlt = true;
            }
        }

        /// <summary>
        /// The engine rebuilds its tree for this view on every resize.
        /// </summary>
        private void RadfView_Resize(object sender, EventArgs e)
        {
            this._radfDocCli.BuildTree(this._radfViewCli);
        }

        /// <summary>
        /// Clears the modifier flags set in KeyDown.
        /// </summary>
        private void RadfView_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
            {
                isCtrl = false;
            }
            if (e.KeyCode == Keys.ShiftKey)
            {
                isShift = false;
            }
            if (e.KeyCode == Keys.Menu)
            {
                isAlt = false;
            }
        }

        /// <summary>
        /// Asks the engine view to invalidate itself.
        /// </summary>
        internal void Disable()
        {
            _radfViewCli.Invalidate();
        }
    }

    //RadfView Class factory.
    public class RadfViewFactory : IViewPluginFactory
    {
        //Initialize Status for License Check
        private static bool initialized = false;
        /// <summary>
        /// Set only by Initialize and cleared by Terminate.
        /// </summary>
        private bool licensed = false;

        public RadfViewFactory()
        {
        }

        /// <summary>
        /// Reports true before the first Initialize. After that it returns the licensed field.
        /// </summary>
        public virtual bool IsLicensed
        {
            get
            {
                if (!initialized)
                {
                    return true;
                }
                return licensed;
            }
        }

        /// <summary>
        /// Sets both flags on the first call only. It always reports success.
        /// </summary>
        public virtual bool Initialize()
        {
            if (!initialized)
            {
                licensed = true;
                initialized = true;
            }
            return true;
        }

        /// <summary>
        /// Clears both flags, so IsLicensed reports true again until the next Initialize.
        /// </summary>
        public virtual bool Terminate()
        {
            initialized = false;
            licensed = false;
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match against RadfView.TypeName. Null or empty gives false.
        /// </summary>
        public virtual bool CanCreate(String type)
        {
            if (string.IsNullOrEmpty(type)) { return false; }
            return type.Equals(RadfView.TypeName);
        }

        /// <summary>
        /// The id is not passed to the view here.
        /// </summary>
        public virtual IView Create(IDocument document, UId id)
        {
            return new RadfView(document as RadfDoc);
        }
    }

    /// <summary>
    /// WM_APP (0x8000) is the Win32 start of the message range reserved for an application's own
    /// use. The two RADF messages take the next two values.
    /// </summary>
    public static class RadfWindowsMessage
    {
        // This is used for internal no-merge communication
        public const int WM_APP = 0x8000;
        // Open 2D document input event
        public const int RADF_WM_OPEN_2D_DOCUMENT = 0x8001;
        // End active command input event
        public const int RADF_WM_EXIT_COMMAND = 0x8002;
    }
}
