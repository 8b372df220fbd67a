/*
 * Adds the debug tab to the host ribbon: CreateRibbonTab builds a FeatureDebugRibbon and appends
 * its tab to the ribbon kept by the base class, and no feature window content is built.
 */
namespace Spatial.RADF.FeatureDebug
{
    public class FeatureDebug : Spatial.RADF.CoreGui.ARibbonFeature
    {

        public FeatureDebug(Microsoft.Windows.Controls.Ribbon.Ribbon ribbon)
            : base(ribbon, null)
        {
        }

        public override void CreateRibbonTab()
        {
            Spatial.RADF.FeatureDebug.FeatureDebugRibbon debugRibbon = new Spatial.RADF.FeatureDebug.FeatureDebugRibbon();
            this.ribbon.Items.Add(debugRibbon.TAB);
        }
        public override void CreateFeatureWindowContent(string title)
        {
        }

    }

}
