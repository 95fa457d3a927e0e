/*
 * Builds the title-bar caption and the application window title for a frame from its active
 * document. Update reacts only to the document, state or digital-signature update flags. It first
 * copies the active document's path, title, schema name and attribute bits into fields through
 * SetDocument and the PrepareCap methods; MakeCaption then assembles the text from those fields.
 * captionFlags is a bit set kept between updates: each Prepare step clears its own group of bits
 * through ModifyFlag and sets at most one bit in that group. GetCaptionTextAttribute turns the set
 * bits into localized labels, in the order of captionFlagItems.
 */
using System;
using System.Text;
using System.IO;

using HwpAppModule;
using HwpEngineWrapper;


namespace Hwp
{
	using Hwp.Updater;

	public class HwpCaptionManager : IDisposable
	{
		/// <summary>
		/// Pairs one caption bit with the string resource key whose text is shown when that bit is
		/// set.
		/// </summary>
		private struct CaptionFlagItem
		{
			public uint flag;
			public string resource;

			public CaptionFlagItem(uint flag, string resource)
			{
				this.flag = flag;
				this.resource = resource;
			}
		}

		#region 멤버 변수
		// frame에 대한 연결
		private HwpFrame frame;

		// 타이틀 바에 표시 될 문서에 대한 정보
		private string filePath;
		/// <summary>
		/// These fields keep the values from the last document passed to SetDocument. When there is
		/// no active document, SetDocument returns early and the previous values stay.
		/// </summary>
		private string fileName;
		private string schemaName;

		// 캡션 재료
		private StringBuilder captionText;
		/// <summary>
		/// Caption bit set built from the CAPTION_ATTRI_FLAG_* values. Attribute bits and
		/// compatibility bits are set by separate Prepare steps.
		/// </summary>
		private uint captionFlags;

		// 캡션 플래그
		private CaptionFlagItem[] captionFlagItems = new CaptionFlagItem[] {
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_SAFEMODE, "IDS_CaptionAttrSafeMode"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_READONLY, "IDS_CaptionAttrReadOnly"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_PROTECTED, "IDS_CaptionAttrProtected"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_DISTRIBUTE, "IDS_CaptionAttrDistribute"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_DRM, "IDS_CaptionAttrDrm"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_DIGITALSIGNATURE, "IDS_CaptionAttrDigitalSignature"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_CERT_DRM, "IDS_CaptionAttrCertDrm"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_VERSIONINFO, "IDS_CaptionAttrVersionInfo"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_COMPAT_DOC_HWP70, "IDS_CaptionAttrCompatDocHwp70"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_COMPAT_DOC_WORD, "IDS_CaptionAttrCompatDocWord"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_COMPAT_DOC_HUNMIN, "IDS_CaptionAttrCompatDocHunmin"),
			new CaptionFlagItem(CAPTION_ATTRI_FLAG_COMMUNICATOR, "IDS_CaptionAttrCommunicator"),
		};

		private bool disposed;
		#endregion

		/// <summary>
		/// A value of zero: as a remove mask it clears nothing, and as an add mask it sets nothing.
		/// </summary>
		private const uint CAPTION_ATTRI_FLAG_NORMAL = 0;
		private const uint CAPTION_ATTRI_FLAG_READONLY = 1;
		private const uint CAPTION_ATTRI_FLAG_PROTECTED = 2;
		private const uint CAPTION_ATTRI_FLAG_DISTRIBUTE = 4;
		private const uint CAPTION_ATTRI_FLAG_DRM = 8;
		private const uint CAPTION_ATTRI_FLAG_DIGITALSIGNATURE = 64;
		private const uint CAPTION_ATTRI_FLAG_CERT_DRM = 128;
		private const uint CAPTION_ATTRI_FLAG_VERSIONINFO = 1024;
		private const uint CAPTION_ATTRI_FLAG_COMPAT_DOC_HWP70 = 4096;
		private const uint CAPTION_ATTRI_FLAG_COMPAT_DOC_WORD = 8192;
		private const uint CAPTION_ATTRI_FLAG_COMPAT_DOC_HUNMIN = 16384;
		private const uint CAPTION_ATTRI_FLAG_SAFEMODE = 65536;
		private const uint CAPTION_ATTRI_FLAG_COMMUNICATOR = 131072;

