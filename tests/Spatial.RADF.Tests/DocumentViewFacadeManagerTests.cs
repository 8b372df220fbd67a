/*
 * Checks DocumentViewFacadeManager's list of panels and its current index: what the creation event
 * carries, which creations fail, how RemoveAt and closing move the current index, and which index
 * values are rejected.
 */
using System;
using System.Collections.Generic;
using Spatial.RADF.Core;
using Xunit;

namespace Spatial.RADF.Tests
{
	[Collection("Core")]
	public class DocumentViewFacadeManagerTests
	{
		private readonly DocumentViewFacadeManager manager = DocumentViewFacadeManager.Instance;

		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts with the singleton's
		/// facade list emptied.
		/// </summary>
		public DocumentViewFacadeManagerTests()
		{
			while (manager.DocumentViewFacades.Count > 0)
				manager.RemoveAt(0);
		}

		/// <summary>
		/// Each facade gets a new container, with a TestView made through it; the cast holds
		/// because the test setup's facade factory yields TestFacade. SoftExceptionTests reuses
		/// this.
		/// </summary>
		internal static TestFacade NewFacade()
		{
			DocumentViewContainer container = CoreManager.Instance.DVCManager.CreateDocumentViewContainer();
			return (TestFacade)DocumentViewFacadeManager.Instance.CreateFacade("Part", container.DocumentViewContainerId, TestView.TypeName);
		}

		[Fact]
		public void FacadeCreatedCarriesTheNewAndThePreviousFacade()
		{
			List<FacadeCreatedEventArgs> created = new List<FacadeCreatedEventArgs>();
			EventHandler<FacadeCreatedEventArgs> handler = (sender, e) => created.Add(e);
			manager.FacadeCreated += handler;
			TestFacade first = NewFacade();
			TestFacade second = NewFacade();
			manager.FacadeCreated -= handler;

			Assert.Equal(2, created.Count);
			Assert.Same(second, created[1].Facade);
			// CurrentFacade in the event is the one that was current before the new facade;
			// afterwards the new facade is current.
			Assert.Same(first, created[1].CurrentFacade);
			Assert.Same(second, manager.CurrentFacade);
			// The view is made when the facade is created; it is its fresh container's first view,
			// so it has id 2000.
			Assert.NotNull(CoreManager.Instance.DVCManager.GetDocumentViewContainer(second.DocumentViewContainerId).GetView(2000));
		}

		[Fact]
		public void CreateFacadeThrowsForAnUnknownContainerOrView()
		{
			DocumentViewContainer container = CoreManager.Instance.DVCManager.CreateDocumentViewContainer();

			// No container has id 999999, and no factory accepts NoSuchView; neither failed call
			// leaves a facade in the list.
			Assert.Throws<RadfException>(() => manager.CreateFacade("Part", new UId(999999), TestView.TypeName));
			Assert.Throws<RadfException>(() => manager.CreateFacade("Part", container.DocumentViewContainerId, "NoSuchView"));
			Assert.Empty(manager.DocumentViewFacades);
		}

		[Fact]
		public void RemoveAtKeepsTheCurrentIndexOnTheSameFacade()
		{
			NewFacade();
			NewFacade();
			TestFacade third = NewFacade();
			Assert.Equal(2, manager.CurrentIndex);

			// Three facades with the third current at 2: removing index 1 shifts the third down to
			// 1, and the current index follows it. Removing index 0 leaves it at 0, and removing
			// the last gives -1.
			manager.RemoveAt(1);
			Assert.Equal(1, manager.CurrentIndex);
			Assert.Same(third, manager.CurrentFacade);

			manager.RemoveAt(0);
			Assert.Equal(0, manager.CurrentIndex);

			manager.RemoveAt(0);
			Assert.Equal(-1, manager.CurrentIndex);
			Assert.Null(manager.CurrentFacade);
		}

		[Fact]
		public void NotifyFacadeClosedMovesToTheNextOpenFacade()
		{
			TestFacade first = NewFacade();
			TestFacade second = NewFacade();
			TestFacade third = NewFacade();
			first.IsClosed = true;
			third.IsClosed = true;

			// The first and third are closed, so closing the third moves to the next open one, the
			// second at index 1, and activates it once; with none open, the result is -1.
			Assert.Equal(1, manager.NotifyFacadeClosed(third));
			Assert.Same(second, manager.CurrentFacade);
			Assert.Equal(1, second.Activations);

			second.IsClosed = true;
			Assert.Equal(-1, manager.NotifyFacadeClosed(second));
		}

		[Fact]
		public void AnInvalidCurrentIndexThrows()
		{
			// -1 is allowed while the list is empty; once a facade exists and is current at 0,
			// both 1 (past the end) and -1 throw, and the index stays 0.
			manager.CurrentIndex = -1;
			NewFacade();

			Assert.Throws<RadfException>(() => manager.CurrentIndex = 1);
			Assert.Throws<RadfException>(() => manager.CurrentIndex = -1);
			Assert.Equal(0, manager.CurrentIndex);
		}
	}
}
