using System.Linq;
using Spatial.RADF.Core;
using Xunit;

namespace Spatial.RADF.Tests
{
	[Collection("Core")]
	public class PluginTests
	{
		private static string[] FactoryNames(System.Type factoryType)
		{
			return PluginManager.Instance.GetFactories(factoryType).Select(f => f.GetType().Name).ToArray();
		}

		[Fact]
		public void ConfigLoadsPluginsThenFeaturesThenThePluginsFolder()
		{
			string[] names = FactoryNames(typeof(IPluginFactory));

			// PluginsToLoad: this assembly, past a comment and a missing file; FeaturesToLoad: the
			// test plug-in; last, its copy in the Plugins folder.
			Assert.Equal(4, names.Length);
			Assert.Equal(new[] { "TestDocumentFactory", "TestViewFactory" }, names.Take(2).OrderBy(n => n));
			Assert.Equal(new[] { "TestFeatureFactory", "TestFeatureFactory" }, names.Skip(2));
		}

		[Fact]
		public void UnlicensedAndFailedFactoriesAreLeftOut()
		{
			Assert.Equal(new[] { "TestDocumentFactory" }, FactoryNames(typeof(IDocumentPluginFactory)));
			Assert.Equal(new[] { "TestViewFactory" }, FactoryNames(typeof(IViewPluginFactory)));
		}
	}
}
