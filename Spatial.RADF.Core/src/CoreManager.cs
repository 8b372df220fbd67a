using System.Collections.Generic;
using System.Configuration;
using System.Xml;

namespace Spatial.RADF.Core
{
    public class CoreManager
    {
        private readonly DocumentViewContainerManager docManager;
        private readonly PluginManager pluginManager;

        private static readonly CoreManager instance = new CoreManager();
        private CoreManager()
        {
            docManager = DocumentViewContainerManager.Instance;
            pluginManager = PluginManager.Instance;
        }

        public static CoreManager Instance
        {
            get { return instance; }
        }

        public DocumentViewContainerManager DVCManager
        {
            get { return docManager; }
        }

        public PluginManager PluginManager
        {
            get { return pluginManager; }
        }

        /// <summary>
        /// Each &lt;add name="..."/&gt; in PluginsToLoad and then FeaturesToLoad is registered in
        /// document order, and the default plugins are loaded after that. A missing section group,
        /// section or name attribute throws a NullReferenceException.
        /// </summary>
        public void InitPluginManager(Configuration config)  // must be called once (before InitCore)
        {
            //  The PluginManager manages the loading and unloading of the plugins dlls.
            //
            //  The config object contains the section group PluginManager
            //  It contains the sections PluginsToLoad and FeaturesToLoad
            //  The plugins to load are specified by lines like
            //      <add name="Includes.dll" />

            List<string> sectionNames = new List<string>() { "PluginsToLoad", "FeaturesToLoad" };
            ConfigurationSectionGroup sectionGroup = config.SectionGroups["PluginManager"];
            foreach (string sectionName in sectionNames)
            {
                ConfigurationSection configSection = sectionGroup.Sections[sectionName];
                string configXml = configSection.SectionInformation.GetRawXml();
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(configXml);

                XmlElement configSectionElement = doc.DocumentElement;
                for (int i = 0; i < configSectionElement.ChildNodes.Count; i++)
                {
                    XmlNode configLine = configSectionElement.ChildNodes[i];
                    // Child nodes can include comments and whitespace, so only "add" elements are
                    // taken.
                    if (configLine is XmlElement && configLine.Name == "add")
                    {
                        string fileNameToLoad = configLine.Attributes["name"].Value;
                        PluginManager.Instance.RegisterFactories(fileNameToLoad);
                    }
                }

            }

            pluginManager.LoadDefaultPlugins();

        }

        public void InitCore()
        {
            // must be called once (after InitPluginManager)

        }
    }
}
