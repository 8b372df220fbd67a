/*
 * Lets the current thread's dispatcher run its queued work.
 */
using System;
using System.Windows.Threading;

namespace Spatial.RADF.CoreGui {
    public static class CoreGuiEvents {
        public static void DoEvents() {
            try {
                // Invoking an empty delegate at Background priority blocks until queued
                // higher-priority work, such as rendering and input, has run. Any failure is
                // swallowed.
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new System.Threading.ThreadStart(delegate { }));
            } catch (Exception) {
            }
        }
    }
}
