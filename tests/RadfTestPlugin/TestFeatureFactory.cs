/*
 * A plugin factory that always reports licensed and always initializes successfully.
 */
using Spatial.RADF.Core;

namespace RadfTestPlugin
{
	public class TestFeatureFactory : IPluginFactory
	{
		public bool IsLicensed { get { return true; } }

		public bool Initialize() { return true; }
	}
}
