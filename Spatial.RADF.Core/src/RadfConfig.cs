/*
 * Locates and opens the application's configuration file, then serves it through a static
 * Instance. Initialize must run first, and Instance throws RadfException until it has. The
 * parameterless form uses the entry assembly's path plus ".config", falling back to the calling
 * assembly. The app-setting helpers return an empty string, or false from the numeric parsers,
 * when a key is absent.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.IO;

namespace Spatial.RADF.Core
{
	public class RadfConfig
	{
		public static void Initialize()
		{
			Assembly assembly = Assembly.GetEntryAssembly();
			if (assembly == null)
				assembly = Assembly.GetCallingAssembly();
			string configFile = assembly.Location;
			Initialize(configFile + ".config");
		}
		public static void Initialize(string fileName)
		{
			string delem1 = "/";
			string delem2 = "\\";
			// Example: "app.config" has no separator, so it is placed in the assembly's directory;
			// "cfg/app.config" is resolved against the current directory; a rooted path is used as
			// is.
			if (fileName.IndexOf(delem1) >= 0 || fileName.IndexOf(delem2) >= 0)
			{
				if (Path.IsPathRooted(fileName))
					configFile = fileName;
				else
				{
					configFile = Path.GetFullPath(fileName);
				}
			}
			else
			{
				// As in the parameterless overload, the calling assembly stands in for a missing
				// entry assembly.
				Assembly assembly = Assembly.GetEntryAssembly();
				if (assembly == null)
					assembly = Assembly.GetCallingAssembly();
				string assemblyPath = Path.GetDirectoryName(assembly.Location);
				configFile = Path.Combine(assemblyPath, fileName);
			}

			// The constructor reads the static configFile, so the path must be set before this
			// line; calling Initialize again replaces the instance.
			radfConfig = new RadfConfig();
			initialized = true;
		}
		private static bool initialized = false;
		private static string configFile = null;
		private static RadfConfig radfConfig = null;

		private RadfConfig()
		{
			ExeConfigurationFileMap eConfigMap = new ExeConfigurationFileMap();
			eConfigMap.ExeConfigFilename = configFile;

			config = ConfigurationManager.OpenMappedExeConfiguration(eConfigMap, ConfigurationUserLevel.None);
		}

		public static RadfConfig Instance
		{
			get
			{
				if (!initialized)
					throw new RadfException("Core Configuration not initialized");
				return radfConfig;
			}
		}

		public string ConfigFile
		{
			get { return configFile; }
		}

		public Configuration Configuration
		{
			get { return config; }
		}

		public string GetAppSettingString(string appSettingName)
		{
			KeyValueConfigurationElement keyValue = config.AppSettings.Settings[appSettingName];
			string result = keyValue != null ? keyValue.Value : "";
			return result;
		}

		public bool GetAppSettingDouble(string appSettingName, out double result)
		{
			KeyValueConfigurationElement keyValue = config.AppSettings.Settings[appSettingName];
			string resultString = keyValue != null ? keyValue.Value : "";
			// Parses with any number style under RadfContext.InternalCulture; an absent key parses
			// the empty string, which returns false with result 0.
			return double.TryParse(resultString, System.Globalization.NumberStyles.Any, RadfContext.InternalCulture, out result);
		}
		public bool GetAppSettingFloat(string appSettingName, out float result)
		{
			KeyValueConfigurationElement keyValue = config.AppSettings.Settings[appSettingName];
			string resultString = keyValue != null ? keyValue.Value : "";
			return float.TryParse(resultString, System.Globalization.NumberStyles.Any, RadfContext.InternalCulture, out result);
		}

		private Configuration config;
	}

}
