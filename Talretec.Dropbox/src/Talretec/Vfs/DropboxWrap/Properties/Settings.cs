namespace Talretec.Vfs.DropboxWrap.Properties
{
	/// <summary>
	/// The access token of this process, kept beside its encrypted copy in the registry.
	/// </summary>
	internal sealed class Settings
	{
		private static readonly Settings defaultInstance = new Settings();

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		public string AccessToken { get; set; }
	}
}
