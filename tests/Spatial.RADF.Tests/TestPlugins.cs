/*
 * Test support for the core's document and view plug-in system. Factory fakes accept or refuse
 * document and view types, report licensing and initialization results, and build documents, views
 * and facades that record what happens to them. Disposals.Log is one static list shared by all
 * documents and views, and the assembly attribute makes tests run one at a time so its order
 * holds. CoreFixture starts the core once for the "Core" collection and keeps the id of a first
 * container.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;
using Spatial.RADF.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Spatial.RADF.Tests
{
	/// <summary>
	/// Mono keeps no raw XML for DefaultSection or IgnoreSection, so the plug-in sections of the
	/// test config keep theirs through this type.
	/// </summary>
	public class RawXmlSection : ConfigurationSection
	{
		/// <summary>
		/// MoveToContent moves past whitespace and any declaration so ReadOuterXml returns the
		/// whole section element, which is then stored as the raw XML.
		/// </summary>
		protected override void DeserializeSection(XmlReader reader)
		{
			reader.MoveToContent();
			SectionInformation.SetRawXml(reader.ReadOuterXml());
		}
	}

	public class TestDocumentFactory : IDocumentPluginFactory
	{
		public bool IsLicensed { get { return true; } }
		public bool Initialize() { return true; }
		/// <summary>
		/// Only "RadfDoc" is accepted, the same name TestDocument.GetTypeName returns.
		/// </summary>
		public bool CanCreate(string documentType) { return documentType == "RadfDoc"; }
		public IDocument Create(UId id) { return new TestDocument(id); }
	}

	public class TestViewFactory : IViewPluginFactory
	{
		public bool IsLicensed { get { return true; } }
		public bool Initialize() { return true; }
		public bool CanCreate(string viewType) { return viewType == TestView.TypeName; }
		/// <summary>
		/// The id argument is ignored, so ViewId keeps its default until something sets it.
		/// </summary>
		public IView Create(IDocument document, UId id) { return new TestView(document); }
	}

	/// <summary>
	/// Would make every document and view, were it kept.
	/// </summary>
	public class UnlicensedFactory : IDocumentPluginFactory
	{
		public bool IsLicensed { get { return false; } }
		public bool Initialize() { return true; }
		public bool CanCreate(string documentType) { return true; }
		public IDocument Create(UId id) { return null; }
	}

	public class FailingFactory : IViewPluginFactory
	{
		public bool IsLicensed { get { return true; } }
		/// <summary>
		/// It reports a license but fails Initialize, and CanCreate accepts any view type.
		/// </summary>
		public bool Initialize() { return false; }
		public bool CanCreate(string viewType) { return true; }
		public IView Create(IDocument document, UId id) { return null; }
	}

	/// <summary>
	/// What documents and views were disposed, in order.
	/// </summary>
	public static class Disposals
	{
		/// <summary>
		/// The list is never cleared here, so entries pile up across tests in the collection.
		/// </summary>
		public static readonly List<string> Log = new List<string>();
	}

	public class TestDocument : IDocument, IDisposable
	{
		public TestDocument(UId key) { Key = key; }
		public UId Key { get; set; }
		/// <summary>
		/// The container is looked up from the manager on each read rather than stored.
		/// </summary>
		public DocumentViewContainer Container { get { return DocumentViewContainerManager.Instance.GetDocumentViewContainer(this); } }
		public string GetTypeName() { return "RadfDoc"; }
		/// <summary>
		/// The entry uses Key as it is at disposal time.
		/// </summary>
		public void Dispose() { Disposals.Log.Add("document " + Key); }
	}

	public class TestView : IView, IDisposable
	{
		public const string TypeName = "TestView";
		public TestView(IDocument document) { Document = document; }
		public IDocument Document { get; set; }
		public UId ViewId { get; set; }
		public void Render() { }
		public void Dispose() { Disposals.Log.Add("view " + ViewId); }
	}

	public class TestFacade : IDocumentViewFacade
	{
		private readonly DocumentViewContainer container;
		/// <summary>
		/// A new facade starts interactive and not closed.
		/// </summary>
		public TestFacade(DocumentViewContainer container, UId id) { this.container = container; FacadeId = id; IsInteractive = true; }
		public UId FacadeId { get; private set; }
		public UId DocumentViewContainerId { get { return container.DocumentViewContainerId; } }
		public IDocument Document { get { return container.Document; } }
		public bool IsInteractive { get; set; }
		public bool IsClosed { get; set; }
		/// <summary>
		/// Counts ActivateRadfDoc calls; nothing else changes it.
		/// </summary>
		public int Activations { get; private set; }
		public IView CreateView(string viewtype) { return container.CreateView(viewtype); }
		public void ActivateRadfDoc() { Activations++; }
		public void Dispose() { }
	}

	public class TestFacadeFactory : IDocumentViewFacadeFactory
	{
		/// <summary>
		/// The title is ignored.
		/// </summary>
		public IDocumentViewFacade Create(DocumentViewContainer container, UId id, string title) { return new TestFacade(container, id); }
	}

	[CollectionDefinition("Core")]
	public class CoreCollection : ICollectionFixture<CoreFixture>
	{
	}

	/// <summary>
	/// Starts the core once, as a host program does: its config and plug-ins, then the panels.
	/// </summary>
	public class CoreFixture
	{
		public readonly UId FirstContainerId;

		public CoreFixture()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			// The plug-in assembly is copied into a Plugins folder and overwritten on every run.
			Directory.CreateDirectory(Path.Combine(dir, "Plugins"));
			File.Copy(Path.Combine(dir, "RadfTestPlugin.dll"), Path.Combine(dir, "Plugins", "RadfTestPlugin.dll"), true);

			RadfConfig.Initialize(Path.Combine(dir, "RadfTest.config"));
			// A plug-in that fails to load would throw here, not pass unseen.
			SoftException.Policy = SoftException.SoftExceptionPolicy.Throw;
			CoreManager.Instance.InitPluginManager(RadfConfig.Instance.Configuration);
			// The policy goes back to None once plug-ins are loaded, so soft exceptions raised
			// later do not throw.
			SoftException.Policy = SoftException.SoftExceptionPolicy.None;
			CoreManager.Instance.InitCore();
			// The facade factory is set before the first container is created.
			DocumentViewFacadeManager.Instance.Init(new TestFacadeFactory());
			FirstContainerId = CoreManager.Instance.DVCManager.CreateDocumentViewContainer().DocumentViewContainerId;
		}
	}
}
