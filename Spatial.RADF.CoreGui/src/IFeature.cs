namespace Spatial.RADF.CoreGui {
    /// <summary>
    /// What a feature factory makes; ARibbonFeature is the ribbon kind.
    /// </summary>
    public interface IFeature {
    }
}
