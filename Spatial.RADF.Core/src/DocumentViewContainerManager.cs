/*
 * Holds the process-wide list of document view containers and gives out their ids from a factory
 * seeded with UId(1000). Containers are created here with the next id and appended, looked up by
 * id, title or document key, and removed one at a time or all together, each removal disposing the
 * container after taking it out of the list. GetDocumentViewContainer(title, true) always builds a
 * new container, even when one with that title already exists. Enumeration hands out the live
 * list's enumerator, so adding or removing during a foreach throws InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Spatial.RADF.Core
{
	// The DocumentViewerContainerManager class manages a collection of DocumentViewContainer(s).
	public sealed class DocumentViewContainerManager : IEnumerable<DocumentViewContainer>, IDisposable
	{
		/// <summary>
		/// Created eagerly by the static initializer, so it exists before Instance is first read.
		/// </summary>
		private static DocumentViewContainerManager instance = new DocumentViewContainerManager();
		private DocumentViewContainerManager()
		{
			docVContainerList = new List<DocumentViewContainer>();
			docIdFactory = new UIdFactory(new UId(1000));
		}

		public static DocumentViewContainerManager Instance
		{
			get { return instance; }
		}

		public void Dispose()
		{
			Clear();
		}

		public void Clear()
		{
			disposeDocumentViewContainers();
		}

		private void disposeDocumentViewContainers()
		{
			if (docVContainerList != null)
			{
				// Walks from the end. A container whose Dispose throws is skipped silently, and
				// its slot is still nulled in finally, so one failing container does not stop the
				// others from being disposed.
				int i = docVContainerList.Count - 1;
				while (i >= 0)
				{
					try
					{
						this[i].Dispose();
					}
					catch (Exception)
					{
					}
					finally
					{
						docVContainerList[i] = null;
					}
					i--;
				}
				docVContainerList.Clear();
			}
		}

		#region  ==> Properties ===
		public int Count
		{
			get
			{
				if (docVContainerList != null)
					return docVContainerList.Count;
				else
					return 0;
			}
		}

		public DocumentViewContainer this[int index]
		{
			get
			{
				// Only the upper bound is checked: an index at or past Count returns null, while a
				// negative index reaches the list and throws.
				if (index < docVContainerList.Count)
					return docVContainerList[index];
				else
					return null;
			}
		}
		#endregion

		#region  ==> Container Add Remove
		public DocumentViewContainer CreateDocumentViewContainer()
		{
			DocumentViewContainer newContainer = DocumentViewContainer.MakeNewDocumentContainer(docIdFactory.MakeNewUId());
			this.Add(newContainer);
			return newContainer;
		}

		public DocumentViewContainer GetDocumentViewContainer(UId DocumentViewContainerId)
		{
			// An id below zero returns null without searching.
			if (DocumentViewContainerId >= 0 && docVContainerList != null)
				return docVContainerList.FirstOrDefault(s => s.DocumentViewContainerId == DocumentViewContainerId);
			else
				return null;
		}

		public DocumentViewContainer GetDocumentViewContainer(string title, bool createNew)
		{
			DocumentViewContainer container = null;
			if (createNew)
			{
				container = createNewDocumentViewContainer(title);
			}
			else
			{
				// Returns the first container whose title matches exactly, or null.
				container = docVContainerList.Where(s => s.Title == title).FirstOrDefault();
			}

			return container;
		}

		public DocumentViewContainer GetDocumentViewContainer(IDocument document)
		{
			if (document != null)
				return docVContainerList.FirstOrDefault(s => s.Document.Key == document.Key);
			else
				return null;
		}

		public void Add(DocumentViewContainer container)
		{
			if (container != null)
				docVContainerList.Add(container);
		}

		public void Remove(DocumentViewContainer container)
		{
			// Matching is by container id, so any entry with the same id is removed; an unknown
			// container gives -1 and nothing happens.
			int viewIndex = this.findIndex(container);
			this.RemoveAt(viewIndex);
		}

		public void RemoveAt(int index)
		{
			if (docVContainerList == null)
				return;

			if (docVContainerList.Count == 0 || index < 0)
				return;

			// The container is taken out of the list before it is disposed, so the list no longer
			// holds it even if Dispose throws.
			DocumentViewContainer container = docVContainerList[index];
			docVContainerList[index] = null;
			docVContainerList.RemoveAt(index);
			if (container != null)
			{
				container.Dispose();
				container = null;
			}
		}
		#endregion

		#region IEnumerable Members
		public IEnumerator<DocumentViewContainer> GetEnumerator()
		{
			return docVContainerList.GetEnumerator();
		}
		#endregion

		#region  IEnumerable Members
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return docVContainerList.GetEnumerator();
		}
		#endregion

		#region ==== Private =====
		private DocumentViewContainer createNewDocumentViewContainer(string title)
		{
			DocumentViewContainer newDocContainer = DocumentViewContainer.MakeNewDocumentContainer(docIdFactory.MakeNewUId());
			newDocContainer.Title = title;
			this.Add(newDocContainer);

			return newDocContainer;
		}
		private int getDocumentViewContainerIndex(DocumentViewContainer container)
		{
			// Same id-based search as findIndex, except that it returns -1 at once for an empty
			// list or a null container.
			if (docVContainerList.Count > 0 && container != null)
			{
				for (int i = 0; i < docVContainerList.Count; i++)
				{
					if (docVContainerList[i].DocumentViewContainerId == container.DocumentViewContainerId)
					{
						return i;
					}
				}
			}
			return -1;
		}
		private int findIndex(DocumentViewContainer docVContainer)
		{
			if (docVContainerList == null)
				return -1;

			for (int i = 0; i < docVContainerList.Count; i++)
			{
				if (docVContainerList[i].DocumentViewContainerId == docVContainer.DocumentViewContainerId)
					return i;
			}
			return -1;
		}
		#endregion

		private readonly List<DocumentViewContainer> docVContainerList;
		private readonly UIdFactory docIdFactory;

	}
}
