// Stand-in for the modelling engine's 3D view wrapper (radf_cli). Nothing is drawn: the view
// keeps the rendering mode it is given and takes every other call without effect.
using System;

namespace radf_cli
{
    public class RadfViewCli : IDisposable
    {
        private string renderingMode = "model";
        private readonly RadfPopupMenuCli popupMenu = new RadfPopupMenuCli();

        public RadfViewCli(RadfDocCli doc, string name, string driver, string options, IntPtr window, IntPtr parent)
        {
        }

        public void SetRenderingMode(string mode)
        {
            renderingMode = mode;
        }

        public string GetRenderingMode()
        {
            return renderingMode;
        }

        public RadfPopupMenuCli GetPopupMenuCli()
        {
            return popupMenu;
        }

        public void Dispose() { }
        public void OnInitialUpdate() { }
        public void OnActivateView(bool activate) { }
        public void SetRect(RadfRectCli rect) { }
        public void AdjustAxisWindow() { }
        public void Update() { }
        public void Invalidate() { }
        public void SetViewMode(string mode) { }
        public void ZoomAll() { }
        public void SetDisplayWorldPlane(bool display) { }
        public void SetDisplayTree(bool display) { }
        public void OnPaint() { }
        public void ProcessContextMenu(RadfPopupMenuCli.e_menu_event_type eventType) { }
        public void PreProcessBeforeSave() { }
        public void PostProcessAfterSave() { }
        public void OnLButtonDown(uint flags, RadfPointCli point) { }
        public void OnLButtonDblClk(uint flags, RadfPointCli point) { }
        public void OnLButtonUp(uint flags, RadfPointCli point) { }
        public void OnMButtonDown(uint flags, RadfPointCli point) { }
        public void OnMButtonUp(uint flags, RadfPointCli point) { }
        public void OnRButtonDown(uint flags, RadfPointCli point) { }
        public void OnRButtonUp(uint flags, RadfPointCli point) { }
        public void OnMouseMove(uint flags, RadfPointCli point) { }
        public void OnMouseWheel(uint flags, short delta, RadfPointCli point) { }
    }

    /// <summary>
    /// The popup menu of a view; the stand-in engine puts no items in it.
    /// </summary>
    public class RadfPopupMenuCli
    {
        public enum e_menu_type
        {
            SEPERATOR
        }

        public enum e_menu_event_type
        {
            uninit,
            rdbgClick
        }

        public int GetNumItems() { return 0; }
        public int GetMenuType(int index) { throw new ArgumentOutOfRangeException("index"); }
        public string GetMenuText(int index) { throw new ArgumentOutOfRangeException("index"); }
        public int GetMenuValue(int index) { throw new ArgumentOutOfRangeException("index"); }

        public void SetValue(int value) { }
    }

    public class RadfRectCli
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    public class RadfPointCli
    {
        public RadfPointCli(int x, int y)
        {
        }
    }
}

/// <summary>
/// The engine's mouse button and key flags, which a view passes with each mouse event.
/// </summary>
public enum e_view_cammand_key_flag : uint
{
    FLAG_L_BUTTON = 0x01,
    FLAG_R_BUTTON = 0x02,
    FLAG_M_BUTTON = 0x04,
    FLAG_SHIFT = 0x08,
    FLAG_CONTROL = 0x10,
    FLAG_ALT = 0x20
}