		// 문서 속성 플래그
		private const uint DOCUMENT_ATTRI_FLAG_READONLY = 2;
		/// <summary>
		/// Document flags from GetDocFlags use different bit values from the caption bits. For
		/// example, read-only is 2 here, while 2 is the protected bit in the caption set, so
		/// document bits must be mapped, not copied.
		/// </summary>
		private const uint DOCUMENT_ATTRI_FLAG_PROTECTED = 4;
		private const uint DOCUMENT_ATTRI_FLAG_DISTRIBUTE = 8;
		private const uint DOCUMENT_ATTRI_FLAG_DRM = 16;

		public HwpCaptionManager(HwpFrame frame)
		{
			this.frame = frame;

			// One builder is reused by every MakeCaption call and cleared at the start of each.
			captionText = new StringBuilder(256);
		}


		#region IDisposable Member
		public void Dispose()
		{
			Dispose(true);
		}
		#endregion

		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				frame = null;
			}

			disposed = true;
		}


		public void Update(int flag)
		{
			// Any other update flag leaves the caption and the app title unchanged.
			if ((UpdateFlag.IsContain(flag, UpdateFlag.Document) == false) &&
			    (UpdateFlag.IsContain(flag, UpdateFlag.State) == false) &&
			    (UpdateFlag.IsContain(flag, UpdateFlag.Digital_Signature_Add_CaptionText) == false))
				return;

			// The fields must be refreshed first, because MakeCaption reads them and not the
			// document directly.
			SetDocument(frame.GetActiveDocument());

			var launcher = frame.FrameWindow.Launcher;
			// A missing launcher counts as hidden.
			bool showLauncher = launcher == null ? false : launcher.IsShow() == true;

			// While the launcher is shown, the title-bar caption is rebuilt only for a
			// digital-signature update; otherwise it keeps its previous text.
			if ((UpdateFlag.IsContain(flag, UpdateFlag.Digital_Signature_Add_CaptionText) == true) || (showLauncher == false))
			{
				// 타이틀 바의 캡션 텍스트에 대한 업데이트
				string captionText = MakeCaption(frame.GetActiveDocument());
				if (frame.FrameWindow.TitleBar != null)
					frame.FrameWindow.TitleBar.Caption = captionText;
			}

			// 런처를 나타낼 때는 프로그램 이름을 표시하고 런쳐가 아닌 경우는 타이틀을 표시한다
			frame.FrameWindow.AppTitle = showLauncher == true ?
										 CaptionNameToTitleName(GetCaptionAppName()) :
										 CaptionNameToTitleName(MakeCaption(frame.GetActiveDocument()));

		}


		#region 문서에 문서에 대한 속성 셋팅
		private void SetFilePath(string filePath, bool update)
		{
			// 문서 열기 암호가 걸려있는 경우에는 경로를 표시하지 않는다.
			bool dumpConfig = true;
			// dumpConfig starts as true, and the engine's varDumpConfig property read into it
			// decides whether the path is kept or blanked.
			HwpEngineSiteCli.GetInstance().GetProperty(HwpEngineWrapper._VARIANTPROPID.varDumpConfig, ref dumpConfig);
			if (dumpConfig == true)
				this.filePath = filePath;
			else
				this.filePath = "";
		}

		private void SetFileName(string fileName, bool update)
		{
			this.fileName = fileName;
		}

		/// <summary>
		/// Clears first and sets second, so a bit that is in both masks ends up set. Example: flags
		/// 10 with remove 2 and add 1 gives 8 | 1 = 9.
		/// </summary>
		private uint ModifyFlag(uint remove, uint add, bool update)
		{
			captionFlags = captionFlags & ~remove;
			captionFlags = captionFlags | add;

			return captionFlags;
		}

		private void SetDocument(HwpAppDocProxy doc)
		{
			if (doc == null)
				return;

			// Each Prepare step owns separate fields or bit groups, so their order does not change
			// the result.
			PrepareCapFile(doc);
			PrepareCapSchema(doc);
			PrepareCapAttrFlag(doc);
			PrepareCapCompatibleDoc(doc);
		}


		private void PrepareCapFile(HwpAppDocProxy doc)
		{
			if (doc == null)
				return;

			string filepath = doc.GetPathName();

			// 파일 경로를 만든다.
			if (filepath.Length != 0)
			{
				string rootPath = String.Empty;
				// The folder part is made by removing the file name from the full path, so
				// "C:\d\a.x" becomes "C:\d\" with its trailing separator.
				string exeName = Path.GetFileName(filepath);

				rootPath = filepath.Replace(exeName, "");

				SetFilePath(rootPath, false);
			}
			else
			{
				SetFilePath("", false);
			}

			SetFileName(doc.GetTitle(), false);
		}

		private void PrepareCapSchema(HwpAppDocProxy doc)
		{
			if (doc == null)
				return;

			schemaName = doc.GetSchemaName();
		}

		private void PrepareCapAttrFlag(HwpAppDocProxy doc)
		{
			if (doc == null)
				return;

			uint flags = doc.GetDocFlags();
			// Clears every attribute bit except the three compatibility bits, which
			// PrepareCapCompatibleDoc owns. The safe-mode bit is cleared here and never set.
			uint removeFlags = CAPTION_ATTRI_FLAG_SAFEMODE | CAPTION_ATTRI_FLAG_READONLY |
									CAPTION_ATTRI_FLAG_PROTECTED | CAPTION_ATTRI_FLAG_DISTRIBUTE |
									CAPTION_ATTRI_FLAG_DRM | CAPTION_ATTRI_FLAG_VERSIONINFO |
									CAPTION_ATTRI_FLAG_DIGITALSIGNATURE | CAPTION_ATTRI_FLAG_CERT_DRM |
									CAPTION_ATTRI_FLAG_COMMUNICATOR;
			ModifyFlag(removeFlags, CAPTION_ATTRI_FLAG_NORMAL, false);


			// The first matching test wins, so at most one attribute is shown. A document with
			// both the DRM bit (16) and the read-only bit (2) shows only the DRM label.
			uint addFlags = 0;
			if ((flags & DOCUMENT_ATTRI_FLAG_DRM) != 0)
				addFlags = CAPTION_ATTRI_FLAG_DRM;
			else if ((flags & CAPTION_ATTRI_FLAG_COMPAT_DOC_WORD) != 0)
				addFlags = CAPTION_ATTRI_FLAG_CERT_DRM;

			else if ((flags & DOCUMENT_ATTRI_FLAG_DISTRIBUTE) != 0)
				addFlags = CAPTION_ATTRI_FLAG_DISTRIBUTE;
			else if ((flags & CAPTION_ATTRI_FLAG_CERT_DRM) != 0)
				addFlags = CAPTION_ATTRI_FLAG_DIGITALSIGNATURE;
			else if (doc.IsCommunicating() == true)
				addFlags = CAPTION_ATTRI_FLAG_COMMUNICATOR;
			else if ((flags & DOCUMENT_ATTRI_FLAG_READONLY) != 0)
				addFlags = CAPTION_ATTRI_FLAG_READONLY;
			else if ((flags & DOCUMENT_ATTRI_FLAG_PROTECTED) != 0)
				addFlags = CAPTION_ATTRI_FLAG_PROTECTED;
			else if (doc.GetXMLHistoryItemCount() > 0)
				addFlags = CAPTION_ATTRI_FLAG_VERSIONINFO;
			
			// Removes nothing and adds the one chosen bit, or none when addFlags stayed 0.
			ModifyFlag(CAPTION_ATTRI_FLAG_NORMAL, addFlags, false);
		}

		private void PrepareCapCompatibleDoc(HwpAppDocProxy doc)
		{
			uint removeFlags = CAPTION_ATTRI_FLAG_COMPAT_DOC_HWP70 |
				CAPTION_ATTRI_FLAG_COMPAT_DOC_WORD |
				CAPTION_ATTRI_FLAG_COMPAT_DOC_HUNMIN;
			uint addFlags = CAPTION_ATTRI_FLAG_NORMAL;

			// The target program code is compared with CompatibleDocTarget values to choose one
			// compatibility bit.
			uint varTarget = doc.GetCompatibleDocTargetProgram();
			if (varTarget == (uint)CompatibleDocTarget.TALRETEC)	//kCompatibleDocTargetHcell, kCompatibleDocTargetHishow
				addFlags = CAPTION_ATTRI_FLAG_COMPAT_DOC_HWP70;
			else if (varTarget == (uint)CompatibleDocTarget.MS)	//kCompatibleDocTargetWord, kCompatibleDocTargetExcel, kCompatibleDocTargetPowerPoint
			{
				// A file whose extension is ".pdf", in any letter case, keeps addFlags at zero and
				// gets no compatibility label.
				if(0 != string.Compare(System.IO.Path.GetExtension(doc.GetPathName()), ".pdf", StringComparison.OrdinalIgnoreCase))
					addFlags = CAPTION_ATTRI_FLAG_COMPAT_DOC_WORD;
			}
			else if (varTarget == (uint)CompatibleDocTarget.ETC)	//kCompatibleDocTargetHanmin
				addFlags = CAPTION_ATTRI_FLAG_COMPAT_DOC_HUNMIN;
			else
				addFlags = CAPTION_ATTRI_FLAG_NORMAL;

			// Clears all three compatibility bits and sets at most one of them.
			ModifyFlag(removeFlags, addFlags, false);
		}

		#endregion 문서에 문서에 대한 속성 셋팅


		#region 캡션 텍스트 만들기
		/// <summary>
		/// Four shapes, all ending in the app name. Name a, path p and attributes x give "a [p] [x]
		/// - App"; with only the path, "a [p] - App"; with only attributes, "a [x] - App"; with
		/// neither, "a - App".
		/// </summary>
		private string MakeCaption(HwpAppDocProxy doc)
		{
			string capFilePath = GetCaptionTextFilePath(doc);
			string capFileName = GetCaptionTextFileName(doc);
			string capFlagText = GetCaptionTextAttribute();

			captionText.Clear();

			// 파일 경로가 있을 때
			if (capFilePath.Length != 0)
			{
				// 속성이 있을 때
				if (capFlagText.Length != 0)
				{
					captionText.Append(capFileName);
					captionText.Append(" [");
					captionText.Append(capFilePath);
					captionText.Append("] ");
					captionText.Append("[");
					captionText.Append(capFlagText);
					captionText.Append("] - ");
				}
				else
				{
					captionText.Append(capFileName);
					captionText.Append(" [");
					captionText.Append(capFilePath);
					captionText.Append("] - ");
				}
			}
			// 파일경로가 없을 때
			else
			{
				// 속성이 있을 때
				if (capFlagText.Length != 0)
				{
					captionText.Append(capFileName);
					captionText.Append(" [");
					captionText.Append(capFlagText);
					captionText.Append("] - ");
				}
				else
				{
					captionText.Append(capFileName);
					captionText.Append(" - ");
				}
			}

			captionText.Append(GetCaptionAppName());

			return captionText.ToString();
		}

		/// <summary>
		/// The folder is omitted when there is no document, while it is communicating, for a
		/// recovery document, or when a user title is set.
		/// </summary>
		private string GetCaptionTextFilePath(HwpAppDocProxy doc)
		{
			// 사용자 제목이 있는 경우 경로를 무시한다. 단, 문서교감 중일 때는 무시한다.
			if (doc == null || doc.IsCommunicating() == true || doc.IsRecoveryDocument() == true)
				return "";

			if (doc.GetUserTitle().Length == 0)
				return this.filePath;

			return "";
		}

		/// <summary>
		/// A non-empty user title replaces the stored file name.
		/// </summary>
		private string GetCaptionTextFileName(HwpAppDocProxy doc)
		{
			if (doc == null)
				return "";

			string userTitle = doc.GetUserTitle();

			if (userTitle.Length == 0)
				return fileName;

			return userTitle;
		}

		private string GetCaptionTextAttribute()
		{
			string value = "";

			// 문서의 속성(문서 안전열기, XML 포함, 쓰기 금지, 금지된 사용자 암호, 배포, DRM, 버전기록, 호환문서[HWP][WORD][한민]
			foreach (CaptionFlagItem item in captionFlagItems)
			{
				if ((captionFlags & item.flag) != 0)
				{
					string resource = HwpApp.StringManager.GetString(item.resource, false);

					if (value.Length != 0)
						value += ", ";
					value += resource;
				}
			}

			// XML 문서 스키마 이름
			if (string.IsNullOrEmpty(value) == false)
			{
				// 주의! 그 어떠한 경우도 Document.isActive 를 사용하지 말 것
				// 캡션 텍스트가 갱신되지 않는다.
				if (string.IsNullOrEmpty(schemaName) == false)
					value += string.Format(" [XML - {0}]", schemaName);
			}
			else
			{
				if (string.IsNullOrEmpty(schemaName) == false)
					value = string.Format("[XML - {0}]", schemaName);
			}

			return value;
		}

		private string GetCaptionAppName()
		{
			// Loaded on the first use and shared by all instances through the static field.
			if (captionAppName == null)
				captionAppName = HwpApp.StringManager.GetString("IDS_Hwp", false);
			return captionAppName;
		}

        	/// <summary>
        	/// Replaces every occurrence of one fixed code point with another. Update applies this
        	/// only to AppTitle, so the title-bar caption keeps the original character.
        	/// </summary>
        	private string CaptionNameToTitleName(string caption)
		{
			string FROM = char.ConvertFromUtf32(0xF53A);
			string TO = char.ConvertFromUtf32(0xD55C);

			return caption.Replace(FROM,TO);
		}

		#endregion 캡션 텍스트 만들기

		#region 멤버변수

		private static string captionAppName = null;

		#endregion 멤버변수
	}

}
