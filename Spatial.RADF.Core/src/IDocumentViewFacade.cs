using System;

namespace Spatial.RADF.Core
{
	/// <summary>
	/// A panel that shows the views of one document view container.
	/// </summary>
	public interface IDocumentViewFacade : IDisposable
	{
		UId FacadeId { get; }
		UId DocumentViewContainerId { get; }
		IDocument Document { get; }
		bool IsInteractive { get; set; }
		bool IsClosed { get; }
		IView CreateView(string viewtype);
		void ActivateRadfDoc();
	}

	public interface IDocumentViewFacadeFactory
	{
		IDocumentViewFacade Create(DocumentViewContainer container, UId id, string title);
	}
}
