using System.Collections.Generic;
using System.Linq;

namespace Spatial.RADF.Core
{
	internal class ViewFactory
	{
		/// <summary>
		/// The first registered view factory that accepts the type makes the view, or null is
		/// returned. The view gets the id it was made with.
		/// </summary>
		public static IView Create(string viewType, IDocument document, UId id)
		{
			List<IPluginFactory> pluginFactories = PluginManager.Instance.GetFactories(typeof(IViewPluginFactory));
			IPluginFactory factory = pluginFactories.Where(f => (f as IViewPluginFactory).CanCreate(viewType)).FirstOrDefault();

			if (factory == null)
				return null;

			IView iView = (factory as IViewPluginFactory).Create(document, id);
			if (iView != null)
				iView.ViewId = id;
			return iView;
		}
	}
}
