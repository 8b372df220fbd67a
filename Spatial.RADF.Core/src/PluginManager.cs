using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Spatial.RADF.Core
{
	/// <summary>
	/// Keeps the factories of every loaded plugin, in load order. Plugins are looked up in the
	/// running program's folder.
	/// </summary>
	public sealed class PluginManager
	{
		private static readonly PluginManager instance = new PluginManager();
		private PluginManager()
		{
			factories = new List<IPluginFactory>();
		}

		public static PluginManager Instance
		{
			get { return instance; }
		}

		public void RegisterFactories(string fileName)
		{
			PluginLoader loader = new PluginLoader(AppDomain.CurrentDomain.BaseDirectory);
			loader.LoadFactories(fileName);
			factories.AddRange(loader.pluginFactories);
		}

		/// <summary>
		/// Loads every DLL in the Plugins folder of the program's folder; there may be none.
		/// </summary>
		public void LoadDefaultPlugins()
		{
			PluginLoader loader = new PluginLoader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins"));
			factories.AddRange(loader.LoadAll());
		}

		public List<IPluginFactory> GetFactories(Type factoryType)
		{
			return factories.Where(f => factoryType.IsInstanceOfType(f)).ToList();
		}

		private readonly List<IPluginFactory> factories;
	}
}
