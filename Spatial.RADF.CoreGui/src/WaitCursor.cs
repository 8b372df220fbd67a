/*
 * Busy scope meant for a using block. Construction swaps a control's cursor and turns off
 * interactivity on the current document view facade. Dispose puts both back. The previous cursor
 * and flag are captured at construction, so nested instances restore the right state only when
 * disposed in reverse order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Spatial.RADF.Core;

namespace Spatial.RADF.CoreGui {
    public class WaitCursor : IDisposable {
	private Control control;
        private Cursor prevCursor;
        private bool prevIsInteractive;
        private IDocumentViewFacade facade;

        public WaitCursor() : this(Cursors.Wait, null)
        {
        }

        public WaitCursor(Cursor cursor) : this(cursor, null)
        {
        }

        public WaitCursor(Control control) : this(Cursors.Wait, control)
        {
        }

        public WaitCursor(Cursor cursor, Control control)
        {
            // A null control falls back to the application's main window.
            if (control == null)
                this.control = Application.Current.MainWindow;
            else
                this.control = control;

            prevCursor = this.control.Cursor;
            this.control.Cursor = cursor;

            facade = DocumentViewFacadeManager.Instance.CurrentFacade;
            // With no current facade, only the cursor changes.
            if (facade != null)
            {
                prevIsInteractive = facade.IsInteractive;
                facade.IsInteractive = false;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            try {
            control.Cursor = prevCursor;

            if (facade != null)
            {
                facade.IsInteractive = prevIsInteractive;
                // Pumps the dispatcher so queued UI work runs once interaction is back on.
                CoreGuiEvents.DoEvents();
            }
            } finally {
                // References are dropped even if restoring the state throws.
                facade = null;
                control = null;
            }
        }

        #endregion
    }
}
