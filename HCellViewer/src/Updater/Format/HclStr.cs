namespace Hcl.Updater.Format
{
    /// <summary>
    /// Keys of the string table entries the text direction list shows.
    /// </summary>
    internal static class HclStr
    {
        public const string IDS_Horizontal = "IDS_Horizontal";
        public const string IDS_Vertical = "IDS_Vertical";
        public const string IDS_TextDirectionWordArtVertical = "IDS_TextDirectionWordArtVertical";
        public const string IDS_TextDirectionVertical = "IDS_TextDirectionVertical";
        public const string IDS_TextDirectionVertical270 = "IDS_TextDirectionVertical270";
    }
}
