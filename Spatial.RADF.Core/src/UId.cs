namespace Spatial.RADF.Core
{
	/// <summary>
	/// An id holding an int. It is a value type, so an id is never null; UId.Null, a value below
	/// 0, means no container.
	/// </summary>
	public struct UId
	{
		public static readonly UId Null = new UId(-1);

		private readonly int id;

		public UId(int id)
		{
			this.id = id;
		}

		public static bool operator ==(UId a, UId b)
		{
			return a.id == b.id;
		}

		public static bool operator !=(UId a, UId b)
		{
			return a.id != b.id;
		}

		public static bool operator >=(UId a, int b)
		{
			return a.id >= b;
		}

		public static bool operator <=(UId a, int b)
		{
			return a.id <= b;
		}

		public static explicit operator int(UId uid)
		{
			return uid.id;
		}

		public override bool Equals(object obj)
		{
			return obj is UId && ((UId)obj).id == id;
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return id.ToString();
		}
	}
}
