/*
 * Wraps two native manager objects in managed classes and turns dictionary entry text into WPF
 * flow content. DicManagerProxy owns a native pointer that its constructor allocates and
 * ReleaseNative frees, and most of its public methods just pass that pointer to Module1 functions.
 * It also keeps display settings set through plain setters: brushes, font sizes, font families and
 * per-style attribute codes. SetRunForeground, SetRunTextStyle and SetRunTextStyleAttribute read
 * these settings when ToFlowDocument and AddContentsParagraph build Runs. The same numeric style
 * code selects both a brush and an attribute. EtcHanjaManagerProxy owns a smaller native manager
 * in the same way and forwards open, close and count calls to it.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace BrineVo
{
	public partial class DicManagerProxy : IDisposable
	{
		/// <summary>
		/// Created on the first GetInstance call. Dispose does not reset it, so GetInstance keeps
		/// returning the same object after it has been disposed.
		/// </summary>
		private static DicManagerProxy s_Instance;

		/// <summary>
		/// Set in the constructor and set back to null by ReleaseNative. The forwarding methods
		/// pass it to Module1 as it is, so they need a live manager.
		/// </summary>
		private unsafe TalretecOfficeUtil.DicManager* m_Native;

		private string m_Keyword;

		/// <summary>
		/// Filled by GetDicList. It stays null until at least one non-empty path is found.
		/// </summary>
		private string[] m_DicTitles;

		/// <summary>
		/// This field and m_CheckState are only stored and returned through their Get/Set pairs;
		/// nothing in this class interprets them.
		/// </summary>
		private int m_EnableState;

		private int m_CheckState;

		/// <summary>
		/// These brushes stay null until the matching Set...Color call. With a null brush,
		/// SetRunForeground leaves a run's colour unchanged.
		/// </summary>
		private SolidColorBrush m_EntryBrush;

		private SolidColorBrush m_AccidenceBrush;

		private SolidColorBrush m_ProundBrush;

		private SolidColorBrush m_NormalBrush;

		private SolidColorBrush m_EmphasisBrush;

		private SolidColorBrush m_ExpositionBrush;

		private SolidColorBrush m_GrammarBrush;

		private SolidColorBrush m_AbbrevationBrush;

		private SolidColorBrush m_ChangeBrush;

		private SolidColorBrush m_NearlySearchStringBrush;

		/// <summary>
		/// Default 13 for ordinary runs. m_SmallFontSize (default 9) is used only for the single
		/// raised or lowered characters of styles 24 and 27.
		/// </summary>
		private double m_FontSize;

		private double m_SmallFontSize;

		private FontFamily m_DicCtrlFontFamily;

		private FontFamily m_FontFamily;

		private string[] m_WordList;

		/// <summary>
		/// Attribute codes per style, set by SetTextAttribute. SetRunTextStyleAttribute treats
		/// values 0 to 7 as combinations of italic (1), bold (2) and underline (4).
		/// </summary>
		private ushort m_EntryAttribute;

		private ushort m_PhrasalAttribute;

		private ushort m_AccidenceAttribute;

		private ushort m_ProundAttribute;

		private ushort m_NormalAttribute;

		private ushort m_EmphasisAttribute;

		private ushort m_ExpositionAttribute;

		private ushort m_GrammarAttribute;

		private ushort m_AbbrevationAttribute;

		private ushort m_ChangeAttribute;

		/// <summary>
		/// A value of -1 means no line limit. A positive value counts down in AddContentsParagraph,
		/// and reaching 0 stops the text walk.
		/// </summary>
		private int m_LineCount;

		private bool m_IsTalretecDic;

		public unsafe DicManagerProxy()
		{
			// Allocates a 648-byte native block and runs Module1.coq on it; the result becomes
			// m_Native. If the allocation returns null, m_Native stays null.
			TalretecOfficeUtil.DicManager* native = (TalretecOfficeUtil.DicManager*)Module1.@new(648u);
			bool constructed = false;
			TalretecOfficeUtil.DicManager* nativeManager;
			try
			{
				if (native != null)
				{
					nativeManager = Module1.coq(native);
					constructed = true;
				}
				else
				{
					nativeManager = null;
					constructed = true;
				}
			}
			finally
			{
				// Frees the raw block only if coq threw before constructed was set, so a failed
				// construction does not leak the allocation.
				if (!constructed)
				{
					Module1.delete((void*)native, 648u);
				}
			}
			this.m_Native = nativeManager;
			this.m_CheckState = 0;
			this.m_EnableState = 0;
			this.m_EntryBrush = null;
			this.m_AccidenceBrush = null;
			this.m_ProundBrush = null;
			this.m_NormalBrush = null;
			this.m_EmphasisBrush = null;
			this.m_ExpositionBrush = null;
			this.m_GrammarBrush = null;
			this.m_AbbrevationBrush = null;
			this.m_ChangeBrush = null;
			this.m_NearlySearchStringBrush = null;
			this.m_FontSize = 13.0;
			this.m_SmallFontSize = 9.0;
			this.m_DicCtrlFontFamily = new FontFamily();
			this.m_FontFamily = new FontFamily();
			this.m_EntryAttribute = 0;
			this.m_PhrasalAttribute = 0;
			this.m_AccidenceAttribute = 0;
			this.m_ProundAttribute = 0;
			this.m_NormalAttribute = 0;
			this.m_EmphasisAttribute = 0;
			this.m_ExpositionAttribute = 0;
			this.m_GrammarAttribute = 0;
			this.m_AbbrevationAttribute = 0;
			this.m_ChangeAttribute = 0;
			this.m_LineCount = -1;
			this.m_IsTalretecDic = false;
		}

		/// <summary>
		/// Drops the brush and font references first and then releases the native manager, so the
		/// Dispose(true) path frees the pointer as well.
		/// </summary>
		private void DisposeManaged()
		{
			if (this.m_EntryBrush != null)
			{
				this.m_EntryBrush = null;
			}
			if (this.m_AccidenceBrush != null)
			{
				this.m_AccidenceBrush = null;
			}
			if (this.m_ProundBrush != null)
			{
				this.m_ProundBrush = null;
			}
			if (this.m_NormalBrush != null)
			{
				this.m_NormalBrush = null;
			}
			if (this.m_EmphasisBrush != null)
			{
				this.m_EmphasisBrush = null;
			}
			if (this.m_ExpositionBrush != null)
			{
				this.m_ExpositionBrush = null;
			}
			if (this.m_GrammarBrush != null)
			{
				this.m_GrammarBrush = null;
			}
			if (this.m_AbbrevationBrush != null)
			{
				this.m_AbbrevationBrush = null;
			}
			if (this.m_ChangeBrush != null)
			{
				this.m_ChangeBrush = null;
			}
			if (this.m_NearlySearchStringBrush != null)
			{
				this.m_NearlySearchStringBrush = null;
			}
			if (this.m_DicCtrlFontFamily != null)
			{
				if (this.m_DicCtrlFontFamily is IDisposable disposable)
				{
					disposable.Dispose();
				}
				this.m_DicCtrlFontFamily = null;
			}
			if (this.m_FontFamily != null)
			{
				if (this.m_FontFamily is IDisposable disposable2)
				{
					disposable2.Dispose();
				}
				this.m_FontFamily = null;
			}
			this.ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			// Setting m_Native to null after the delete makes a second call do nothing, so Dispose
			// can run more than once without freeing the block twice.
			if ((TalretecOfficeUtil.DicManager*)null != this.m_Native)
			{
				TalretecOfficeUtil.DicManager* ptr = this.m_Native;
				// Module1.cop runs on the object before its block is returned with the same
				// 648-byte size the constructor allocated.
				Module1.cop(ptr);
				Module1.delete((void*)ptr, 648u);
				this.m_Native = (TalretecOfficeUtil.DicManager*)null;
			}
		}

		public unsafe string GetDicPath(int index)
		{
			// Converts the native string for the given index to a .NET string. GetDicList uses
			// indexes from 0 up to GetValidDicDataCount.
			return AlbeNia.MarshalUtil.ToNetString(Module1.com(this.m_Native, index));
		}

		public unsafe void CloseDIC()
		{
			Module1.coj(this.m_Native);
		}

		public unsafe string GetCurrentKeyword()
		{
			// The native buffer is copied into a managed string before it is deleted, so the
			// result stays valid after the buffer is freed.
			ushort* ptr = Module1.cog(this.m_Native);
			string result = AlbeNia.MarshalUtil.ToNetString(ptr);
			Module1.delete((void*)ptr, 2u);
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool GetNearlySearch()
		{
			// Any nonzero native value counts as true.
			return 0 != Module1.cof(this.m_Native);
		}

		public unsafe int GetMaxWordListCount()
		{
			return Module1.coe(this.m_Native);
		}

		public unsafe void SetNearlySearch([MarshalAs(UnmanagedType.U1)] bool isNearlySearch)
		{
			// Passes true as 1 and false as 0.
			Module1.coa(this.m_Native, isNearlySearch ? 1 : 0);
		}

		public unsafe void ClearWildCardSearchResults()
		{
			Module1.cnx(this.m_Native);
		}

		public unsafe int GetWildCardResultCount()
		{
			return Module1.cnu(this.m_Native);
		}

		public unsafe int GetValidDicDataCount()
		{
			return Module1.cnr(this.m_Native);
		}

		/// <summary>
		/// The titles (file names) of the dictionaries the manager holds; null when it holds none.
		/// </summary>
		public string[] GetDicList()
		{
			// Builds the list once by skipping null or empty paths and keeping only the file name
			// without extension, so dic\english.dat becomes "english". A null result is not
			// cached, so the next call asks the native manager again.
			if (this.m_DicTitles == null)
			{
				int count = GetValidDicDataCount();
				System.Collections.Generic.List<string> titles = new System.Collections.Generic.List<string>();
				for (int i = 0; i < count; i++)
				{
					string path = GetDicPath(i);
					if (!string.IsNullOrEmpty(path)) titles.Add(System.IO.Path.GetFileNameWithoutExtension(path));
				}
				if (titles.Count == 0) return null;
				this.m_DicTitles = titles.ToArray();
			}
			return this.m_DicTitles;
		}

		/// <summary>
		/// Depends on m_DicTitles, which GetDicList fills, so the result is 0 until it has been
		/// asked.
		/// </summary>
		public int GetDicCount()
		{
			if (this.m_DicTitles != null)
			{
				return this.m_DicTitles.Length;
			}
			return 0;
		}

		public void SetKeyword(string keyword)
		{
			this.m_Keyword = keyword;
		}

		public string GetKeyword()
		{
			// An unset keyword is returned as an empty string instead of null.
			if (this.m_Keyword == null)
			{
				return "";
			}
			return this.m_Keyword;
		}

		public void SetCheckState(int state)
		{
			this.m_CheckState = state;
		}

		public int GetCheckState()
		{
			return this.m_CheckState;
		}

		public void SetEnableState(int state)
		{
			this.m_EnableState = state;
		}

		public int GetEnableState()
		{
			return this.m_EnableState;
		}

		public void SetDicCtrlFontFamily(FontFamily fontFamily)
		{
			this.m_DicCtrlFontFamily = fontFamily;
		}

		public void SetFontFamily(FontFamily fontFamily)
		{
			this.m_FontFamily = fontFamily;
		}

		public void SetFontSize(double fontSize)
		{
			this.m_FontSize = fontSize;
		}

		public void SetEntryColor(ValueType color)
		{
			// The boxed argument is unboxed as Color, so any other value type throws
			// InvalidCastException. This method and each setter below it replace the previous
			// brush with a new one.
			this.m_EntryBrush = new SolidColorBrush((Color)color);
		}

		public void SetAccidenceColor(ValueType color)
		{
			this.m_AccidenceBrush = new SolidColorBrush((Color)color);
		}

		public void SetProundColor(ValueType color)
		{
			this.m_ProundBrush = new SolidColorBrush((Color)color);
		}

		public void SetNormalColor(ValueType color)
		{
			this.m_NormalBrush = new SolidColorBrush((Color)color);
		}

		public void SetEmphasisColor(ValueType color)
		{
			this.m_EmphasisBrush = new SolidColorBrush((Color)color);
		}

		public void SetExpositionColor(ValueType color)
		{
			this.m_ExpositionBrush = new SolidColorBrush((Color)color);
		}

		public void SetGrammarColor(ValueType color)
		{
			this.m_GrammarBrush = new SolidColorBrush((Color)color);
		}

		public void SetAbbrevationColor(ValueType color)
		{
			this.m_AbbrevationBrush = new SolidColorBrush((Color)color);
		}

		public void SetChangeColor(ValueType color)
		{
			this.m_ChangeBrush = new SolidColorBrush((Color)color);
		}

		public void SetNearlySearchStringColor(ValueType color)
		{
			this.m_NearlySearchStringBrush = new SolidColorBrush((Color)color);
		}

		/// <summary>
		/// Puts the whole string into a single run with entry style 6: the entry brush colours it,
		/// and m_EntryAttribute picks its wrapping through SetRunTextStyle. No font family is set
		/// on this run.
		/// </summary>
		public FlowDocument ToFlowDocument(string entryString)
		{
			Run run = new Run();
			StringBuilder stringBuilder = new StringBuilder(entryString);
			this.SetRunForeground(run, 6);
			run.FontSize = this.m_FontSize;
			run.Text = stringBuilder.ToString();
			Paragraph paragraph = new Paragraph();
			this.SetRunTextStyle(paragraph, run, 6);
			return new FlowDocument(paragraph);
		}

		public void SetLineCount(int lineCount)
		{
			this.m_LineCount = lineCount;
		}

		public unsafe TalretecOfficeUtil.DicManager* GetNative()
		{
			return this.m_Native;
		}

		public void SetTextAttribute(int style, int attribute)
		{
			// Uses the same style codes as SetRunTextStyle. Codes 10 and 11 share one field, so
			// the later call wins. Codes not listed are ignored, and the attribute is truncated to
			// ushort.
			switch (style)
			{
			case 0:
				this.m_NormalAttribute = (ushort)attribute;
				break;
			case 1:
				this.m_AccidenceAttribute = (ushort)attribute;
				break;
			case 2:
				this.m_PhrasalAttribute = (ushort)attribute;
				break;
			case 3:
				this.m_AbbrevationAttribute = (ushort)attribute;
				break;
			case 4:
				this.m_ProundAttribute = (ushort)attribute;
				break;
			case 5:
				this.m_ChangeAttribute = (ushort)attribute;
				break;
			case 6:
				this.m_EntryAttribute = (ushort)attribute;
				break;
			case 7:
				this.m_ExpositionAttribute = (ushort)attribute;
				break;
			case 10:
			case 11:
				this.m_GrammarAttribute = (ushort)attribute;
				break;
			case 19:
				this.m_EmphasisAttribute = (ushort)attribute;
				break;
			}
		}

		public void SetIsTalretecDic([MarshalAs(UnmanagedType.U1)] bool isTalretecDic)
		{
			this.m_IsTalretecDic = isTalretecDic;
		}

		public double GetFontSize()
		{
			return this.m_FontSize;
		}

		/// <summary>
		/// Counts the characters that follow an 8250 marker until an 8249 appears after at least
		/// one character has been counted. Marker characters are not counted, so
		/// [8250,'a','b',8249] gives 2.
		/// </summary>
		private unsafe int GetSearchTagTextLength(ushort* pSource)
		{
			int count = 0;
			ushort* tagetString = pSource;
			bool pre_search_string = false;
			while (true)
			{
				ushort ch = *tagetString;
				if (ch == 8250)
				{
					pre_search_string = true;
					tagetString++;
					continue;
				}
				if (count != 0 && ch == 8249)
				{
					break;
				}
				if (pre_search_string)
				{
					count++;
				}
				tagetString++;
			}
			return count;
		}

		private int IsStyle(ushort wch)
		{
			// A masked value of 128 means wch is in 128..159. The test then excludes 144. The same
			// test appears inline in AddContentsParagraph.
			if ((wch & 0xFFE0) == 128 && wch - 128 != 16)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Skips a header whose length depends on tagID, then walks data while GetTagID returns 0.
		/// A new run starts whenever a style marker changes the style, and each run is appended to
		/// the paragraph, which is returned.
		/// </summary>
		private unsafe Paragraph AddContentsParagraph(Paragraph paragraph, ushort tagID, ushort* data, string nearlySearchString, [MarshalAs(UnmanagedType.U1)] bool isAttributeApply)
		{
			int offset = 0;
			ushort prevStyle = 0;
			Run run = new Run();
			StringBuilder stringBuilder = new StringBuilder(nearlySearchString);
			// A search-string-only call (tag 255 with no data) produces one run in style 14, which
			// uses the nearly-search brush.
			if (tagID == 255 && data == null && nearlySearchString != null)
			{
				this.SetRunForeground(run, 14);
				run.FontSize = this.m_FontSize;
				run.FontFamily = this.m_DicCtrlFontFamily;
				run.Text = stringBuilder.ToString();
				paragraph.Inlines.Add(run);
				return paragraph;
			}
			// The header skip depends on the tag: 129 and 135 skip 5 units, 130 to 133 skip 6, and
			// 134 skips 7. Any other tag, including values below 129, skips nothing.
			switch (tagID - 129)
			{
			case 0:
				offset = 5;
				break;
			case 1:
			case 2:
			case 3:
			case 4:
				offset = 6;
				break;
			case 5:
				offset = 7;
				break;
			case 6:
				offset = 5;
				break;
			}
			data += offset;
			// Text under tag 129 starts in entry style 6; all other tags start in style 0. The
			// builder already holds nearlySearchString, and a null string leaves it empty.
			ushort style = (ushort)((tagID == 129) ? 6u : 0u);
			if (GetTagID(data) == 0)
			{
				do
				{
					ushort ch = *data;
					if ((ch & 0xFFE0) == 128 && ch - 128 != 16)
					{
						// A marker becomes the new style and is not emitted as text; for example,
						// 152 gives style 24.
						style = (ushort)((ch - 128) & 0xFF1F);
						data++;
					}
					else
					{
						switch (style)
						{
						default:
							if (style == prevStyle)
							{
								// While the style is unchanged, characters are added to the
								// current run, and a carriage return (13) becomes "\r\n".
								if (ch == 13)
								{
									stringBuilder.Append("\r\n");
								}
								else
								{
									stringBuilder.Append(new string((char)ch, 1));
								}
							}
							else
							{
								// On a style change, the pending text is flushed as a run in
								// prevStyle, and the current character starts a new run. Without
								// attributes, only style 6 is wrapped in Bold.
								run.FontSize = this.m_FontSize;
								run.FontFamily = this.m_DicCtrlFontFamily;
								run.Text = stringBuilder.ToString();
								if (isAttributeApply)
								{
									this.SetRunForeground(run, prevStyle);
									this.SetRunTextStyle(paragraph, run, prevStyle);
								}
								else if (prevStyle == 6)
								{
									Bold bold = new Bold();
									bold.Inlines.Add(run);
									paragraph.Inlines.Add(bold);
								}
								else
								{
									paragraph.Inlines.Add(run);
								}
								run = new Run();
								this.SetRunForeground(run, style);
								stringBuilder = new StringBuilder();
								ch = *data;
								if (ch == 13)
								{
									stringBuilder.Append("\r\n");
								}
								else
								{
									stringBuilder.Append(new string((char)ch, 1));
								}
							}
							break;
						// Styles 24 and 27 first flush any pending text. The current character
						// then becomes its own small-font run, aligned TextTop for 24 and
						// TextBottom for 27.
						case 24:
						case 27:
						{
							run.FontSize = this.m_FontSize;
							run.FontFamily = this.m_DicCtrlFontFamily;
							run.Text = stringBuilder.ToString();
							if (isAttributeApply)
							{
								this.SetRunTextStyle(paragraph, run, prevStyle);
							}
							else if (prevStyle == 6)
							{
								Bold bold3 = new Bold();
								bold3.Inlines.Add(run);
								paragraph.Inlines.Add(bold3);
							}
							else
							{
								paragraph.Inlines.Add(run);
							}
							run = new Run();
							// The raised or lowered character takes the colour of the style that
							// came before it.
							this.SetRunForeground(run, prevStyle);
							stringBuilder = new StringBuilder();
							ch = *data;
							if (ch == 13)
							{
								stringBuilder.Append("\r\n");
							}
							else
							{
								stringBuilder.Append(new string((char)ch, 1));
							}
							if (style != 24)
							{
								if (style == 27)
								{
									run.BaselineAlignment = BaselineAlignment.TextBottom;
								}
							}
							else
							{
								run.BaselineAlignment = BaselineAlignment.TextTop;
							}
							run.FontSize = this.m_SmallFontSize;
							run.FontFamily = this.m_DicCtrlFontFamily;
							run.Text = stringBuilder.ToString();
							if (isAttributeApply)
							{
								// For styles 24 and 27, SetRunTextStyle adds the run as it is,
								// with no wrapping.
								this.SetRunTextStyle(paragraph, run, style);
							}
							else if (prevStyle == 6)
							{
								Bold bold2 = new Bold();
								bold2.Inlines.Add(run);
								paragraph.Inlines.Add(bold2);
							}
							else
							{
								paragraph.Inlines.Add(run);
							}
							run = new Run();
							stringBuilder = new StringBuilder();
							break;
						}
						}
						prevStyle = style;
						data++;
						// A single space right after a raised or lowered character is skipped.
						if (style == 24 || style == 27)
						{
							if (*data == 32)
							{
								data++;
							}
						}
						// Each carriage return at the next position lowers a positive m_LineCount.
						// At 0 the walk stops with that return unread. For example, a count of 2
						// ends at the second line break.
						if (*data == 13)
						{
							int lineCount = m_LineCount;
							if (0 < lineCount)
							{
								m_LineCount = lineCount - 1;
							}
							if (*data == 13 && m_LineCount == 0)
							{
								break;
							}
						}
					}
				}
				while (GetTagID(data) == 0);
			}
			// Counts one more line for this paragraph, so a count of 1 drops to 0 here.
			int remainingLines = m_LineCount;
			if (0 < remainingLines)
			{
				m_LineCount = remainingLines - 1;
			}
			// If the last character was a 24 or 27 run, it has already been emitted and nothing is
			// pending, so no empty run is added.
			if (prevStyle == style && (style == 24 || style == 27))
			{
				return paragraph;
			}
			// Flushes the remaining text as a centre-aligned run in the current style.
			run.FontSize = this.m_FontSize;
			run.FontFamily = this.m_DicCtrlFontFamily;
			run.BaselineAlignment = BaselineAlignment.Center;
			run.Text = stringBuilder.ToString();
			if (isAttributeApply)
			{
				this.SetRunForeground(run, style);
				this.SetRunTextStyle(paragraph, run, style);
			}
			else if (style == 6)
			{
				Bold bold4 = new Bold();
				bold4.Inlines.Add(run);
				paragraph.Inlines.Add(bold4);
			}
			else
			{
				paragraph.Inlines.Add(run);
			}
			return paragraph;
		}

		private void SetRunForeground(Run run, ushort style)
		{
			// Styles 2 and 6 share the entry brush. Style 3 also switches to m_FontFamily, but
			// only when its brush is set. Unlisted codes and null brushes leave the run unchanged.
			switch (style)
			{
			case 0:
			{
				SolidColorBrush normalBrush = m_NormalBrush;
				if (normalBrush != null)
				{
					run.Foreground = normalBrush;
				}
				break;
			}
			case 1:
			{
				SolidColorBrush accidenceBrush = m_AccidenceBrush;
				if (accidenceBrush != null)
				{
					run.Foreground = accidenceBrush;
				}
				break;
			}
			case 2:
			case 6:
			{
				SolidColorBrush entryBrush = m_EntryBrush;
				if (entryBrush != null)
				{
					run.Foreground = entryBrush;
				}
				break;
			}
			case 3:
			{
				SolidColorBrush abbrevationBrush = m_AbbrevationBrush;
				if (abbrevationBrush != null)
				{
					run.Foreground = abbrevationBrush;
					run.FontFamily = m_FontFamily;
				}
				break;
			}
			case 4:
			{
				SolidColorBrush proundBrush = m_ProundBrush;
				if (proundBrush != null)
				{
					run.Foreground = proundBrush;
				}
				break;
			}
			case 5:
			{
				SolidColorBrush changeBrush = m_ChangeBrush;
				if (changeBrush != null)
				{
					run.Foreground = changeBrush;
				}
				break;
			}
			case 7:
			{
				SolidColorBrush expositionBrush = m_ExpositionBrush;
				if (expositionBrush != null)
				{
					run.Foreground = expositionBrush;
				}
				break;
			}
			case 10:
			case 11:
			{
				SolidColorBrush grammarBrush = m_GrammarBrush;
				if (grammarBrush != null)
				{
					run.Foreground = grammarBrush;
				}
				break;
			}
			case 14:
			{
				SolidColorBrush nearlySearchStringBrush = m_NearlySearchStringBrush;
				if (nearlySearchStringBrush != null)
				{
					run.Foreground = nearlySearchStringBrush;
				}
				break;
			}
			case 19:
			{
				SolidColorBrush emphasisBrush = m_EmphasisBrush;
				if (emphasisBrush != null)
				{
					run.Foreground = emphasisBrush;
				}
				break;
			}
			case 8:
			case 9:
			case 12:
			case 13:
			case 15:
			case 16:
			case 17:
			case 18:
				break;
			}
		}

		private void SetRunTextStyle(Paragraph paragraph, Run run, ushort style)
		{
			// Picks each style's attribute field and passes it on. A style with no field here,
			// such as 14, adds nothing, and its run is left out of the paragraph.
			switch (style)
			{
			case 0:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_NormalAttribute);
				break;
			case 1:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_AccidenceAttribute);
				break;
			case 2:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_PhrasalAttribute);
				break;
			case 3:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_AbbrevationAttribute);
				break;
			case 4:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_ProundAttribute);
				break;
			case 5:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_ChangeAttribute);
				break;
			case 6:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_EntryAttribute);
				break;
			case 7:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_ExpositionAttribute);
				break;
			case 10:
			case 11:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_GrammarAttribute);
				break;
			case 19:
				this.SetRunTextStyleAttribute(paragraph, run, style, this.m_EmphasisAttribute);
				break;
			case 24:
			case 27:
				this.SetRunTextStyleAttribute(paragraph, run, 6, 0);
				break;
			case 8:
			case 9:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 20:
			case 21:
			case 22:
			case 23:
			case 25:
			case 26:
				break;
			}
		}

		private void SetRunTextStyleAttribute(Paragraph paragraph, Run run, ushort style, ushort attribute)
		{
			Underline underline = null;
			// Attributes of 4 and above wrap the run in an Underline coloured with the style's
			// brush. If that brush is null, the method returns and the run is not added at all.
			// Styles not listed get an underline with no colour set.
			if (attribute >= 4)
			{
				underline = new Underline();
				underline.Inlines.Add(run);
				switch (style)
				{
				case 0:
				{
					SolidColorBrush normalBrush = m_NormalBrush;
					if (normalBrush == null)
					{
						return;
					}
					underline.Foreground = normalBrush;
					break;
				}
				case 1:
				{
					SolidColorBrush accidenceBrush = m_AccidenceBrush;
					if (accidenceBrush == null)
					{
						return;
					}
					underline.Foreground = accidenceBrush;
					break;
				}
				case 2:
				case 6:
				{
					SolidColorBrush entryBrush = m_EntryBrush;
					if (entryBrush == null)
					{
						return;
					}
					underline.Foreground = entryBrush;
					break;
				}
				case 3:
				{
					SolidColorBrush abbrevationBrush = m_AbbrevationBrush;
					if (abbrevationBrush == null)
					{
						return;
					}
					underline.Foreground = abbrevationBrush;
					break;
				}
				case 4:
				{
					SolidColorBrush proundBrush = m_ProundBrush;
					if (proundBrush == null)
					{
						return;
					}
					underline.Foreground = proundBrush;
					break;
				}
				case 5:
				{
					SolidColorBrush changeBrush = m_ChangeBrush;
					if (changeBrush == null)
					{
						return;
					}
					underline.Foreground = changeBrush;
					break;
				}
				case 7:
				{
					SolidColorBrush expositionBrush = m_ExpositionBrush;
					if (expositionBrush == null)
					{
						return;
					}
					underline.Foreground = expositionBrush;
					break;
				}
				case 10:
				case 11:
				{
					SolidColorBrush grammarBrush = m_GrammarBrush;
					if (grammarBrush == null)
					{
						return;
					}
					underline.Foreground = grammarBrush;
					break;
				}
				case 14:
				{
					SolidColorBrush nearlySearchStringBrush = m_NearlySearchStringBrush;
					if (nearlySearchStringBrush == null)
					{
						return;
					}
					underline.Foreground = nearlySearchStringBrush;
					break;
				}
				case 19:
				{
					SolidColorBrush emphasisBrush = m_EmphasisBrush;
					if (emphasisBrush == null)
					{
						return;
					}
					underline.Foreground = emphasisBrush;
					break;
				}
				}
			}
			// Wrappers nest from outside in as Bold, then Italic, then Underline; for example, 7
			// gives Bold(Italic(Underline(run))). Values above 7 add nothing.
			switch (attribute)
			{
			case 0:
				paragraph.Inlines.Add(run);
				break;
			case 1:
			{
				Italic italic3 = new Italic();
				italic3.Inlines.Add(run);
				paragraph.Inlines.Add(italic3);
				break;
			}
			case 2:
			{
				Bold bold3 = new Bold();
				bold3.Inlines.Add(run);
				paragraph.Inlines.Add(bold3);
				break;
			}
			case 3:
			{
				Italic italic2 = new Italic();
				italic2.Inlines.Add(run);
				Bold bold2 = new Bold();
				bold2.Inlines.Add(italic2);
				paragraph.Inlines.Add(bold2);
				break;
			}
			case 4:
				paragraph.Inlines.Add(underline);
				break;
			case 5:
			{
				Italic italic4 = new Italic();
				italic4.Inlines.Add(underline);
				paragraph.Inlines.Add(italic4);
				break;
			}
			case 6:
			{
				Bold bold4 = new Bold();
				bold4.Inlines.Add(underline);
				paragraph.Inlines.Add(bold4);
				break;
			}
			case 7:
			{
				Italic italic = new Italic();
				italic.Inlines.Add(underline);
				Bold bold = new Bold();
				bold.Inlines.Add(italic);
				paragraph.Inlines.Add(bold);
				break;
			}
			}
		}

		public static DicManagerProxy GetInstance()
		{
			// The first call constructs the instance, and every later call returns that same
			// object.
			if (s_Instance == null)
			{
				s_Instance = new DicManagerProxy();
			}
			return s_Instance;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The true path drops managed references and then releases the native manager. The
			// false path releases only the native manager.
			if (disposing)
			{
				DisposeManaged();
				return;
			}
			ReleaseNative();
		}

		public void Dispose()
		{
			Dispose(true);
			// Dispose(true) has already released everything, so finalization is suppressed.
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// Owns a native manager that is created in the constructor and freed by ReleaseNative. Its
	/// public methods forward the pointer to Module1.
	/// </summary>
	public class EtcHanjaManagerProxy : IDisposable
	{
		private unsafe TalretecOfficeUtil.EtcHanjaManager* m_Native;

		public unsafe EtcHanjaManagerProxy()
		{
			// Takes the pointer returned by Module1.cpa. ReleaseNative later runs coz on it and
			// frees it as a 20-byte block.
			m_Native = Module1.cpa();
		}

		private unsafe void ReleaseNative()
		{
			// Clearing the pointer after the delete makes repeated release calls do nothing.
			if ((TalretecOfficeUtil.EtcHanjaManager*)null != m_Native)
			{
				TalretecOfficeUtil.EtcHanjaManager* ptr = m_Native;
				Module1.coz(ptr);
				Module1.delete((void*)ptr, 20u);
				m_Native = (TalretecOfficeUtil.EtcHanjaManager*)null;
			}
		}

		public unsafe int GetEtcDicCount()
		{
			// The native count is cast to int.
			return (int)Module1.coy(m_Native);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Open(int index, [MarshalAs(UnmanagedType.U1)] bool useExt32)
		{
			// The index is cast to uint, so -1 reaches the native side as 4294967295.
			return Module1.cow(m_Native, (uint)index, useExt32);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Open(int index)
		{
			// Same as the two-argument overload with useExt32 set to true.
			return Module1.cow(m_Native, (uint)index, true);
		}

		public unsafe void Close()
		{
			Module1.cov(m_Native);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool IsOpened(int index)
		{
			return Module1.cou(m_Native, (uint)index);
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Both branches only release the native manager, because this class holds no managed
			// resources.
			if (disposing)
			{
				ReleaseNative();
				return;
			}
			ReleaseNative();
		}

		public void Dispose()
		{
			// Releases the native manager, then suppresses finalization.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
