/*
 * A view renders its document and holds a settable id; IView3DSetting declares no members.
 */
namespace Spatial.RADF.Core
{
	public interface IView
	{
		IDocument Document { get; set; }
		UId ViewId { get; set; }
		void Render();
	}

	public interface IView3DSetting
	{
	}
}
