namespace Hsl.Define
{
	/// <summary>
	/// The engine actions the frame runs by name; each is the HslAID action with the number its
	/// call site gives.
	/// </summary>
	public static class ActionDefID
	{
		/// <summary>
		/// 53761: the open dialog, which stays available while no layout is active.
		/// </summary>
		public const int OPENDOCUMENT_DIALOG = HslAID.HSLAID_OPEN_DOCUMENT;

		/// <summary>
		/// 34501: ends the running show when the rehearsal or broadcast toolbar closes.
		/// </summary>
		public const int SHOW_BROADCAST_FINISH = HslAID.HSLAID_SHOW_QUIT_RUN_SHOW;

		/// <summary>
		/// 32931: finds the next match of the text typed in the quick-search box.
		/// </summary>
		public const int TOTALFIND = HslAID.HSLAID_EDIT_REPEAT_LAST_FIND;

		/// <summary>
		/// 34827: reads a text aloud.
		/// </summary>
		public const int TTS = HslAID.HSLAID_TTS_PREVIEW;

		/// <summary>
		/// 53791: the one action the frame creates with no document marker, since it needs no
		/// document.
		/// </summary>
		public const int SHOW_MARKER = HslAID.HSLAID_EXIT_APP;
	}
}
