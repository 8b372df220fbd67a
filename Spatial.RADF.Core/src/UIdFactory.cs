namespace Spatial.RADF.Core
{
	/// <summary>
	/// Hands out ids counting up from the first one: first, first + 1, and so on.
	/// </summary>
	public class UIdFactory
	{
		private int nextId;

		public UIdFactory(UId first)
		{
			nextId = (int)first;
		}

		public UId MakeNewUId()
		{
			return new UId(nextId++);
		}
	}
}
