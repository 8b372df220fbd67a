/*
 * Base class for a feature that builds its own ribbon tab and fills a feature window, and keeps an
 * enabled flag for each command. EnableCommand and DisableCommand only change flags for commands
 * already in commandEnable. Subclasses must add those entries themselves.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Windows.Controls.Ribbon;

namespace Spatial.RADF.CoreGui {
	public abstract class ARibbonFeature : IFeature, IFeatureRibbon {
	    protected Ribbon ribbon;
	    protected ContentControl featureWindow;
	    protected Dictionary<ICommand, bool> commandEnable;
        public abstract void CreateRibbonTab();
        public abstract void CreateFeatureWindowContent(string title);

		protected ARibbonFeature(Ribbon ribbon, ContentControl featureWindow) {
			this.ribbon = ribbon;
            this.featureWindow = featureWindow;
            commandEnable = new Dictionary<ICommand, bool>();
		}

        public void EnableCommand(ICommand cmd)
        {
            // A command that has no entry is ignored rather than added.
            if (commandEnable.ContainsKey(cmd))
            {
                commandEnable[cmd] = true;
            }
        }

        public void DisableCommand(ICommand cmd)
        {
            if (commandEnable.ContainsKey(cmd))
            {
                commandEnable[cmd] = false;
            }
        }
	}
}
