/*
 * Plugs the sketcher into a WPF ribbon. Constructing the feature registers native callbacks for
 * the extrude, workplane, revolve and document-sketch commands, and CreateRibbonTab then adds the
 * tab built by FeatureSketcherRibbon.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using Spatial.RADF.CoreGui;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;
using Spatial.RADF.FeatureSketcher.Properties;

namespace Spatial.RADF.FeatureSketcher
{
    public class FeatureSketcher : ARibbonFeature
    {
        /// <summary>
        /// Callbacks are registered on each construction; FeatureSketcherFactory.Create builds one
        /// feature and refuses a second while one is active.
        /// </summary>
        public FeatureSketcher(Microsoft.Windows.Controls.Ribbon.Ribbon ribbon)
            : base(ribbon, null)
        {
            FeatureSketcherCommandExtrude.InitCallbacks();
            FeatureSketcherCommandWorkplane.InitCallbacks();
            FeatureSketcherCommandRevolve.InitCallbacks();
            FeatureSketcherCommandCreateDocSketch.InitCallbacks();
        }

        public override void CreateRibbonTab()
        {
            FeatureSketcherRibbon ribbonRenderer = new FeatureSketcherRibbon();
            this.ribbon.Items.Add(ribbonRenderer.TAB);
        }

        public override void CreateFeatureWindowContent(string title)
        {
        }
    }
}
