namespace Hsl.Resource
{
	/// <summary>
	/// Keys of the app's string table (MelvaNorViewer_strings.xaml) that the code names.
	/// </summary>
	internal static class StringId
	{
		public const string IDS_MelvaNor = "IDS_MelvaNor";
		public const string IDS_InvalidPage = "IDS_InvalidPage";
		public const string IDS_PrintTitle = "IDS_PrintTitle";
	}
}
