/*
 * Pairs one document with the views shown on it. The constructor asks DocumentFactory for a
 * "RadfDoc" document under the given id, so the container's id is the document's Key, and the
 * document is null when no plugin factory accepts that type. Views get ids from a factory owned by
 * this container and seeded with UId(2000), so the first view in every container starts from that
 * same seed. Views are disposed when they are removed or cleared. ClearViews sets the list to null
 * rather than emptying it, so call it only once the container is finished with.
 */
using System;
using System.Collections.Generic;

namespace Spatial.RADF.Core
{

	public class DocumentViewContainer : IDisposable
	{
		public static DocumentViewContainer MakeNewDocumentContainer(UId id)
		{
			return new DocumentViewContainer(id);
		}

		protected DocumentViewContainer(UId id)
		{
			viewIdFactory = new UIdFactory(new UId(2000));
			document = DocumentFactory.Create("RadfDoc", id);
			views = new List<IView>();
		}

		public virtual void Dispose()
		{
			ClearViews();
			if (document is IDisposable)
			{
				(document as IDisposable).Dispose();
				document = null;
			}
		}

		public virtual UId DocumentViewContainerId
		{
			// Reads the key from the document, so it needs a non-null document.
			get { return document.Key; }
		}

		public string Title
		{
			get { return title; }
			set { this.title = value; }
		}

		public IDocument Document
		{
			get { return document; }
			set
			{
				// Assigning the same reference does nothing; a new document is pushed to every
				// existing view.
				if (document == value)
					return;
				document = value;
				foreach (IView iView in views)
				{
					iView.Document = document;
				}
			}
		}

		public List<IView> Views
		{
			get { return views; }
		}

		public IView CreateView(string viewType)
		{
			IView c = ViewFactory.Create(viewType, document, viewIdFactory.MakeNewUId());
			views.Add(c);
			return c;
		}

		public void UpdateAllViews()
		{
			foreach (IView iView in views)
			{
				iView.Render();
			}
		}

		public IView GetView(int id)
		{
			IView result = null;
			foreach (IView iView in views)
				if (iView != null && (int)iView.ViewId == id)
				{
					result = iView;
					break;
				}
			return result;
		}

		public IView GetView(UId id)
		{
			IView result = null;
			foreach (IView iView in views)
				if (iView != null && iView.ViewId == id)
				{
					result = iView;
					break;
				}
			return result;
		}

		public void Remove(IView view)
		{
			// An unknown view gives -1, and RemoveViewAt then returns without doing anything.
			int viewIndex = findViewIndex(view);
			this.RemoveViewAt(viewIndex);
		}

		public void RemoveViewAt(int index)
		{
			if (views == null)
				return;

			// Only a negative index is rejected; an index at or past Count reaches the list
			// indexer and throws ArgumentOutOfRangeException.
			if (views.Count == 0 || index < 0)
				return;

			if (views[index] != null)
			{
				if (views[index] is IDisposable)
					(views[index] as IDisposable).Dispose();
				views[index] = null;
			}
			views.RemoveAt(index);
		}

		public void ClearViews()
		{
			if (views != null)
			{
				foreach (IView view in views)
				{
					if (view is IDisposable)
					{
						(view as IDisposable).Dispose();
					}
				}
				views.Clear();
				views = null;
			}
		}

		private int findViewIndex(IView view)
		{
			for (int i = 0; i < views.Count; i++)
			{
				// Matches by reference, unlike the id-based lookups in GetView.
				if (views[i] == view)
					return i;
			}
			return -1;
		}
		private string title;
		private IDocument document;
		private List<IView> views;
		private readonly UIdFactory viewIdFactory;
	}
}
