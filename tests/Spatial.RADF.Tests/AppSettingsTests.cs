/*
 * Checks RadfConfig's app settings. A string key is read, and a missing one gives an empty string.
 * Tolerance parses to 1.5 as both double and float under a comma-decimal culture. A missing key,
 * or the text setting Title, fails to parse. Initialize finds a config by bare file name where
 * there is no entry assembly.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using Spatial.RADF.Core;
using Xunit;

namespace Spatial.RADF.Tests
{
	/// <summary>
	/// Tests in one xUnit collection run one after another rather than in parallel, which matters
	/// because RadfConfig.Instance is shared.
	/// </summary>
	[Collection("Core")]
	public class AppSettingsTests
	{
		private static RadfConfig Config { get { return RadfConfig.Instance; } }

		[Fact]
		public void StringSettingIsReadAndAMissingOneIsEmpty()
		{
			Assert.Equal("RADF", Config.GetAppSettingString("Title"));
			Assert.Equal("", Config.GetAppSettingString("NoSuchKey"));
		}

		[Fact]
		public void NumbersAreParsedInvariantlyWhateverTheUserCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// de-DE writes decimals with a comma; the finally puts the thread's own culture back
			// for later tests.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				double d;
				float f;
				Assert.True(Config.GetAppSettingDouble("Tolerance", out d));
				Assert.Equal(1.5, d);
				Assert.True(Config.GetAppSettingFloat("Tolerance", out f));
				Assert.Equal(1.5f, f);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void MissingOrTextNumbersAreNotParsed()
		{
			double d;
			float f;
			Assert.False(Config.GetAppSettingDouble("NoSuchKey", out d));
			Assert.False(Config.GetAppSettingFloat("Title", out f));
		}

		[Fact]
		public void ABareConfigNameIsFoundWithoutAnEntryAssembly()
		{
			// A new application domain has no entry assembly, as under a host that is not managed.
			AppDomain domain = AppDomain.CreateDomain("Host", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				// DoCallBack runs the static method inside the new domain, whose statics,
				// RadfConfig.Instance among them, are its own; unloading it in finally drops that
				// state.
				domain.DoCallBack(InitializeFromABareName);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		private static void InitializeFromABareName()
		{
			Assert.Null(Assembly.GetEntryAssembly());
			RadfConfig.Initialize("RadfTest.config");
			Assert.Equal("RADF", Config.GetAppSettingString("Title"));
		}
	}
}
