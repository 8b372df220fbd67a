/*
 * Plugin factory contract for GUI features. A factory reports a title, whether it is activated and
 * its feature. It creates that feature from a host control and callbacks for making feature and 3D
 * view windows.
 */
using System.Windows.Controls;
using Spatial.RADF.Core;

namespace Spatial.RADF.CoreGui {
    public delegate ContentControl CreateFeatureWindowCallback(string title);

    public delegate ContentControl CreateView3DWindowCallback(string title, bool createViewport, UId docViewContainerId);

    public interface IFeatureFactory : IPluginFactory {
        string Title { get; }
        bool Activated { get; }
        IFeature Feature { get; }

        IFeature Create(Control windowsControl, CreateFeatureWindowCallback createFeatureWindowCallback,
                        CreateView3DWindowCallback createView3DWindowCallback);
    }
}
