namespace Hsl.Define
{
	/// <summary>
	/// What changed on a page, as the engine passes it to NotifyChangePageProperty.
	/// </summary>
	public static class HslChangeType
	{
		/// <summary>
		/// The page transition changed: every thumbnail's data is refreshed.
		/// </summary>
		public const int ePropertyTransition = 13;
	}
}
