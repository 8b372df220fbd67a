/*
 * Checks the open-dialog filter and default extension built from extension and type-name lists.
 */
using Spatial.RADF.WPF;
using Xunit;

namespace Spatial.RADF.Tests
{
	public class RadfFileFilterBuilderTests
	{
		/// <summary>
		/// Groups are split by |, and extensions within a group by &amp;; two groups with one type
		/// name give empty strings, and empty input gives null.
		/// </summary>
		[Theory]
		[InlineData("prt&asm|stp", "Part|STEP", "Part (*.prt, *.asm)|*.prt;*.asm|STEP (*.stp)|*.stp", "*.prt")]
		[InlineData("prt|stp", "Part", "", "")]
		[InlineData("", "", null, null)]
		public void FilterHasAGroupForEachTypeAndTheFirstExtensionIsTheDefault(string extensions, string typeNames, string filter, string defExt)
		{
			RadfFileFilterBuilder builder = new RadfFileFilterBuilder(extensions, typeNames);

			Assert.Equal(filter, builder.GetFilter());
			Assert.Equal(defExt, builder.GetDefExt());
		}
	}
}
