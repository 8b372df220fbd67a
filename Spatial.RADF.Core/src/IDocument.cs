/*
 * A document with a settable UId key, its container and type name.
 */
namespace Spatial.RADF.Core
{
	public interface IDocument
	{
		UId Key { get; set; }
		DocumentViewContainer Container { get; }
		string GetTypeName();
	}
}
