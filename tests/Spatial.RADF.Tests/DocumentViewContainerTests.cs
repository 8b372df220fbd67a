/*
 * Exercises the shared DocumentViewContainerManager. Container ids count up from 1000, and each
 * container's TestDocument is keyed by its container id. Containers are found by id, title and
 * document. Each container numbers its views from 2000. Removing a container disposes its views,
 * then its document.
 */
using Spatial.RADF.Core;
using Xunit;

namespace Spatial.RADF.Tests
{
	[Collection("Core")]
	public class DocumentViewContainerTests
	{
		private readonly CoreFixture fixture;
		/// <summary>
		/// This is the singleton's manager, so containers from earlier tests stay in it; tests
		/// compare ids relative to each other, such as second = first + 1, and only the fixture's
		/// first id is absolute.
		/// </summary>
		private readonly DocumentViewContainerManager manager = CoreManager.Instance.DVCManager;

		public DocumentViewContainerTests(CoreFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void NewContainersGetDocumentsKeyedFrom1000()
		{
			DocumentViewContainer first = manager.CreateDocumentViewContainer();
			DocumentViewContainer second = manager.CreateDocumentViewContainer();

			Assert.Equal(new UId(1000), fixture.FirstContainerId);
			Assert.IsType<TestDocument>(first.Document);
			Assert.Equal(first.Document.Key, first.DocumentViewContainerId);
			Assert.Equal((int)first.DocumentViewContainerId + 1, (int)second.DocumentViewContainerId);
		}

		[Fact]
		public void ContainersAreFoundByIdTitleAndDocument()
		{
			// With true, a container is made on every call even when one titled Part exists, so
			// named and again differ; with false, the existing one that was made first (named) is
			// returned, and null when the title is unknown.
			DocumentViewContainer named = manager.GetDocumentViewContainer("Part", true);
			DocumentViewContainer again = manager.GetDocumentViewContainer("Part", true);

			Assert.NotSame(named, again);
			Assert.Same(named, manager.GetDocumentViewContainer("Part", false));
			Assert.Null(manager.GetDocumentViewContainer("NoSuchTitle", false));
			Assert.Same(again, manager.GetDocumentViewContainer(again.DocumentViewContainerId));
			Assert.Null(manager.GetDocumentViewContainer(UId.Null));
			Assert.Same(again, manager.GetDocumentViewContainer(again.Document));
			Assert.Same(again, again.Document.Container);
		}

		[Fact]
		public void ViewsGetIdsFrom2000AndAreFoundById()
		{
			DocumentViewContainer container = manager.CreateDocumentViewContainer();
			IView first = container.CreateView(TestView.TypeName);
			IView second = container.CreateView(TestView.TypeName);

			// View ids count per container: a fresh container's first two views get 2000 and 2001,
			// and 2002 is not found until a third is made.
			Assert.Equal(new UId(2000), first.ViewId);
			Assert.Equal(new UId(2001), second.ViewId);
			Assert.Same(container.Document, second.Document);
			Assert.Same(second, container.GetView(new UId(2001)));
			Assert.Same(first, container.GetView(2000));
			Assert.Null(container.GetView(new UId(2002)));
		}

		[Fact]
		public void RemovingAContainerDisposesItsViewsBeforeItsDocument()
		{
			DocumentViewContainer container = manager.CreateDocumentViewContainer();
			container.CreateView(TestView.TypeName);
			container.CreateView(TestView.TypeName);
			UId id = container.DocumentViewContainerId;
			// Clearing the log first means only the disposals done by Remove are compared: views
			// in creation order, then the document.
			Disposals.Log.Clear();

			manager.Remove(container);

			Assert.Equal(new[] { "view 2000", "view 2001", "document " + id }, Disposals.Log);
			Assert.Null(manager.GetDocumentViewContainer(id));
		}
	}
}
