// Stand-in for AvalonDock's DockableContent: a plain panel with a title, whose Close marks it
// closed, so that the host that holds it can take it away.
using System.Windows;
using System.Windows.Controls;

namespace AvalonDock
{
    public enum DockableContentState
    {
        Open,
        Closed
    }

    public class DockableContent : ContentControl
    {
        public static readonly DependencyPropertyKey StatePropertyKey =
            DependencyProperty.RegisterReadOnly("State", typeof(DockableContentState), typeof(DockableContent),
                                                new PropertyMetadata(DockableContentState.Open));

        public string Title { get; set; }

        public DockableContentState State
        {
            get { return (DockableContentState)GetValue(StatePropertyKey.DependencyProperty); }
        }

        public virtual bool Close()
        {
            SetValue(StatePropertyKey, DockableContentState.Closed);
            return true;
        }
    }
}
