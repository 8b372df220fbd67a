/*
 * Supplies a plugin factory that, given a WPF Ribbon, creates one feature whose only visible
 * effect is adding the tab built by FeatureACISRibbon to that ribbon. Each factory construction
 * replaces the shared static CLI object. The factory always reports itself licensed, is activated
 * once Create has stored the feature, and refuses any second Create.
 */
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using Spatial.RADF.CoreGui;
using Spatial.RADF.Core;
using System.Xml.Serialization;

namespace Spatial.RADF.FeatureACIS
{
	public class FeatureACIS : ARibbonFeature
	{
		public FeatureACIS(Microsoft.Windows.Controls.Ribbon.Ribbon ribbon)
			: base(ribbon, null)
		{
		}

		public override void CreateRibbonTab()
		{
			// The user control builds the tab from its XAML, and only that tab, not the control,
			// is added to the host ribbon.
			FeatureACISRibbon ribbon = new FeatureACISRibbon();
			this.ribbon.Items.Add(ribbon.TAB);
		}

		public override void CreateFeatureWindowContent(string title)
		{
		}
	}

	// FeatureFactory that produces ACIS features
	[PluginFactory("FeatureACISFactory", "Factory for ACIS Feature", "")]
	public class FeatureACISFactory : IFeatureFactory, IPluginFactory
	{
        /// <summary>
        /// Static, so constructing another factory replaces the object seen by all instances.
        /// </summary>
        public static radf_acis_cli.RadfAcisCli _radfAcisCli;
        public FeatureACISFactory()
        {
            _radfAcisCli = new radf_acis_cli.RadfAcisCli();
        }

		public string Id
		{
			get
			{
				return "FeatureACISFactory";
			}
		}

		public string Title
		{
			get
			{
				return Properties.Resources.sFeatureACIS;
			}
		}

		public bool Activated
		{
			get
			{
				return feature != null;
			}
		}

		public IFeature Feature
		{
			get
			{ 
				return feature;
			}
		}

		public bool Initialize()
		{

		    return true;
		}

		public bool Terminate()
		{

            return true;
		}

		public bool IsLicensed
		{
			get
			{
				return true;
			}
		}

		public IFeature Create(System.Windows.Controls.Control ribbon, CreateFeatureWindowCallback createFeatureWindow, CreateView3DWindowCallback createView3DWindowCallback)
		{

			// Create accepts the base Control type, so the Ribbon type is enforced here at run
			// time.
			if (!(ribbon is Microsoft.Windows.Controls.Ribbon.Ribbon))
				throw new RadfException("FeatureACISFactory needs a WPF Ribbon to create a new feature.");

			// Activated turns true after the first successful Create, so a repeated call throws
			// instead of adding a second tab.
			if (Activated)
				throw new RadfException("FeatureACISFactory is already activated");

			feature = new FeatureACIS(ribbon as Microsoft.Windows.Controls.Ribbon.Ribbon);
			feature.CreateRibbonTab();

			return feature;
		}
		
		private FeatureACIS feature;
	}
}
