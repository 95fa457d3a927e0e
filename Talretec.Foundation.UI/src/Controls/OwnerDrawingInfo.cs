namespace Talretec.Controls
{
	/// <summary>
	/// Carries a gallery group index with the Data that an owner-drawn image draws for.
	/// </summary>
	public class OwnerDrawingInfo
	{
		public int GroupIndex { get; private set; }
		public Data Data { get; set; }

		public OwnerDrawingInfo(int groupIndex, Data data)
		{
			GroupIndex = groupIndex;
			Data = data;
		}

		/// <summary>
		/// A copy of the same type, so that each image can carry its own Data.
		/// </summary>
		internal OwnerDrawingInfo Copy()
		{
			return (OwnerDrawingInfo)MemberwiseClone();
		}
	}
}
