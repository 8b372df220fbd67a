using Spatial.RADF.Core;
namespace Spatial.RADF.WPF
{
	/// <summary>
	///  A per-technology implementation of factory that creates DocumentViewFacade objects and
	///  returns them to the framework.
	/// </summary>
	public class DocumentViewFacadeFactory :
		IDocumentViewFacadeFactory
	{
		/// Create a DocumentViewFacadeFactory
		public IDocumentViewFacade Create(DocumentViewContainer container,
																			UId id,
																			string title)
		{
			// A new facade is built on every call; nothing is cached or registered here.
			return new DocumentViewFacade(container, id, title);
		}
	}
}
