namespace Spatial.RADF.Core
{
	/// <summary>
	/// Every public class of a plugin that implements this is made by PluginLoader; it is kept
	/// only when it is licensed and its Initialize succeeds.
	/// </summary>
	public interface IPluginFactory
	{
		bool IsLicensed { get; }
		bool Initialize();
	}

	public interface IDocumentPluginFactory : IPluginFactory
	{
		bool CanCreate(string documentType);
		IDocument Create(UId id);
	}

	public interface IViewPluginFactory : IPluginFactory
	{
		bool CanCreate(string viewType);
		IView Create(IDocument document, UId id);
	}
}
