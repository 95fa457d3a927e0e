using Hsl.Define;

namespace Hsl.Layout
{
	/// <summary>
	/// View styles the scroll view tests its host's style against, in the HslDef.eViewStyle*
	/// numbering the engine gives. WebView, Reading, HwpShow and PdfViewer name styles this viewer
	/// has no view for; their values match no view.
	/// </summary>
	public enum HslViewStyle
	{
		Page = HslDef.eViewStyleSlide,
		Note = HslDef.eViewStyleNoteText,
		SlideMaster = HslDef.eViewStyleSlideMaster,
		NoteMaster = HslDef.eViewStyleSlideNoteMaster,
		WebView = 101,
		Reading = 102,
		HwpShow = 103,
		PdfViewer = 104,
	}
}
