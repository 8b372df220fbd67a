/*
 * Lets a feature switch its ribbon commands on or off.
 */
using System.Windows.Input;

namespace Spatial.RADF.CoreGui
{
    public interface IFeatureRibbon
    {
        void EnableCommand(ICommand cmd);
        void DisableCommand(ICommand cmd);
    }
}
