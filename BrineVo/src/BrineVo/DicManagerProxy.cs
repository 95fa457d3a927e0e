namespace BrineVo
{
	public partial class DicManagerProxy
	{
		/// <summary>
		/// A tag starts with the code unit 144, which IsStyle leaves out, and its ID follows. The
		/// end of the text counts as tag 255, so the paragraph loops stop there. Any other unit is
		/// text or a style switch and gives 0.
		/// </summary>
		private unsafe ushort GetTagID(ushort* data)
		{
			if (*data == 0)
			{
				return 255;
			}
			return (*data == 144) ? data[1] : (ushort)0;
		}
	}
}
