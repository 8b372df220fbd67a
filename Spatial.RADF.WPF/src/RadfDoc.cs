/*
 * Wraps a native document object, RadfDocCli, behind the application's IDocument interface. In the
 * other direction, it lets the native library radf2900.dll call back into WPF and Windows Forms
 * for input dialogs, file dialogs, message boxes, temp paths, child processes, colors and posted
 * window messages. MakeNewDocument creates a document, which NewPartDocument, NewAssemblyDocument
 * or OpenDocument then sets up. Each of those creates or opens the native document, registers the
 * callbacks through InitCallbacks, and starts the timer manager. Most other members forward
 * straight to RadfDocCli. Dispose releases the native object and then notifies DocumentDisposing
 * listeners.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using Spatial.RADF.Core;
using radf_cli;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Interop;
using System.Windows;

namespace Spatial.RADF.WPF
{
    /// <summary>
    /// Holds one native RadfDocCli, created in the constructor and released in Dispose. It is also
    /// the object whose methods every native callback registered in InitCallbacks runs on.
    /// </summary>
    [Serializable()]
    public class RadfDoc : IDisposable, ICloneable, IDocument
    {
        #region Properties

        /// <summary>
        /// Finds the document shown by the active facade, when that document is a RadfDoc;
        /// otherwise the result is null, apart from the unit-test fallback below.
        /// </summary>
        public static RadfDoc CurrentDocument
        {
            get
            {
                RadfDoc doc = null;

                IDocumentViewFacade facade = DocumentViewFacadeManager.Instance.CurrentFacade;
                if (facade != null)
                    doc = facade.Document as RadfDoc;

                // The fallback to the first container's document applies only under unit tests.
                // Outside tests, a missing facade or a facade document of another type yields
                // null.
                if (doc == null && RadfContext.IsInUnitTest)
                    if (DocumentViewContainerManager.Instance[0] != null)
                        doc = DocumentViewContainerManager.Instance[0].Document as RadfDoc;
                return doc;
            }
        }

        #endregion Properties

        /// <summary>
        /// Builds only the managed wrapper and its native RadfDocCli. isAssembly does not reach the
        /// constructor, so part or assembly content comes from a later call to NewPartDocument,
        /// NewAssemblyDocument or OpenDocument.
        /// </summary>
        public static RadfDoc MakeNewDocument(UId id, bool isAssembly)
        {
            return new RadfDoc(id);
        }
        #region C_function

        #region callback_type
        /// <summary>
        /// Signatures the native library calls back through. ref and out parameters carry values
        /// both ways, and int flags such as bOk are set to 0 for cancel and 1 for OK by the
        /// handlers below.
        /// </summary>
        private delegate void InputDoubleCallback(ref double dValue);
        private delegate void InputPositionCallback(ref double dX, ref double dY, ref double dZ, ref int bOk, String sTitle, String sLabelX, String sLabelY, String sLabelZ);
        private delegate void InputUVPositionCallback(ref double dU, ref double dV, ref int bOk);
        private delegate void GetRadfTempFileNameCallback( out string str);
        private delegate void GetLocalAppDataCallback(out string str);
        private delegate void GetLocalTempCallback(out string str);
        private delegate bool ExecuteInputFileNameCallback( string pszFileExtension, string pszFileTypeName, int bMode, out string szFileName);
        private delegate void TraceCallback(string str);
        private delegate int MessageBoxCallback(string text, int type);
        /// <summary>
        /// The argument array comes with its count in iNumArg, and the id of the started process
        /// goes back through lProcessId.
        /// </summary>
        private delegate void ExecuteCreateProcessCallBack(string szExecuteFileName, string[] aszArrayArg, int iNumArg, ref long lProcessId);
        private delegate bool IsExitProcessCallBack(Int64 lProcessId);
        private delegate void KillProcessCallBack(Int64 lProcessId);
        private delegate void ColorPalleteCallback(ref int iRed, ref int iGreen, ref int iBlue);
        private delegate bool ExecutePostMessageCallback(int iMessageID);
        #endregion callback_type


        #region declaration_C_function
        /// <summary>
        /// Each import passes one delegate to radf2900.dll as a stdcall function pointer, with
        /// strings marshalled as ANSI.
        /// </summary>
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetInputDoubleCallback([In] InputDoubleCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetInputPositionCallback([In] InputPositionCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetInputUVPositionCallback([In] InputUVPositionCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetGetRadfTempFileNameCallback([In] GetRadfTempFileNameCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetGetLocalAppDataCallback([In] GetLocalAppDataCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetGetLocalTempCallback([In] GetLocalTempCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetExecuteInputFileNameCallback([In] ExecuteInputFileNameCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetTraceCallback([In] TraceCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetMessageBoxCallback([In] MessageBoxCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetExecuteCreateProcessCallback([In] ExecuteCreateProcessCallBack callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetIsExitProcessCreateProcessCallback([In] IsExitProcessCallBack callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetKillProcessCreateProcessCallback([In] KillProcessCallBack callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetExecuteColorPaletteCallback([In] ColorPalleteCallback callback);
        [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern void SetExecutePostMessageCallback([In] ExecutePostMessageCallback callback);
        #endregion declaration_C_function

        /// <summary>
        /// Registered delegates are held in these instance fields so the garbage collector does not
        /// reclaim them while native code may still call through their function pointers. They
        /// therefore stay reachable only as long as this RadfDoc is.
        /// </summary>
        InputDoubleCallback inputDoubleCallbackDelegate;
        InputPositionCallback inputPositionCallbackDelegate;
        InputUVPositionCallback inputUVPositionCallbackDelegate;
        GetRadfTempFileNameCallback getRadfTempFileNameCallbackDelegate;
        GetLocalAppDataCallback getLocalAppDataCallbackDelegate;
        GetLocalTempCallback getLocalTempCallbackDelegate;
        ExecuteInputFileNameCallback executeInputFileNameCallbackDelegate;
        TraceCallback traceCallbackDelegate;
        MessageBoxCallback messageboxCallbackDelegate;
        ExecuteCreateProcessCallBack ExecuteCallbackDelegate;
        IsExitProcessCallBack IsExitProcessCallbackDelegate;
        KillProcessCallBack KillProcessCallBackCallbackDelegate;
        ColorPalleteCallback ColorPalleteCallbackDelegate;
        ExecutePostMessageCallback executePostMessageCallbackDelegate;
        #region member_function
        /// <summary>
        /// Shows a modal dialog seeded with the current value. On OK the entered value replaces
        /// dValue, and on cancel dValue is left as it came in. There is no OK flag, so the native
        /// side sees a cancel only as an unchanged value.
        /// </summary>
        private void ExecuteInputDouble(ref double dValue)
        {
            InputDoubleDialog dlg = new InputDoubleDialog();
            dlg.dValue.Value = dValue;
            dlg.ShowDialog();
            if (dlg.DialogResult == true)
            {
                dValue = dlg.dValue.Value;
            }
        }

        /// <summary>
        /// Seeds a modal dialog with the incoming point, and a null or empty title or label keeps
        /// the dialog's own text. After cancel, bOk is 0 and dX, dY, dZ are unchanged; after OK,
        /// bOk is 1 and all three coordinates are replaced.
        /// </summary>
        private void ExecuteInputPosition(ref double dX, ref double dY, ref double dZ, ref int bOk, String sTitle, String sLabelX, String sLabelY, String sLabelZ)
        {
            InputPositionDialog dlg = new InputPositionDialog();
            dlg.dValue.X = dX;
            dlg.dValue.Y = dY;
            dlg.dValue.Z = dZ;
            if (sTitle != null && !sTitle.Equals(""))
            {
                dlg.Title = sTitle;
            }
            if (sLabelX != null && !sLabelX.Equals(""))
            {
                dlg.label1.Content = sLabelX;
            }
            if (sLabelY != null && !sLabelY.Equals(""))
            {
                dlg.label2.Content = sLabelY;
            }
            if (sLabelZ != null && !sLabelZ.Equals(""))
            {
                dlg.label3.Content = sLabelZ;
            }
            dlg.ShowDialog();
            bOk = 0;
            if (dlg.DialogResult == true)
            {
                dX = dlg.dValue.X;
                dY = dlg.dValue.Y;
                dZ = dlg.dValue.Z;
                bOk = 1;
            }
        }

        /// <summary>
        /// Same contract as ExecuteInputPosition for a U, V pair, without a title or labels.
        /// </summary>
        private void ExecuteInputUVPosition(ref double dU, ref double dV, ref int bOk)
        {
            InputUVPositionDialog dlg = new InputUVPositionDialog();
            dlg.dValue.U = dU;
            dlg.dValue.V = dV;
            dlg.ShowDialog();
            bOk = 0;
            if (dlg.DialogResult == true)
            {
                dU = dlg.dValue.U;
                dV = dlg.dValue.V;
                bOk = 1;
            }
        }

        /// <summary>
        /// Path.GetTempFileName creates an empty file in the temp folder and returns its full path,
        /// so the name is already taken on disk when the native side receives it.
        /// </summary>
        private void GetRadfTempFileName(out string str)
        {
            str = System.IO.Path.GetTempFileName();
        }

        /// <summary>
        /// Returns the local application data folder of the current Windows user.
        /// </summary>
        private void GetLocalAppData(out string str)
        {
            str = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// Path.GetTempPath returns the user's temp folder, ending with a directory separator.
        /// </summary>
        private void GetLocalTemp(out string str)
        {
            str = System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// bMode 0 shows an Open dialog and any other value shows a Save dialog. Extensions and
        /// type names use the | and &amp; format read by RadfFileFilterBuilder. The result is true
        /// with the chosen path in szFileName, or false with szFileName left null when the user
        /// cancels.
        /// </summary>
        private bool ExecuteInputFileName(string pszFileExtension, string pszFileTypeName, int bMode, out string szFileName)
        {
            szFileName = null;

            Microsoft.Win32.FileDialog dlg;
            if (bMode == 0)
                dlg = new Microsoft.Win32.OpenFileDialog();
            else
                dlg = new Microsoft.Win32.SaveFileDialog();

            RadfFileFilterBuilder fb = new RadfFileFilterBuilder(pszFileExtension, pszFileTypeName);
            dlg.DefaultExt = fb.GetDefExt();
            dlg.Filter = fb.GetFilter();

            bool? showDialog = dlg.ShowDialog();
            if (showDialog.Value == true)
            {
                szFileName = dlg.FileName;
            }

            return showDialog.Value;
        }

        /// <summary>
        /// Sends native trace text to System.Diagnostics.Trace, so it reaches the application's
        /// configured trace listeners.
        /// </summary>
        private void Trace(String str)
        {
            System.Diagnostics.Trace.WriteLine(str);
        }

        /// <summary>
        /// Maps the native button codes 0 to 5 onto OK, OKCancel, AbortRetryIgnore, YesNoCancel,
        /// YesNo and RetryCancel; any other code falls back to OK. The caption is always Warning.
        /// The return value is the numeric DialogResult, so choosing No in a type 4 box returns 7.
        /// </summary>
        private int ShowMessageBox(string text, int type)
        {
            System.Windows.Forms.MessageBoxButtons eMsgbtn;
            DialogResult ret = DialogResult.None;
            switch (type)
            {
                case 0:
                    eMsgbtn = System.Windows.Forms.MessageBoxButtons.OK;
                    break;
                case 1:
                    eMsgbtn = System.Windows.Forms.MessageBoxButtons.OKCancel;
                    break;
                case 2:
                    eMsgbtn = System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore;
                    break;
                case 3:
                    eMsgbtn = System.Windows.Forms.MessageBoxButtons.YesNoCancel;
                    break;
                case 4:
                    eMsgbtn = System.Windows.Forms.MessageBoxButtons.YesNo;
                    break;
                case 5:
                    eMsgbtn = System.Windows.Forms.MessageBoxButtons.RetryCancel;
                    break;
                default:
                    eMsgbtn = System.Windows.Forms.MessageBoxButtons.OK;
                    break;
            };
            // Any exception from Show is swallowed, leaving ret at None, so the native caller
            // receives 0.
            try
            {
                ret = System.Windows.Forms.MessageBox.Show(text, "Warning", eMsgbtn);
            }
            catch (Exception) { };
            return (int)ret;
        }

        /// <summary>
        /// Arguments are joined with single spaces, each one quoted, so an argument that contains a
        /// space reaches the child side whole.
        /// </summary>
        private void ExecuteCreateProcess(string szExecuteFileName, string[] aszArrayArg, int iNumArg, ref long lProcessId)
        {
            // Worked example: the arguments a b and C:\dir\ become the command line "a b"
            // "C:\dir\\", and an argument "x becomes "\"x". Only the first iNumArg entries are
            // read, so an iNumArg of 0 gives an empty command line.
            string szCmdLine = "";
            for (int i = 0; i < iNumArg; i++)
            {
                // Backslashes before a quote, or at the end, are doubled and inner quotes escaped.
                string szArg = Regex.Replace(aszArrayArg[i], "(\\\\*)\"", "$1$1\\\"");
                szCmdLine += "\"" + Regex.Replace(szArg, "(\\\\+)$", "$1$1") + "\"";
                if (i != iNumArg - 1)
                {
                    szCmdLine += " ";
                }
            }

            System.Windows.Forms.MessageBox.Show("test");
            // The using block disposes only the Process object, not the program. The program keeps
            // running, and CheckExitProcess and KillProcess can look it up by the id written to
            // lProcessId.
            using (Process process = System.Diagnostics.Process.Start(szExecuteFileName, szCmdLine))
                lProcessId = process.Id;
        }

        /// <summary>
        /// GetProcessById throws ArgumentException when no process has that id, so an exited
        /// process is caught here and takes the false branch.
        /// </summary>
        private bool CheckExitProcess(Int64 lProcessId)
        {
            // Starts false, so the exception path and a failed lookup both return false; true
            // means a process with that id was found.
            Boolean bMode = false;
            try
            {
                if (Process.GetProcessById((int)lProcessId) != null)
                {
                    bMode = true;
                }
            }
            catch (ArgumentException)
            {
            }
            return bMode;
        }
        /// <summary>
        /// The 64-bit id is cast to int, as process ids fit in 32 bits. A process that has already
        /// ended is left alone.
        /// </summary>
        private void KillProcess(Int64 lProcessId)
        {
            // GetProcessById throws ArgumentException for an unknown id, and Kill throws
            // InvalidOperationException for a process that has already exited. Both are ignored;
            // other exceptions still propagate.
            try
            {
                Process.GetProcessById((int)lProcessId).Kill();
            }
            catch (ArgumentException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Opens the Windows Forms color picker. On OK the chosen color's 0 to 255 channels are
        /// written back; on cancel the incoming values stay.
        /// </summary>
        private void ExecuteColorPallete(ref int iRed, ref int iGreen, ref int iBlue)
        {
            System.Windows.Forms.ColorDialog dlg1 = new ColorDialog();
            DialogResult dRt = dlg1.ShowDialog();

            if (dRt == System.Windows.Forms.DialogResult.OK)
            {
                iRed = dlg1.Color.R;
                iGreen = dlg1.Color.G;
                iBlue = dlg1.Color.B;
            }
        }

        /// <summary>
        /// Win32 PostMessage queues a message for the window's thread and returns at once, without
        /// waiting for it to be handled.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);


        /// <summary>
        /// Posts iMessageID, with zero wParam and lParam, to the main WPF window, whose native
        /// handle comes from WindowInteropHelper. The result is PostMessage's success flag, not the
        /// outcome of handling the message.
        /// </summary>
        private bool ExecutePostMessage(int iMessageID)
        {
            IntPtr winHandle = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
            return PostMessage(winHandle, iMessageID, 0, 0);

        }

        /// <summary>
        /// Hands each handler to radf2900.dll, then registers the transform dialog callback and the
        /// native modified-flag hookup. Each delegate is stored in a field before it is passed, so
        /// it outlives the call. This runs on every NewPartDocument, NewAssemblyDocument and
        /// OpenDocument.
        /// </summary>
        private void InitCallbacks()
        {
            // setup callbacks
            inputDoubleCallbackDelegate = this.ExecuteInputDouble;
            if (inputDoubleCallbackDelegate != null)
                SetInputDoubleCallback(inputDoubleCallbackDelegate);
            getRadfTempFileNameCallbackDelegate = this.GetRadfTempFileName;
            if (getRadfTempFileNameCallbackDelegate != null)
                SetGetRadfTempFileNameCallback(getRadfTempFileNameCallbackDelegate);
            getLocalAppDataCallbackDelegate = this.GetLocalAppData;
            if (getLocalAppDataCallbackDelegate != null)
                SetGetLocalAppDataCallback(getLocalAppDataCallbackDelegate);
            getLocalTempCallbackDelegate = this.GetLocalTemp;
            if (getLocalTempCallbackDelegate != null)
                SetGetLocalTempCallback(getLocalTempCallbackDelegate);
            executeInputFileNameCallbackDelegate = this.ExecuteInputFileName;
            if (executeInputFileNameCallbackDelegate != null)
                SetExecuteInputFileNameCallback(executeInputFileNameCallbackDelegate);
            inputPositionCallbackDelegate = this.ExecuteInputPosition;
            if (inputPositionCallbackDelegate != null)
                SetInputPositionCallback(inputPositionCallbackDelegate);
            inputUVPositionCallbackDelegate = this.ExecuteInputUVPosition;
            if (inputUVPositionCallbackDelegate != null)
                SetInputUVPositionCallback(inputUVPositionCallbackDelegate);
            traceCallbackDelegate = this.Trace;
            if (traceCallbackDelegate != null)
                SetTraceCallback(traceCallbackDelegate);
            messageboxCallbackDelegate = this.ShowMessageBox;
            if (messageboxCallbackDelegate != null)
                SetMessageBoxCallback(messageboxCallbackDelegate);
                ExecuteCallbackDelegate = this.ExecuteCreateProcess;
                        if (ExecuteCallbackDelegate != null)
                            SetExecuteCreateProcessCallback(ExecuteCallbackDelegate);
                IsExitProcessCallbackDelegate = this.CheckExitProcess;
                        if (IsExitProcessCallbackDelegate != null)
                            SetIsExitProcessCreateProcessCallback(IsExitProcessCallbackDelegate);
                KillProcessCallBackCallbackDelegate = this.KillProcess;
                        if (KillProcessCallBackCallbackDelegate != null)
                            SetKillProcessCreateProcessCallback(KillProcessCallBackCallbackDelegate);

                ColorPalleteCallbackDelegate = this.ExecuteColorPallete;
                        if (ColorPalleteCallbackDelegate != null)
                            SetExecuteColorPaletteCallback(ColorPalleteCallbackDelegate);
                executePostMessageCallbackDelegate = this.ExecutePostMessage;
                        if (executePostMessageCallbackDelegate != null)
                            SetExecutePostMessageCallback(executePostMessageCallbackDelegate);

                // The transform callback lives in a static field of InputTransform, so unlike the
                // fields above it does not depend on this document's lifetime.
                InputTransform.InitCallback();
                RadfDocCli.RegisterModifiedFlag();

        }
        #endregion member_function

        #endregion C_function




        #region ApplicationHandler

        /// <summary>
        /// New Document
        /// 新規パートドキュメントファイル作成
        /// </summary>
        public void NewPartDocument()
        {
            // The native document is created first, then the callbacks are registered, and the
            // timer manager starts last, once every callback is in place. With no RadfDocCli, only
            // the callbacks are registered.
            if (this._radfDocCli != null)
                this._radfDocCli.NewPartDocument();
            InitCallbacks();
            if (this._radfDocCli != null)
                this._radfDocCli.InitTimerManager();
        }

        /// <summary>
        /// Same order as NewPartDocument, for an assembly document.
        /// </summary>
        public void NewAssemblyDocument()
        {
            if (this._radfDocCli != null)
                this._radfDocCli.NewAssemblyDocument();
            InitCallbacks();
            if (this._radfDocCli != null)
                this._radfDocCli.InitTimerManager();
        }

        /// <summary>
        /// Open Document
        /// 既存ドキュメントファイルオープン
        /// ファイルに保存されている現在のオブジェクトを復元する。
        /// </summary>
        public void OpenDocument(string PathName)
        {
            // OnOpenDocument prepares the native document, and the callbacks are registered before
            // OnRestoreFile reads PathName. Any dialog, message box or temp path the restore asks
            // for can therefore already be served. With no RadfDocCli, nothing is registered.
            if (this._radfDocCli != null)
            {
                this._radfDocCli.OnOpenDocument();
                InitCallbacks();
                this._radfDocCli.OnRestoreFile(PathName);

            }
            if (this._radfDocCli != null)
                this._radfDocCli.InitTimerManager();
        }

        /// <summary>
        /// Exit Command
        /// 終了するかどうかの確認メッセージボックスを出力する。
        /// </summary>
        public bool ShowExitCommandMsgBox()
        {
            // Returns the native answer, or false when no native document exists.
            if (this._radfDocCli != null)
            {
                return this._radfDocCli.ShowExitCommandMessageBox();
            }
            return false;
        }

        /// <summary>
        /// Save
        /// 保存ファイルにオブジェクトを保存する。
        /// </summary>
        public void SaveDocument( string PathName)
        {
            // Does nothing when no native document exists.
            if (this._radfDocCli != null)
                this._radfDocCli.DoSaveRadfFile(PathName);
        }

        /// <summary>
        /// Get Save File Filter
        /// 保存ファイルダイアログ用フィルタ文字列を取得する。
        /// </summary>
        public void GetSaveFilterString( ref System.String szFilter)
        {
            // The native side fills in type names and extensions in the | and & format, and
            // RadfFileFilterBuilder turns them into a dialog filter. Without a native document,
            // szFilter keeps the value passed in.
            if (this._radfDocCli != null)
            {
                System.String szFileExt = "";
                System.String szFileType = "";

                this._radfDocCli.GetSaveFilterString(ref szFileType, ref szFileExt);
                RadfFileFilterBuilder fb = new RadfFileFilterBuilder(szFileExt, szFileType);
                szFilter = fb.GetFilter();
            }
        }

        /// <summary>
        /// Set Modified flag of document
        /// ドキュメントの修正フラグを変更する。
        /// </summary>
        public void SetModified(bool bModified)
        {
            _radfDocCli.SetModifiedFlag(bModified);
        }

        #endregion
        /// <summary>
        /// Shared type name: GetTypeName and TypeName return it, and RadfDocFactory.CanCreate
        /// matches against it.
        /// </summary>
        static String documentTypeName = "RadfDoc";
        /// <summary>
        /// Indent counter used by ToString. Being static, it is shared by every RadfDoc and reset
        /// to 0 on each ToString call.
        /// </summary>
        internal static int Indent;
        /// <summary>
        /// Protected, so outside this class and its subclasses documents come from MakeNewDocument.
        /// The native RadfDocCli is created here and owned by this object until Dispose.
        /// </summary>
        protected RadfDoc(UId id)
        {
            key = id;
            _radfDocCli = new RadfDocCli();
        }

        #region IDisposable

        /// <summary>
        /// Set once Dispose has run, so a second Dispose returns at once and neither disposes the
        /// native document twice nor raises the event again.
        /// </summary>
        bool disposed;

        /// <summary>
        /// The field behind the event is not serialized, so subscribers are not carried along with
        /// a serialized document.
        /// </summary>
        [field: NonSerialized()]
        public event EventHandler<EventArgs> DocumentDisposing;

        public void Dispose()
        {
            if (disposed)
                return;

            #region manual release resource

            if (_radfDocCli != null)
                _radfDocCli.Dispose();

            #endregion manual release resource

            // RadfDocCli is released first and the flag is set before the event fires, so handlers
            // already see the document as disposed.
            this.disposed = true;

            if (DocumentDisposing != null)
                DocumentDisposing(this, EventArgs.Empty);

        }
        #endregion IDisposable

        #region IRadfDoc
        public void ProcessESC()
        {
            _radfDocCli.ProcessESC();
        }

        public void OnEditUndo()
        {
            _radfDocCli.OnEditUndo();
        }

        /// <summary>
        /// Undo availability is the native CanRollBack, and redo availability in CanEditRedo is
        /// CanRollForward.
        /// </summary>
        public bool CanEditUndo()
        {
            return _radfDocCli.CanRollBack();
        }

        public void OnEditRedo()
        {
            _radfDocCli.OnEditRedo();
        }

        public bool CanEditRedo()
        {
            return _radfDocCli.CanRollForward();
        }

        public void RefreshViews()
        {
            _radfDocCli.RefreshViews();
        }

        public bool IsActiveCommand()
        {
            return _radfDocCli.IsActiveCommand();
        }

        /// <summary>
        /// StateObj is not read; every tick reaches the native side with the fixed timer id -1.
        /// </summary>
        public void TimerTick(Object StateObj)
        {
            int iTimerId = -1;
            _radfDocCli.TimerTick(iTimerId);
        }

        public bool IsActiveDocType(String docType)
        {
            return _radfDocCli.IsActiveDocType(docType);
        }

        public bool IsActiveCommandType(String commandType)
        {
            return _radfDocCli.IsActiveCommandType(commandType);
        }

        public bool AnyDocPartDescendant()
        {
            return _radfDocCli.AnyDocPartDescendant();
        }

        /// <summary>
        /// Read from the native document on each access, so it reflects changes made by native
        /// commands as well as by SetModified.
        /// </summary>
        public bool bModifiedFlag
        {
            get
            {
                return _radfDocCli.GetModifiedFlag();
            }
        }
        #endregion IRadfDoc

        #region ICloneable

        public override string ToString()
        {
            #region いまだに C# にはインデント文字列を作る機能が標準であってもよくないのだろうか      

            // Example: for a key whose text is K, the result is the line RadfDoc #K, then a line
            // of four spaces followed by disposed = False, each line ending with
            // Environment.NewLine.
            Indent = 0;
            StringBuilder result = new StringBuilder();

            // The header format does not use {0}, so it has no indent; {2} is the key and {1} the
            // newline.
            result.AppendFormat("RadfDoc #{2}{1}", new string(' ', Indent), Environment.NewLine, key);
            Indent += 4;
            result.AppendFormat("{0}disposed = {2}{1}", new string(' ', Indent), Environment.NewLine, disposed.ToString());
            Indent -= 4;

            return result.ToString();
            #endregion いまだに C# にはインデント文字列を作る機能が標準であってもよくないのだろうか      
        }

        /// <summary>
        /// Document.Containerプロパティ
        /// Document Visitor Pattern
        /// </summary>
        public DocumentViewContainer Container
        {
            // Looked up from the container manager on every access, not cached.
            get { return DocumentViewContainerManager.Instance.GetDocumentViewContainer(this); }
        }
        #endregion ICloneable

        #region IDocument

        /// <summary>
        /// Identifier taken from MakeNewDocument's id in the constructor and exposed through Key.
        /// </summary>
        UId key;
        public UId Key
        {
            get { return key; }
            set { key = value; }
        }

        public String GetTypeName()
        {
            return documentTypeName;
        }

        #endregion IDocument

        /// <summary>
        /// Gives callers the same native object this document forwards to and disposes in Dispose.
        /// </summary>
        public RadfDocCli RadfDocCli
        {
            get
            {
                return _radfDocCli;
            }
        }

        RadfDocCli _radfDocCli;

        /// <summary>
        /// MemberwiseClone makes a shallow copy. The clone shares the same RadfDocCli, key,
        /// delegate fields and event subscribers, so disposing either object disposes the native
        /// document of both.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }

        static public string TypeName
        {
            get
            {
                return documentTypeName;
            }
        }
        /// <summary>
        /// Calls to this method are dropped from builds that do not define DEBUG_SERIALIZATION.
        /// </summary>
        [Conditional("DEBUG_SERIALIZATION")]
        void debugWriteLine(string text)
        {
        }

        #region InputTransform
        /// <summary>
        /// Hosts the native callback for entering an origin and three Euler angles. Its state is
        /// static, so one registration serves the whole process.
        /// </summary>
        private class InputTransform
        {
            public delegate bool ExecuteCallback(ref double dX, ref double dY, ref double dZ, ref int iEuler, ref double dAngle1, ref double dAngle2, ref double dAngle3, String title);

            [DllImport("radf2900.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
            public static extern void SetFuncExecute_InputTransformCallback([In] ExecuteCallback callback);

            // モードレスのダイアログのため、static にしないと表示後に行方不明になる
            static InputTransformDialog dlgModeless;
            /// <summary>
            /// Static, so the registered delegate stays reachable for the life of the process.
            /// </summary>
            public static ExecuteCallback ExecuteCallbackDelegate = null;
            public static void InitCallback()
            {
                ExecuteCallbackDelegate = Execute;
                if (ExecuteCallbackDelegate != null)
                    SetFuncExecute_InputTransformCallback(ExecuteCallbackDelegate);
            }
            
            /// <summary>
            /// Shows the transform dialog modally with the incoming origin, axis id and angles. On
            /// OK, all seven values are written back and true is returned; on cancel they stay
            /// unchanged and false is returned.
            /// </summary>
            public static bool Execute(ref double dX, ref double dY, ref double dZ, ref int iEuler, ref double dAngle1, ref double dAngle2, ref double dAngle3, String title)
            {
                bool bMode = false;

                //modal
                InputTransformDialog dlg = new InputTransformDialog();
                dlg.data.OriginX = dX;
                dlg.data.OriginY = dY;
                dlg.data.OriginZ = dZ;
                        
                dlg.data.EulerAxisId = iEuler;
                dlg.data.Angle1 = dAngle1;
                dlg.data.Angle2 = dAngle2;
                dlg.data.Angle3 = dAngle3;
                dlg.modalMode = true;
                // WPF ShowDialog returns a nullable bool, and only true enters the copy-back
                // branch.
                if ((bool)dlg.ShowDialog())
                {
                    dX = dlg.data.OriginX;
                    dY = dlg.data.OriginY;
                    dZ = dlg.data.OriginZ;
                    iEuler = dlg.data.EulerAxisId;
                    dAngle1 = dlg.data.Angle1;
                    dAngle2 = dlg.data.Angle2;
                    dAngle3 = dlg.data.Angle3;
                    bMode = true;
                }


                return bMode;
            }
        }
        #endregion
    }
}
