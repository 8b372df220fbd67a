/*
 * Builds a document by asking the document plugin factories, in the order PluginManager returns
 * them, for the first one that accepts the type name; returns null when none does.
 */
using System.Collections.Generic;
using System.Linq;

namespace Spatial.RADF.Core
{
	internal class DocumentFactory
	{
		public static IDocument Create(string documentType, UId id)
		{
			List<IPluginFactory> pluginFactories = PluginManager.Instance.GetFactories(typeof(IDocumentPluginFactory));
			IPluginFactory factory = pluginFactories.Where(f => (f is IDocumentPluginFactory) && (f as IDocumentPluginFactory).CanCreate(documentType)).FirstOrDefault();

			if (factory == null)
				return null;

			return (factory as IDocumentPluginFactory).Create(id);
		}
	}
}
