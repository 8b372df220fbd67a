// Stand-in for the modelling engine's document wrapper (radf_cli). The engine is not rebuilt: the
// document keeps its modified flag, saves itself as a file of its own, and answers the rest
// plainly: nothing to undo or redo and no active command.
using System;
using System.IO;

namespace radf_cli
{
    public class RadfDocCli : IDisposable
    {
        public const string FileTypeName = "RADF Document";
        public const string FileExtension = "radf";

        private bool modified;

        public void NewPartDocument() { }
        public void NewAssemblyDocument() { }
        public void OnOpenDocument() { }
        public void OnRestoreFile(string pathName) { }
        public void InitTimerManager() { }
        public void RegisterModifiedFlag() { }
        public void Activate() { }
        public void NotifyViewDeletion(RadfViewCli view) { }
        public void BuildTree(RadfViewCli view) { }
        public void ProcessESC() { }
        public void OnEditUndo() { }
        public void OnEditRedo() { }
        public void RefreshViews() { }
        public void TimerTick(int timerId) { }
        public void Dispose() { }

        /// <summary>
        /// Asks nothing: the engine lets a save go ahead.
        /// </summary>
        public bool ShowExitCommandMessageBox()
        {
            return true;
        }

        public void DoSaveRadfFile(string pathName)
        {
            File.WriteAllText(pathName, FileTypeName + Environment.NewLine);
            modified = false;
        }

        public void GetSaveFilterString(ref string fileTypeName, ref string fileExtension)
        {
            fileTypeName = FileTypeName;
            fileExtension = FileExtension;
        }

        public void SetModifiedFlag(bool modified)
        {
            this.modified = modified;
        }

        public bool GetModifiedFlag()
        {
            return modified;
        }

        public bool CanRollBack() { return false; }
        public bool CanRollForward() { return false; }
        public bool IsActiveCommand() { return false; }
        public bool IsActiveCommandType(string commandType) { return false; }
        public bool IsActiveDocType(string docType) { return false; }
        public bool AnyDocPartDescendant() { return false; }
        public IntPtr GetIntPtrOfRadfBaseModel() { return IntPtr.Zero; }

        public void DebugHistory() { }
        public void DebugLifeCycle() { }
        public void DebugCommand() { }
        public void DebugSelection() { }
        public void DebugPerformance() { }
    }
}
