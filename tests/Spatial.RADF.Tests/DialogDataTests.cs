using Spatial.RADF.FeatureSketcher;
using Spatial.RADF.WPF;
using Xunit;

namespace Spatial.RADF.Tests
{
	/// <summary>
	/// The coordinates that the transform and work-plane dialogs hand to the engine are rounded
	/// to ten decimals.
	/// </summary>
	public class DialogDataTests
	{
		[Fact]
		public void TransformValuesAreRoundedToTenDecimals()
		{
			InputTransformDialogData data = new InputTransformDialogData();
			data.OriginZ = 0.12345678901234;
			data.Angle3 = -2.00000000004;

			Assert.Equal(0.123456789, data.OriginZ);
			Assert.Equal(-2.0, data.Angle3);
		}

		[Fact]
		public void WorkPlaneValuesAreRoundedToTenDecimals()
		{
			WorkplaneDialogData data = new WorkplaneDialogData();
			data.OriginX = 0.12345678901234;
			data.Angle2 = 1.00000000006;

			Assert.Equal(0.123456789, data.OriginX);
			Assert.Equal(1.0000000001, data.Angle2);
		}
	}
}
