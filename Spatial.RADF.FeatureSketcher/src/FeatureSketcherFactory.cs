/*
 * Plugin factory that creates the sketcher feature on request. The constructor creates a
 * RadfSketchCli kept in a static field. Create checks that it was given a WPF Ribbon and that no
 * feature exists yet, then builds the FeatureSketcher and its ribbon tab.
 */
using System.Windows.Controls;
using Spatial.RADF.CoreGui;
using Spatial.RADF.WPF;
using Spatial.RADF.Core;
using Spatial.RADF.FeatureSketcher.Properties;
using radf_sketch_cli;

namespace Spatial.RADF.FeatureSketcher
{
    [PluginFactory("FeatureSketcherFactory", "Factory for Sketcher Feature", "")]
    public class FeatureSketcherFactory : IFeatureFactory
    {
        #region IFeatureFactory Members

        /// <summary>
        /// Static, so every factory instance shares it, and each construction replaces the previous
        /// one.
        /// </summary>
        public static RadfSketchCli _radfSketchCli;

        public FeatureSketcherFactory()
        {
            _radfSketchCli = new radf_sketch_cli.RadfSketchCli();
        }

        public string Id { get { return "FeatureSketcherFactory"; } }

        public string Title { get { return Resources.sFeatureSketcher; } }

        /// <summary>
        /// True once Create has succeeded, since feature is set only there.
        /// </summary>
        public bool Activated { get { return this.feature != null; } }

        public IFeature Feature { get { return this.feature; } }

        public bool Initialize() { return true; }

        public bool Terminate() { return true; }

        public bool IsLicensed { get { return true; } }

        public IFeature Create(Control ribbon, CreateFeatureWindowCallback createFeatureWindow, CreateView3DWindowCallback createView3DWindowCallback)
        {
            // A non-Ribbon control, or a second activation, throws RadfException before anything
            // is created and leaves feature unchanged.
            if (!(ribbon is Microsoft.Windows.Controls.Ribbon.Ribbon))
                throw new RadfException("FeatureSketcherFactory needs a WPF Ribbon to create a new feature.");

            if (this.Activated)
                throw new RadfException("FeatureSketcherFactory is already activated");

            // create feature members
            feature = new FeatureSketcher(ribbon as Microsoft.Windows.Controls.Ribbon.Ribbon);
            feature.CreateRibbonTab();

            return this.feature;
        }

        #endregion

        private FeatureSketcher feature;
    }
}
