using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;  // for RibbonRadioButton
using System.Windows.Interop;
using System.ComponentModel;
using AvalonDock;
using Spatial.RADF.Core;
using Spatial.RADF.CoreGui;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
namespace Spatial.RADF.WPF
{
	/// <summary>
	/// DocumentViewFacade is a concrete class implementing IDocumentViewFacade
	/// </summary>
	public class DocumentViewFacade :
		DockableContent, IDocumentViewFacade, IDisposable
	{
		private DocumentViewContainer container;
		private readonly UId facadeId;
		private Microsoft.Windows.Controls.Ribbon.RibbonTab ribbonTab;
		/// <summary>
		/// Stopwatch fields are assigned only by the ENABLE_STOPWATCH methods below, so they stay
		/// null in builds without that symbol.
		/// </summary>
		private Stopwatch elapsedWatch;
		private Stopwatch execute1Watch;
		public RadfView radfView{ get; set;}
		/// <summary>
		/// public ctor
		/// </summary>
		/// <param name="documentViewContainer"></param>
		/// <param name="id"></param>
		/// <param name="title"></param>
		public DocumentViewFacade(DocumentViewContainer documentViewContainer,
														  UId id,
														  string title)
		{
			this.container = documentViewContainer;
			this.facadeId = id;
			// State is set through a read-only property key, so changes are observed with a
			// descriptor value-changed callback and re-raised as StateChanged.
			DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(DockableContent.StatePropertyKey.DependencyProperty, typeof(DockableContent));
			dpd.AddValueChanged(this, new EventHandler(this.dockableContent_StateChanged));
			Title = title;
			isInteractive = true;
			isClosed = false;
		}

		/// <summary>
		/// protected ctor
		/// </summary>
		protected DocumentViewFacade()
		{

		}

		/// Dispose
		public virtual void Dispose()
		{
			ClearEvents();
			DependencyPropertyDescriptor.FromProperty(DockableContent.StatePropertyKey.DependencyProperty, typeof(DockableContent)).RemoveValueChanged(this, new EventHandler(this.dockableContent_StateChanged));
			// The container is looked up again by id through the manager; if it is no longer
			// registered, nothing is removed.
			DocumentViewContainer documentViewContainer =
				 CoreManager.Instance.DVCManager.GetDocumentViewContainer(DocumentViewContainerId);
			if (documentViewContainer != null)
			{
				// A failure to remove the container is ignored, so the ribbon tab reference is
				// still cleared.
				try
				{
					CoreManager.Instance.DVCManager.Remove(documentViewContainer);
				}
				catch (Exception)
				{ }
				documentViewContainer = null;
			}
			if (ribbonTab != null)
			{
				ribbonTab = null;
			}
		}

		#region IDocumentViewFacade methods and properties
		/// IDocumentViewFacade implementation
		public virtual event EventHandler SelectedChanged;
		public virtual event EventHandler StateChanged;
		/// <summary>
		/// SelectedChanged is raised after the base focus handling, each time the panel gets focus.
		/// </summary>
		protected override void OnGotFocus(RoutedEventArgs e)
		{
			base.OnGotFocus(e);
			if (SelectedChanged != null)
				SelectedChanged(this, EventArgs.Empty);
		}

		/// Handle the DockableContent State Changed Event
		protected virtual void dockableContent_StateChanged(object sender, EventArgs e)
		{
			if (StateChanged != null)
				StateChanged(this, EventArgs.Empty);
		}
		/// <summary>
		/// RibbonTitle gets the Title for RibbonTab
		/// </summary>
		public virtual string RibbonTitle
		{
			get { return ribbonTab.HeaderStringFormat; }
		}

		/// <summary>
		/// RibbonTab property, gets or sets RibbonTab associated with this facade.
		/// </summary>
		public virtual RibbonTab RibbonTab
		{
			get { return ribbonTab; }
			set
			{
				RibbonTab oldRibbonTab = ribbonTab;
				RibbonTab newRibbonTab = value;
				bool same = false;
				// A non-null tab whose Header equals the current tab's Header is ignored and the
				// current instance kept; assigning null always clears the tab, and any tab is
				// taken when none is set.
				if ((newRibbonTab != null) && (ribbonTab != null))
				{
					if (oldRibbonTab.Header.Equals(newRibbonTab.Header))
						same = true;
				}
				if (!same)
					ribbonTab = newRibbonTab;
			}
		}


		#region private members
		private bool isInteractive;
		private bool isClosed;
		#endregion

		/// <summary>
		/// Method to set the save file names in the "file/Save dialog box
		/// </summary>
		public void GetSaveFilterString(ref string szFilter)
		{
			(this.Document as RadfDoc).GetSaveFilterString(ref szFilter);
		}
		/// <summary>
		/// 
		/// </summary>
		public RadfDoc radfDoc
		{
			get
			{
				if (container != null)
				{
					return container.Document as RadfDoc;
				}
				return null;
			}
		}

		public override bool Close()
		{
			// If it is already closed, do not recursively close the view.
			if (isClosed == true)
				return true;

			// A Cancel answer, or a save that is refused or cancelled, returns false and keeps the
			// panel open; an unmodified document closes without a prompt.
			bool okToClose = true;
			if (radfDoc.bModifiedFlag)
			{
				MessageBoxResult res =
						System.Windows.MessageBox.Show("Save changes to " + FacadeName,
						FacadeName,
						System.Windows.MessageBoxButton.YesNoCancel,
						System.Windows.MessageBoxImage.Question);
				switch (res)
				{
					case MessageBoxResult.Yes:
						{
							string szFilter = null;
							string szFile = null;
							GetSaveFilterString(ref szFilter);
							// The working directory is captured before the save dialog and
							// restored before saving, so browsing in the dialog does not leave it
							// changed.
							string szCurrentDir = System.IO.Directory.GetCurrentDirectory();
							if (radfDoc.ShowExitCommandMsgBox() == true && 
								GuiHelper.Instance.ShowSaveFileDialog("Save File", szFilter, ref szFile))
							{
								System.IO.Directory.SetCurrentDirectory(szCurrentDir);
								radfDoc.SaveDocument(szFile);
							}
							else
								okToClose = false;
						}
						break;
					case MessageBoxResult.No:
						okToClose = true;
						break;
					case MessageBoxResult.Cancel:
						okToClose = false;
						break;
					default:
						break;
				}
			}

			if (okToClose)
			{
				// Teardown order: the document is activated and told the view is going before the
				// view is disabled, then the container and facade are unregistered before the
				// docking control closes the panel.
				radfDoc.RadfDocCli.Activate();
				radfDoc.RadfDocCli.NotifyViewDeletion(radfView.RadfViewCli);
				radfView.Disable();

				DocumentViewContainerManager.Instance.Remove(container);
				DocumentViewFacadeManager.Instance.NotifyFacadeClosed(this);
				base.Close();
				// base.Close has raised the closed state; only then is the state handler removed, so
				// the descriptor no longer holds this panel. Dispose removes it too.
				DependencyPropertyDescriptor.FromProperty(DockableContent.StatePropertyKey.DependencyProperty, typeof(DockableContent)).RemoveValueChanged(this, new EventHandler(this.dockableContent_StateChanged));

				// isClosed is set after base.Close, so the guard at the top turns later Close
				// calls into a no-op that returns true.
				isClosed = true;
			}

			return okToClose;
		}
		/// <summary>
		/// FacadeId property: The Id of the corresponding DocumentViewFacade;
		/// </summary>
		public virtual UId FacadeId
		{
			get { return facadeId; }
		}
		/// <summary>
		/// FacadeName property: the name of this facade;
		/// </summary>
		public virtual string FacadeName
		{
			get { return Title; }
			set { Title = value; }
		}

		/// <summary>
		///  DocumentViewContainerId property: the Id of the corresponding DocumentViewContainer
		/// </summary>
		public virtual UId
				 DocumentViewContainerId
		{
			get
			{
				if (container != null)
				{
					return container.DocumentViewContainerId;
				}
				else
				{
					// UId.Null marks a facade with no container; CreateView returns null for it.
					return UId.Null;
				}
			}
		}

		public virtual DocumentViewContainer DocumentViewContainer
		{
			get
			{
				return container;
			}
		}
		public IView3DSetting View3DSetting
		{
			get
			{
				return radfView;
			}
		}
		/// <summary>
		///  Document property: Gets Document of corresponding DocumentViewContainer
		/// </summary>
		public virtual IDocument Document
		{
			get
			{
				if (container != null)
				{
					return container.Document;
				}
				return null;
			}
		}
		/// <summary>
		///  Views property: Gets the Views of corresponding DocumentViewContainer
		/// </summary>
		public virtual System.Collections.Generic.List<IView> Views
		{
			get
			{
				if (container != null)
				{
					return container.Views;
				}
				return null;
			}
		}
		/// <summary>
		/// IsInteractive property: Indicate if the View is in the Interactive mode
		/// </summary>
		public virtual bool IsInteractive
		{
			get { return isInteractive; }
			set
			{
				if (isInteractive == value)
					return;

				isInteractive = value;
			}
		}

		/// <summary>
		/// Creates a view of the given type in this facade's container, hosts it in the panel and
		/// stores it in radfView. Returns null when there is no container id or the container
		/// creates no view; throws RadfException when the new view cannot be found again by its id.
		/// </summary>
		public virtual IView CreateView(string viewtype)
		{
			IView view = null;
			UId uid = DocumentViewContainerId;
			DocumentViewContainer viewContainer = null;

			if (uid == UId.Null)
				return null;

			viewContainer = DocumentViewContainerManager.Instance.GetDocumentViewContainer(uid);
			if (viewContainer != null)
			{
				if (view == null)
					view = viewContainer.CreateView(viewtype);

				if (view == null)
					return null;

				// The view is hosted as a Windows Forms child, so it is wrapped in a
				// WindowsFormsHost; this replaces any earlier panel content.
				WindowsFormsHost host = new WindowsFormsHost();
				this.Content = host ;
				host.Child = view as RadfView;
				UId viewId = view.ViewId;
				viewContainer = DocumentViewContainerManager.Instance.GetDocumentViewContainer(DocumentViewContainerId);
				if (viewContainer != null)
				{
					view = viewContainer.GetView(viewId);
				}
				if (view == null)
					throw new RadfException("Failed to create " + viewtype);

				// Example: title "Part" with ids that print as 3 and 7 becomes "Part_3:7"; the
				// suffix is appended again on every call.
				Title = Title + "_" + uid.ToString() + ":" + viewId.ToString();
			}
			// When the container lookup fails, view is still null here and radfView is cleared.
			radfView = view as RadfView;
			return view;
		}

		/// <summary>
		/// Clear Events
		/// </summary>
		public virtual void ClearEvents()  // empty
		{ // empty 
		}

		/// <summary>
		///  Signal Connect SignalConnect Events
		/// </summary>
		public virtual void ConnectControllerEvents() // empty
		{ // empty 
		}

		/// <summary>
		/// IsClosed property: Indicates is the view is closed;
		/// </summary>
		public virtual bool IsClosed
		{
			get { return isClosed; }
			set { isClosed = value; }
		}

		/// <summary>
		/// Activate the corresponding Document;
		/// </summary>
		public virtual void ActivateRadfDoc()
		{
			radfDoc.RadfDocCli.Activate();
		} 
		#endregion

		#region Stopwatch related

		/// <summary>
		/// Conditional methods and every call to them are removed unless ENABLE_STOPWATCH is
		/// defined.
		/// </summary>
		[Conditional("ENABLE_STOPWATCH")]
		private void createWatchs()
		{
			elapsedWatch = new Stopwatch();
			execute1Watch = new Stopwatch();
		}

		[Conditional("ENABLE_STOPWATCH")]
		private void disposeWatchs()
		{
			elapsedWatch = null;
			execute1Watch = null;
		}

		[Conditional("ENABLE_STOPWATCH")]
		private void startWatch(Stopwatch watch, Boolean condition)
		{
			if (condition)
			{
				watch.Reset();
				watch.Start();
			}
		}
		[Conditional("ENABLE_STOPWATCH")]
		private void stopWatch(Stopwatch watch, Boolean condition, String text)
		{
			if (condition)
			{
				watch.Stop();
			}
		}
		#endregion
	} 
}
