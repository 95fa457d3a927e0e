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
	}
}
