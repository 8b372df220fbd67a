/*
 * Finds plugin factories in assemblies. LoadAll loads every file with the given extension from the
 * plugin directory, in case-insensitive name order. LoadFactories loads one named assembly,
 * resolving a bare name against the plugin directory and appending .dll when it is missing. Every
 * exported concrete class that implements an interface named IPluginFactory is created through its
 * parameterless constructor, and it is kept only if it reports being licensed and its Initialize
 * returns true. Results accumulate in one list across calls, so loading the same file twice adds a
 * second set of factory instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;


namespace Spatial.RADF.Core
{
	public class PluginLoader
	{
		internal List<IPluginFactory> pluginFactories;
		private string pluginDirectory;

		public PluginLoader(string pluginDirectory)
		{
			this.pluginDirectory = pluginDirectory;
			pluginFactories = new List<IPluginFactory>();
		}

		public List<IPluginFactory> LoadAll()
		{
			return LoadAll("dll");
		}

		public List<IPluginFactory> LoadAll(string fileExtension)
		{
			if (Directory.Exists(pluginDirectory))
			{
				string[] allFiles = Directory.GetFiles(pluginDirectory, "*." + fileExtension);
				// Sorting with the current culture and ignoring case fixes the load order, and so
				// the order of the factory list.
				StringComparer comparer = StringComparer.CurrentCultureIgnoreCase;
				Array.Sort(allFiles, comparer);
				foreach (string file in allFiles)
				{
					try
					{
						// Failures here are swallowed without any report, unlike LoadFactories,
						// which passes them to SoftException.
						Assembly asm = Assembly.LoadFrom(file);
						if (asm != null)
						{
							analyzeAssembly(asm);
						}
					}
					catch (Exception)
					{
					}
				}
			}

			return pluginFactories;
		}

		public void LoadFactories(string fileName)
		{
			// Example: "Includes" becomes pluginDirectory\Includes.dll; a name that has a
			// directory part is used as given, with .dll appended when needed.
			if (Path.GetDirectoryName(fileName) == "")
			{
				fileName = pluginDirectory + "\\" + fileName;
			}
			if (!fileName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
				fileName += ".dll";
			// A missing file is skipped without any report.
			if (File.Exists(fileName))
			{
				try
				{
					Assembly asm = Assembly.LoadFrom(fileName);
					analyzeAssembly(asm);
				}
				catch (Exception ex)
				{
					SoftException.Throw(ex.Message);
				}
			}
		}

		private void analyzeAssembly(Assembly asm)
		{
			try
			{
				Type[] types = asm.GetExportedTypes();

				foreach (Type type in types)
				{
					if (type.IsClass)
					{
						if (!type.IsAbstract)
						{
							tryCreatePluginFactory(type);
						}
					}
					else if (type.IsInterface)
					{
					}
				}
			}
			catch (Exception ex)
			{
				SoftException.Throw(ex.Message);
			}
		}

		private bool tryCreatePluginFactory(Type type)
		{
			bool typeImplementsIPluginFactory = false;

			try
			{
				// The lookup is by interface name only, and the cast on the next line needs the
				// type to implement this IPluginFactory.
				if (type.GetInterface("IPluginFactory") != null)
				{
					IPluginFactory pluginFactory = (IPluginFactory)Activator.CreateInstance(type);
					if (pluginFactory != null && pluginFactory.IsLicensed)
					{
						bool pluginIsInitialized = pluginFactory.Initialize();
						if (pluginIsInitialized)
							pluginFactories.Add(pluginFactory);
						// Returns true for a licensed factory even when Initialize failed and the
						// factory was not kept.
						typeImplementsIPluginFactory = true;
					}
				}
			}
			catch (Exception ex)
			{
				typeImplementsIPluginFactory = false;
				SoftException.Throw("Failed to instanciate " + type + " : " + ex.Message);
			}
			return typeImplementsIPluginFactory;
		}
	}
}
