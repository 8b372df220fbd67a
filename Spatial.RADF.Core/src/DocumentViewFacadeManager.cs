/*
 * Tracks the ordered list of document view facades, which one is current, and which was current
 * before it. CreateFacade finds the container by document id in DocumentViewContainerManager. It
 * then has the factory set by Init build a facade with the next id from a factory seeded at
 * UId(10000), and the facade must create its first view. If that succeeds, the facade is appended,
 * made current, and FacadeCreated is raised with both the new facade and the one that was current
 * before. Init must run before any facade is created. Removing a facade disposes it and shifts
 * both indexes so that they keep pointing at the same facades.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spatial.RADF.Core
{
	public class FacadeCreatedEventArgs : EventArgs
	{
		public FacadeCreatedEventArgs(IDocumentViewFacade newFacade, IDocumentViewFacade current)
		{
			facade = newFacade;
			currentFacade = current;
		}

		public IDocumentViewFacade Facade { get { return facade; } }
		public IDocumentViewFacade CurrentFacade { get { return currentFacade; } }

		private readonly IDocumentViewFacade facade;
		private readonly IDocumentViewFacade currentFacade;
	}

	public class DocumentViewFacadeManager
	{
		public event EventHandler<FacadeCreatedEventArgs> FacadeCreated;
		private static readonly DocumentViewFacadeManager instance = new DocumentViewFacadeManager();
		private DocumentViewFacadeManager()
		{
			facadeList = new List<IDocumentViewFacade>();
			currentIndex = -1;
			facadeIdFactory = new UIdFactory(new UId(10000));
		}

		#region Properties
		public static DocumentViewFacadeManager Instance
		{
			get { return instance; }
		}
		public IDocumentViewFacade CurrentFacade
		{
			get
			{
				// An index past the end is reported through SoftException, whose policy decides
				// whether it throws; if it does not throw, null is returned.
				if (currentIndex >= 0 && facadeList.Count > 0)
				{
					if (currentIndex < facadeList.Count)
						return facadeList[currentIndex];
					else
						SoftException.Throw("Invalid CurretnFacade");
				}
				return null;
			}

			set
			{
				// With no current facade, the value is appended and made current. Otherwise it
				// replaces the current slot in place, without disposing the old facade and without
				// changing previousIndex.
				if (currentIndex < 0 || facadeList.Count == 0)
					Add(value);
				else
					facadeList[currentIndex] = value;
			}
		}

		public IDocumentViewFacade PreviousFacade
		{
			get
			{
				if (previousIndex >= 0 && facadeList.Count > 0)
				{
					if (previousIndex < facadeList.Count)
						return facadeList[previousIndex];
				}
				return null;
			}
		}

		public DocumentViewContainer CurrentDocumentViewContainer
		{
			get
			{
				IDocumentViewFacade f = this.CurrentFacade;
				// Throws RadfException when there is no current facade; otherwise follows the
				// facade's document to its container.
				if (f == null)
					throw new RadfException("IDocumentViewFacade not found");
				return f.Document.Container;
			}
		}

		public int CurrentIndex
		{
			get { return currentIndex; }
			set
			{
				// Accepts -1 only while the list is empty, and an index inside the list otherwise;
				// for example, with three facades both -1 and 3 throw. Valid values go through
				// SetCurrentViewFacade, so the old current becomes the previous one.
				if (value == -1 && facadeList.Count == 0)
				{
					currentIndex = -1;
				}
				else if (value < 0 && facadeList.Count > 0 || value >= facadeList.Count)
					throw new RadfException("Invalid value for DocumentViewContainerManager.CurrentIndex: " + value);
				else
					SetCurrentViewFacade(value);
			}
		}

		public List<IDocumentViewFacade> DocumentViewFacades
		{
			get { return facadeList; }
		}
		#endregion
	
		public void Init(IDocumentViewFacadeFactory factory)
		{
			this.factory = factory;
		}

		public IDocumentViewFacade CreateFacade(string title, UId docId, string viewType)
		{
			DocumentViewContainer container = DocumentViewContainerManager.Instance.GetDocumentViewContainer(docId);
			if (container == null)
			{
				throw new RadfException("Invalild DocumentViewContainerId = " + docId + ". DocumentViewContainer not found.");
			}

			return createFacade(title, facadeIdFactory.MakeNewUId(), container, viewType);
		}

		public IDocumentViewFacade GetFacade(UId containerId)
		{
			// Returns the first facade whose container id matches; several facades can share one
			// container, and only the earliest of them is found this way.
			return facadeList.FirstOrDefault(f => f.DocumentViewContainerId == containerId);
		}

		public IView CreateView(UId docId, string viewtype)
		{
			IDocumentViewFacade viewFacade = facadeList.FirstOrDefault(f => f.DocumentViewContainerId == docId);
			if (viewFacade == null)
				return null;
			return viewFacade.CreateView(viewtype);
		}

		public IView CreateView(IDocumentViewFacade viewFacade, string viewtype)
		{
			return viewFacade.CreateView(viewtype);
		}

		public void RemoveCurrent()
		{
			RemoveAt(currentIndex);
		}

		public void Remove(IDocumentViewFacade facade)
		{
			int viewIndex = FindIndex(facade);
			this.RemoveAt(viewIndex);
		}

		public void RemoveAt(int index)
		{
			// Only a negative index is rejected; an index past the end throws from the list
			// indexer.
			if (facadeList.Count == 0 || index < 0)
				return;

			int count = facadeList.Count;
			// Saved because every CurrentIndex assignment below moves the old current into
			// previousIndex.
			int previous = previousIndex;
			IDocumentViewFacade facade = facadeList[index];
			facadeList[index] = null;
			facadeList.RemoveAt(index);
			if (facade != null)
			{
				facade.Dispose();
				facade = null;
			}

			if (count > 1)
			{
				// Example with A, B, C and current 2 (C): removing index 1 lowers current to 1,
				// which is still C. If current equals the removed index (index > 0) and is still
				// in range, it stays and now points at the next facade. Removing index 0 always
				// makes the new first entry current.
				if (index > 0 && this.CurrentIndex > index)
					this.CurrentIndex--;
				else if (index == 0)
					this.CurrentIndex = 0;
				else if (this.CurrentIndex >= facadeList.Count)
					this.CurrentIndex = facadeList.Count - 1;
			}
			else
			{
				// The last facade is gone, and the setter accepts -1 on an empty list.
				this.CurrentIndex = -1;
			}
			// The previous index keeps to its facade, and is cleared when that facade is removed.
			previousIndex = previous > index ? previous - 1 : (previous == index ? -1 : previous);
		}

		public int GetFacadeIndex(IDocumentViewFacade facade)
		{
			return FindIndex(facade);
		}

		public int NotifyFacadeClosed(IDocumentViewFacade facade)
		{
			int newIndex = -1;
			// Makes current the first other facade, scanning from index 0, that is not null and
			// not closed; the closed facade itself stays in the list. If no facade qualifies,
			// current is unchanged and -1 is returned.
			int removedIndex = FindIndex(facade);
			if (removedIndex >= 0)
			{
				int count = facadeList.Count;
				for (int i = 0; i < count; i++)
				{
					if (i != removedIndex)
					{
						IDocumentViewFacade f = facadeList[i];
						if (f != null && !f.IsClosed)
						{
							newIndex = i;
							this.SetCurrentViewFacade(newIndex);
							break;
						}
					}
				}

				// Activation happens only when the current facade differs from the closed one,
				// which can still hold when no replacement was found.
				if (this.CurrentFacade != null && CurrentFacade != facade)
				{
					IDocumentViewFacade f = CurrentFacade;
					if (f != null)
					{
						f.ActivateRadfDoc();
					}
				}
			}
			return newIndex;
		}

		public bool CurrentFacadeIsEmpty()
		{
			if (CurrentFacade == null)
				return true;

			return false;
		}


		#region  ==== Private ====
		private void Add(IDocumentViewFacade facade)
		{
			// A null facade is not added, but the current index still moves to the last entry.
			if (facade != null)
				facadeList.Add(facade);
			CurrentIndex = facadeList.Count - 1;
		}

		private IDocumentViewFacade createFacade(string title, UId newId, DocumentViewContainer container, string viewType)
		{
			// Read before Add so the event can report the facade that was current before; a facade
			// whose view cannot be created is disposed and never added.
			IDocumentViewFacade prevFacade = this.CurrentFacade;
			IDocumentViewFacade facade = factory.Create(container, newId, title);
			IView view = facade.CreateView(viewType);
			if (view == null)
			{
				facade.Dispose();
				throw new RadfException("Unable to create view '" + viewType + "'.");
			}
			Add(facade);
			if (FacadeCreated != null)
				FacadeCreated(this, new FacadeCreatedEventArgs(facade, prevFacade));
			return facade;
		}


		private int FindIndex(IDocumentViewFacade facade)
		{
			for (int i = 0; i < facadeList.Count; i++)
			{
				// Matching is by FacadeId, not by reference.
				if (facadeList[i].FacadeId == facade.FacadeId)
					return i;
			}
			return -1;
		}

		private void SetCurrentViewFacade(int value)
		{
			previousIndex = currentIndex;
			currentIndex = value;
		}
		#endregion

		#region === Private Data ===
		private readonly List<IDocumentViewFacade> facadeList;
		private int currentIndex;
		private IDocumentViewFacadeFactory factory;
		private int previousIndex;
		private readonly UIdFactory facadeIdFactory;
		#endregion
	}
}
