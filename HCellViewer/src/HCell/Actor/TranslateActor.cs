/*
 * Implements the command actors for the image-text translation pane. They handle choosing
 * languages, starting, stopping and resetting a translation, applying results to the sheet,
 * copying a result, stepping back through history, and the translator account session. Most actors
 * first resolve the current frame and, usually, its TranslateManager, and return false when one is
 * missing. The manager holds the languages, results and payment state that the actors read and
 * change. The language actors share two static combo references filled by
 * TranslateLanguageBaseActor.OnInit. The apply actors pack TranslateData items into a parameter
 * set with one sub-set per item and remove the packed items from the manager.
 */
namespace HCell.Actor
{
    /// <summary>
    /// Static helpers the actors share for reading manager state, finding pane controls, opening
    /// pages and switching the translator session on or off.
    /// </summary>
    internal class TranslateUtil
    {
        public static bool IsPayment()
        {
            // Returns false instead of throwing when there is no current frame or no translate
            // manager; otherwise the manager's answer for flag 2 is passed through unchanged.
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }
            HclAppModule.TranslateManager translate = frame.FrameProxy.GetTranslateManager();
            if (translate == null)
            {
                return false;
            }
            return translate.GetIsPaymentFlag(2);
        }

        static public Talretec.Controls.Views.View FindControl(string id, bool descendant)
        {
            // Goes through FrameManager.CurrentFrame rather than HclApp.Instance.Current and has
            // no null guard, so callers need a current frame with a workspace manager; descendant
            // is passed straight to the search.
            return Hcl.HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find(id, descendant);
        }

        static public void ShellExecute(string url)
        {
            try
            {
                // The string goes to the shell, so a web address opens in its default handler; any
                // exception from the start, including one for a null or unlaunchable target, is
                // caught and the caller gets no signal.
                System.Diagnostics.Process.Start(url);
            }
            catch (System.Exception)
            {
                return;
            }
        }

        static public void LoginTranslatorSession()
        {
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.TranslateManager tM = frame.FrameProxy.GetTranslateManager();
            if (tM == null)
                return;

            BrineVo.TalretecTranslatorSessionUIProxy tSUIP = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (tSUIP == null)
                return;

            // Logs in through a new session proxy, then clears the manager's cancel-session-check
            // flag, and only then has the frame re-check the session, so the check runs after the
            // login has been made.
            tSUIP.Login();
            tM.SetCancelSessionCheck(false);
            frame.CheckTranslatorValidSession();
        }

		static public void LogoutTranslatorSession()
		{
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return;

            HclAppModule.TranslateManager tM = frame.FrameProxy.GetTranslateManager();
            if (tM == null)
                return;

            BrineVo.TalretecTranslatorSessionUIProxy tSUIP = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (tSUIP == null)
                return;

            // The control engine's space config is logged out before the proxy session; after that
            // the flag reset and session re-check follow the same order as the login path.
            Talretec.Office.Util.TalretecSpaceConfigUtil.Logout(Hcl.HclApp.ControlEngine);
            tSUIP.Logout();
            tM.SetCancelSessionCheck(false);
            frame.CheckTranslatorValidSession();
        }
    }

    // 이미지 Right Click 언어 선택 actor base
    internal class TranslateLanguageBaseActor : Hcl.Actor.HclFrameActor
    {
        /// <summary>
        /// Static fields, so every language actor shares the combos found by the most recent
        /// OnInit; the subclasses' OnRun methods use them without a null check and rely on that
        /// init having succeeded.
        /// </summary>
        protected static Talretec.Controls.Widgets.Combo documentLangCombo = null;
        protected static Talretec.Controls.Widgets.Combo translateLangCombo = null;
        override protected bool OnInit(Hcl.HclCommand command)
        {
            if (base.OnInit(command) == false)
                return false;

            // The source combo is stored before the target lookup, so if the target combo is
            // missing, init returns false with the source set and the target left null.
            documentLangCombo = TranslateUtil.FindControl("IDC_COMBO_SRCLANG", true) as Talretec.Controls.Widgets.Combo;
            if (documentLangCombo == null)
                return false;

            translateLangCombo = TranslateUtil.FindControl("IDC_COMBO_TGTLANG", true) as Talretec.Controls.Widgets.Combo;
            if (translateLangCombo == null)
                return false;

            return true;
        }
    }

    // 이미지 문서 언어 변경.
    internal class TranslateWSDocumentLangChangeActor : TranslateLanguageBaseActor
    {
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            if (frame.FrameProxy.GetTranslateManager() == null)
                return false;

            // Only the combo position is passed to the manager; no text or code is read from the
            // combo here.
            frame.FrameProxy.GetTranslateManager().SetDocumentLanguageCode(documentLangCombo.SelectedIndex); // 문서 Index
            return true;
        }
	}

	// 이미지 번역 언어 변경
	internal class TranslateWSTranslateLangChangeActor : TranslateLanguageBaseActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return false;

			if (frame.FrameProxy.GetTranslateManager() == null)
				return false;

            // Current results are reset before the new target index is set; the document-language
            // actor above changes its index without a reset.
            frame.FrameProxy.GetTranslateManager().OnTranslateReset();
            frame.FrameProxy.GetTranslateManager().SetTranslateLanguageCode(translateLangCombo.SelectedIndex); // 번역 Index
            return true;
		}
	}

	// 초기화
	internal class TranslateWSResetActor : Hcl.Actor.HclActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            HclAppModule.TranslateManager tm = frame.FrameProxy.GetTranslateManager();
            if (tm == null)
                return false;

            tm.OnTranslateReset();
            // Redraws the whole frame window so the reset state shows at once.
            frame.FrameWindow.Update(Hcl.HclUpdateFlag.AllUpdate);
            return true;
		}
	}

	// 도움말
	internal class TranslateWSHelpActor : Hcl.Actor.HclActor
	{
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            HclAppModule.TranslateManager tm = frame.FrameProxy.GetTranslateManager();
            if (tm == null)
                return false;

            // Help is handled entirely by the manager; this actor only checks that a frame and
            // manager exist.
            tm.OnTranslateHelp();
            return true;
        }
	}

	// 이미지 텍스트 번역
	internal class TranslateWSStartActor : Hcl.Actor.HclParamActor
	{
		/// <summary>
		/// Runs a chain of checks before translating: product certification, the daily remaining
		/// amount under one framework option, a running worker, the team session token, and the
		/// selected language pair. It then starts the frame's background worker, whose handlers
		/// below do the work and report the result.
		/// </summary>
		override protected bool OnExecute(BriraTor.TalretecParameterSet set)
		{
			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return false;

			HclAppModule.TranslateManager manager = frame.FrameProxy.GetTranslateManager();
			if (manager == null)
				return false;

			// 제품 인증 상태 확인
			if (!manager.CheckProductCertification())
				return false;

			// The remaining amount is checked only when this option is set; exactly 0 blocks the
			// start with a warning, and any other value lets it continue.
			if (Hcl.HclApp.ControlEngine.Framework.IsOption("TFOffice"))
			{
				int remainAmount = manager.GetTranslateRemainAmount();
				if (remainAmount == 0)
				{
					string message = Hcl.HclApp.StringManager.GetString("IDS_TRANS_STATUS_EXCEED_DAILY_LIMIT_AMOUNT", false);
					Hcl.HclApp.Framework.WarningMessage(message);
					return false;
				}
			}

			Hcl.HclTranslateWorker worker = frame.TranslateWorker;
			if (worker == null)
				return false;

			// 번역 중일때.
			if (worker.IsBusy)
			{
				// Running the command while a translation is in progress acts as a stop:
				// cancellation is enabled, the worker is told to stop, and false is returned
				// without starting a new run.
				worker.WorkerSupportsCancellation = true;
				worker.StopWorker();
				return false;
			}

			// OnTranslateReady runs before the session and language-pair checks, so it has already
			// happened when one of those checks ends the command.
			manager.OnTranslateReady();
			BrineVo.TalretecTranslatorSessionUIProxy translatorSessionUIProxy = new BrineVo.TalretecTranslatorSessionUIProxy();
			if (translatorSessionUIProxy == null)
				return false;

			// The token is checked only for the Combo_Team payment flag with a logged-in session.
			// A valid token goes on to the language-pair check. An invalid one warns, logs out,
			// redraws and returns true without translating. Every other case goes straight to the
			// language-pair check.
			if (manager.GetIsPaymentFlag((int)HclAppModule.PaymentFlag.Combo_Team) && translatorSessionUIProxy.IsLogined())
			{
				if (translatorSessionUIProxy.CheckValidSession())
				{
					if (!manager.CheckSelectedLanguagePair())
						return false;
				}
				else
				{
					string message = Hcl.HclApp.StringManager.GetString("IDS_TRANS_STATUS_INVALID_USER_TOKEN", false);
					Hcl.HclApp.Framework.WarningMessage(message);
					Hcl.Actor.Tool.NetfficeUtil.LogoutNetffice();
					frame.FrameWindow.Update(Hcl.HclUpdateFlag.AllUpdate);
					return true;
				}
			}
			else
			{
				if (!manager.CheckSelectedLanguagePair())
					return false;
			}

			if (!worker.IsBusy)
			{
				// Handlers are attached for each run and detached in the completed handler, so a
				// shared worker does not gather duplicate handlers; they are hooked before
				// RunWorkerAsync so DoWork is in place when the work starts.
				worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.translateWorker_DoWork);
				worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.translateWorker_RunWorkerCompleted);
				worker.RunWorkerAsync();
			}

			return true;
		}

		// 번역 완료 작업
		private void translateWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// Both handlers are detached first through the sender; removing with a new delegate
			// works because delegates for the same method and target compare equal.
			Hcl.HclTranslateWorker tworker = sender as Hcl.HclTranslateWorker;
			if (tworker != null)
			{
				tworker.DoWork -= new System.ComponentModel.DoWorkEventHandler(this.translateWorker_DoWork);
				tworker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(this.translateWorker_RunWorkerCompleted);
			}

			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return;

			HclAppModule.TranslateManager manager = frame.FrameProxy.GetTranslateManager();
			if (manager == null)
				return;

			// 번역 길이가 글자 수 제한 넘겼을때 메시지
			if (manager.GetTranslatedLength() > manager.GetTranslatedLengthLimit())
			{
				string message = Hcl.HclApp.StringManager.GetString("IDS_Translation_LimitedLength", false);
                Talretec.Controls.MessageBox.Show(Hcl.HclApp.ControlEngine, message, "", Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.Information);
			}

			// 번역 항목 없을때 메시지
			if (manager.GetTranslateItemsSize() == 0)
			{
				string message = Hcl.HclApp.StringManager.GetString("IDS_No_Translation", false);
                Talretec.Controls.MessageBox.Show(Hcl.HclApp.ControlEngine, message, Hcl.HclApp.ControlEngine.StringManager.AppName,
                                        Talretec.Controls.MessageBox.ButtonStyle.Ok, Talretec.Controls.MessageBox.IconStyle.None);
			}

			// Redraws after the messages so the window shows the new results.
			frame.FrameWindow.Update(Hcl.HclUpdateFlag.AllUpdate);
		}

		// 번역 시작
		private void translateWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			// The frame and manager are resolved again here because the event args carry nothing
			// from the start command.
			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return;

			HclAppModule.TranslateManager manager = frame.FrameProxy.GetTranslateManager();
			if (manager == null)
				return;

			manager.OnTranslateStart();
		}
	}

	// 덮어쓰기 일괄 적용
	internal class OverwriteAllTranslateActor : Hcl.Actor.HclParamActor
	{
		/// <summary>
		/// Fills the caller's set under PARAMETER_TRANSLATE_LIST with one sub-set per pending
		/// translation, each tagged with the overwrite-all action id. When the list is empty, an
		/// empty array is still stored and nothing is removed.
		/// </summary>
		override protected bool OnGetDefault(BriraTor.TalretecParameterSet set)
		{
			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return false;

			System.Collections.Generic.List<HclAppModule.TranslateData> tTDList = new System.Collections.Generic.List<HclAppModule.TranslateData>();
			if (tTDList == null)
				return false;

			// The list is filled by the manager through ref; its count then sizes the array below.
			frame.FrameProxy.GetTranslateManager().GetTranslateList(ref tTDList);
			BriraTor.TalretecParameterArray set2 = new BriraTor.TalretecParameterArray(tTDList.Count);
			if (set2 == null)
				return false;

			for ( int i = 0; i < tTDList.Count; ++i )
			{
				BriraTor.TalretecParameterSet subSet = new BriraTor.TalretecParameterSet((int)TranslateActionId.TRANS_OVERWRITEALL_ACTION);
				if (set == null)
					return false;

				// Each item becomes eleven fields: type, shape id, translated and original text,
				// block start and end, the modify and editing flags as 1 or 0, row, column and
				// memo id.
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_TEXT_TYPE, (int)BriraTor.TalretecParameterType.ParameterType_UInt, (uint)tTDList[i].type);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_SHAPE_ID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].shapeId);
				subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_TRANSLATEDTEXT, tTDList[i].translatedText);
				subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_ORIGINTEXT, tTDList[i].originTotalText);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_START, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].start);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_END, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].end);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISMODIFY, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].isModify ? (uint)1 : (uint)0);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISEDITING, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].isEditing ? (uint)1 : (uint)0);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ROW, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].row);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_COL, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].col);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_MEMOID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].memoId);
				// Sub-set i goes to slot i, so the array keeps the manager's list order.
				set2.SetItemSet(i, subSet);
			}
			set.SetItemArray((int)ActionParameterId.PARAMETER_TRANSLATE_LIST, set2);
			// Items are removed from the manager as soon as they are packed, inside OnGetDefault,
			// using the same list that filled the set.
			frame.FrameProxy.GetTranslateManager().RemoveAppliedTranslate(ref tTDList);
			return true;
		}
	}

	// 삽입 일괄 적용
	internal class InsertAllTranslateActor : Hcl.Actor.HclParamActor
	{
		/// <summary>
		/// Packs the list exactly like the overwrite-all actor; only the sub-set action id,
		/// TRANS_INSERTALL_ACTION, differs.
		/// </summary>
		override protected bool OnGetDefault(BriraTor.TalretecParameterSet set)
		{
			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return false;

			System.Collections.Generic.List<HclAppModule.TranslateData> tTDList = new System.Collections.Generic.List<HclAppModule.TranslateData>();
			if (tTDList == null)
				return false;

			frame.FrameProxy.GetTranslateManager().GetTranslateList(ref tTDList);
			BriraTor.TalretecParameterArray set2 = new BriraTor.TalretecParameterArray(tTDList.Count);
			if (set2 == null)
				return false;

			for ( int i = 0; i < tTDList.Count; ++i )
			{
				BriraTor.TalretecParameterSet subSet = new BriraTor.TalretecParameterSet((int)TranslateActionId.TRANS_INSERTALL_ACTION);
				if (set == null)
					return false;

				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_TEXT_TYPE, (int)BriraTor.TalretecParameterType.ParameterType_UInt, (uint)tTDList[i].type);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_SHAPE_ID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].shapeId);
				subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_TRANSLATEDTEXT, tTDList[i].translatedText);
				subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_ORIGINTEXT, tTDList[i].originTotalText);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_START, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].start);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_END, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].end);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISMODIFY, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].isModify ? (uint)1 : (uint)0);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISEDITING, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].isEditing ? (uint)1 : (uint)0);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ROW, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].row);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_COL, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].col);
				subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_MEMOID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[i].memoId);
				set2.SetItemSet(i, subSet);
			}
			set.SetItemArray((int)ActionParameterId.PARAMETER_TRANSLATE_LIST, set2);

			// As with overwrite-all, the packed items leave the manager here, once the set holds
			// them.
			frame.FrameProxy.GetTranslateManager().RemoveAppliedTranslate(ref tTDList);
			return true;
		}
	}

    // 문서 언어와 번역 언어 바꾸기
    internal class ExchangeLanguageActor : TranslateLanguageBaseActor
    {
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            // 선택되어 있는 언어 Name
            string tempSourceLangSelectedItem = documentLangCombo.Text;
            string tempTargetLangSelectedItem = translateLangCombo.Text;

            if (string.IsNullOrEmpty(tempSourceLangSelectedItem) || string.IsNullOrEmpty(tempTargetLangSelectedItem))
                return false;

            // 글씨 비교.
            int selectIndex = documentLangCombo.FindString(tempTargetLangSelectedItem);
            if (selectIndex == -1)
                selectIndex = 0;

            documentLangCombo.SelectedIndex = selectIndex;
            frame.FrameProxy.GetTranslateManager().SetDocumentLanguageCode(selectIndex);

            // The target languages depend on the new source, so the target combo is rebuilt from
            // the manager's list for that index before the old source name is searched in it.
            System.Collections.Generic.List<string> targetLangList = frame.FrameProxy.GetTranslateManager().GetTranslateLanguage(selectIndex);
            translateLangCombo.Clear();
            foreach (string str in targetLangList)
                translateLangCombo.Add(new Talretec.Controls.Data(str));

            // Example: source English and target Korean become source Korean; the target combo is
            // refilled with Korean's targets, English is selected if it is among them, else the
            // first entry.
            int targetLangSelctIndex = translateLangCombo.FindString(tempSourceLangSelectedItem);
            if (targetLangSelctIndex != -1)
                translateLangCombo.SelectedIndex = targetLangSelctIndex;
            else
            {
                targetLangSelctIndex = 0;
                translateLangCombo.SelectedIndex = targetLangSelctIndex;
            }
            // The manager gets the same index the target combo now shows, including the fallback
            // 0.
            frame.FrameProxy.GetTranslateManager().SetTranslateLanguageCode(targetLangSelctIndex);
            return true;
        }
    }

	// 덮어쓰기 팝업 적용
	internal class TranslateOverwriteActor : Hcl.Actor.HclFrameActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return false;

			// The popup list is expected as the second entry of AddedDatas, and the selected
			// item's Tag holds the TranslateData; a missing list, item or tag throws instead of
			// returning false.
			Talretec.Foundation.Interface.ITalretecSelectEditable selectEditble = args.AddedDatas[1] as Talretec.Foundation.Interface.ITalretecSelectEditable;
			HclAppModule.TranslateData tData = (selectEditble.GetItemAt(selectEditble.SelectedIndex) as Talretec.Controls.Data).Tag as HclAppModule.TranslateData;
			System.Collections.Generic.List<HclAppModule.TranslateData> tTDList = new System.Collections.Generic.List<HclAppModule.TranslateData>();
			if (tTDList == null)
				return false;

			tTDList.Add( tData );
			// Unlike the bulk actors, this one builds its own set from the actor's SetId and runs
			// the action itself.
			BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet(SetId);
			BriraTor.TalretecParameterArray set2 = new BriraTor.TalretecParameterArray(tTDList.Count);
			if (set2 == null)
				return false;

			// A single sub-set carrying TRANS_OVERWRITEONE_ACTION, filled with the same eleven
			// fields as the bulk actors.
			BriraTor.TalretecParameterSet subSet = new BriraTor.TalretecParameterSet((int)TranslateActionId.TRANS_OVERWRITEONE_ACTION);
			if (set == null)
				return false;

			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_TEXT_TYPE, (int)BriraTor.TalretecParameterType.ParameterType_UInt, (uint)tTDList[0].type);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_SHAPE_ID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].shapeId);
			subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_TRANSLATEDTEXT, tTDList[0].translatedText);
			subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_ORIGINTEXT, tTDList[0].originTotalText);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_START, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].start);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_END, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].end);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISMODIFY, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].isModify ? (uint)1 : (uint)0);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISEDITING, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].isEditing ? (uint)1 : (uint)0);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ROW, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].row);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_COL, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].col);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_MEMOID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].memoId);
			set2.SetItemSet(0, subSet);
			set.SetItemArray((int)ActionParameterId.PARAMETER_TRANSLATE_LIST, set2);

			if (set != null)
			{
				// The item is removed from the manager before the action runs, and the set is
				// disposed right after execution.
				frame.FrameProxy.GetTranslateManager().RemoveAppliedTranslate(ref tTDList);
				frame.ExecuteSetAction(ActionId, set);
				set.Dispose();
				set = null;
			}

			return true;
		}
	}

	// 삽입 팝업 적용
	internal class TranslateInsertActor : Hcl.Actor.HclFrameActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
			Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
			if (frame == null)
				return false;

			// Reads the selected popup item the same way as the overwrite actor; the same nulls
			// throw here too.
			Talretec.Foundation.Interface.ITalretecSelectEditable selectEditble = args.AddedDatas[1] as Talretec.Foundation.Interface.ITalretecSelectEditable;
			HclAppModule.TranslateData tData = (selectEditble.GetItemAt(selectEditble.SelectedIndex) as Talretec.Controls.Data).Tag as HclAppModule.TranslateData;
			System.Collections.Generic.List<HclAppModule.TranslateData> tTDList = new System.Collections.Generic.List<HclAppModule.TranslateData>();
			if (tTDList == null)
				return false;

			tTDList.Add( tData );
			BriraTor.TalretecParameterSet set = new BriraTor.TalretecParameterSet(SetId);
			BriraTor.TalretecParameterArray set2 = new BriraTor.TalretecParameterArray(tTDList.Count);
			if (set2 == null)
				return false;

			// Same single-item packing as the overwrite actor, but with TRANS_INSERTONE_ACTION.
			BriraTor.TalretecParameterSet subSet = new BriraTor.TalretecParameterSet((int)TranslateActionId.TRANS_INSERTONE_ACTION);
			if (set == null)
				return false;

			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_TEXT_TYPE, (int)BriraTor.TalretecParameterType.ParameterType_UInt, (uint)tTDList[0].type);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_SHAPE_ID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].shapeId);
			subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_TRANSLATEDTEXT, tTDList[0].translatedText);
			subSet.SetString((int)ActionParameterId.PARAMETER_TRANSLATE_ORIGINTEXT, tTDList[0].originTotalText);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_START, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].start);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_BLOCK_END, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].end);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISMODIFY, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].isModify ? (uint)1 : (uint)0);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ISEDITING, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].isEditing ? (uint)1 : (uint)0);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_ROW, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].row);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_COL, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].col);
			subSet.SetUInt((int)ActionParameterId.PARAMETER_TRANSLATE_MEMOID, (int)BriraTor.TalretecParameterType.ParameterType_UInt, tTDList[0].memoId);
			set2.SetItemSet(0, subSet);
			set.SetItemArray((int)ActionParameterId.PARAMETER_TRANSLATE_LIST, set2);

			if (set != null)
			{
				// Removal, execution and disposal follow the overwrite actor's order.
				frame.FrameProxy.GetTranslateManager().RemoveAppliedTranslate(ref tTDList);
				frame.ExecuteSetAction(ActionId, set);
				set.Dispose();
				set = null;
			}

			return true;
		}
	}

	// 팝업 복사
	internal class TranslateCopyActor : Hcl.Actor.HclFrameActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
			Talretec.Foundation.Interface.ITalretecSelectEditable selectEditble = args.AddedDatas[1] as Talretec.Foundation.Interface.ITalretecSelectEditable;
			HclAppModule.TranslateData tData = (selectEditble.GetItemAt(selectEditble.SelectedIndex) as Talretec.Controls.Data).Tag as HclAppModule.TranslateData;
			// Copies only the translated text of the selected item to the system clipboard and
			// needs no frame; a null text makes SetText throw.
			System.Windows.Clipboard.SetText(tData.translatedText);
			return true;
		}
	}

	// 이전
	internal class TranslatePreviousHistoryActor : Hcl.Actor.HclFrameActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            if (frame.FrameProxy.GetTranslateManager() == null)
                return false;

			// When the sender is not a button, the manager is never called, so nothing steps back.
			Talretec.Controls.Widgets.Button preBtn = args.Sender as Talretec.Controls.Widgets.Button;
            if (preBtn != null)
			{
                // The button stays enabled only while OnTranslatePreviousHistory reports true, so
                // it greys out once there is no earlier entry.
                if ( frame.FrameProxy.GetTranslateManager().OnTranslatePreviousHistory() )
                    preBtn.IsEnabled = true;
                else
                    preBtn.IsEnabled = false;
            }

            return true;
		}
	}

	// 번역 계정 관리(메뉴)
	internal class TranslateUserAccountActor : Hcl.Actor.HclActor
	{
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            // Runs the login command through the actor manager before the frame check, so login is
            // attempted even without a frame; paid amounts are then refreshed and the app redrawn.
            Talretec.Controls.Command command = Hcl.HclApp.CommandManager.GetCommand("TranslateLogIn");
            Hcl.HclApp.ActorManager.Run(command, null);
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            frame.FrameProxy.GetTranslateManager().RefreshPaidRemainAmount();
            Hcl.HclApp.Framework.Update(Hcl.HclUpdateFlag.AllUpdate);
            return true;
        }
	}

	// 로그인
	internal class TranslateLogInActor : Hcl.Actor.HclActor
	{
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            if (Hcl.HclApp.Instance.Current == null)
                return false;

            BrineVo.TalretecTranslatorSessionUIProxy translatorSessionUIProxy = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (translatorSessionUIProxy == null)
                return false;

            // A session that is logged in but no longer valid is logged out first, so the login
            // below starts with no session; the app is redrawn only when that login reports true.
            if (translatorSessionUIProxy.IsLogined() == true && translatorSessionUIProxy.CheckValidSession() == false)
                Hcl.Actor.Tool.NetfficeUtil.LogoutNetffice();

            if (Hcl.Actor.Tool.NetfficeUtil.LoginNetffice())
                Hcl.HclApp.Framework.Update(Hcl.HclUpdateFlag.AllUpdate);

            return true;
        }
	}

	// 번역 계정 정보
	internal class TranslateAccountManagementActor : Hcl.Actor.HclActor
	{
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            BrineVo.TalretecTranslatorSessionUIProxy translatorSessionUIProxy = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (translatorSessionUIProxy == null)
                return false;

            // Opens the user info page from the proxy; a failure to open is swallowed by
            // ShellExecute.
            TranslateUtil.ShellExecute(translatorSessionUIProxy.GetUserInfoUrl());
            return true;
        }
	}

    // 새로고침
    internal class TranslateRefreshActor : Hcl.Actor.HclActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            if (frame.FrameProxy.GetTranslateManager() == null)
                return false;

            // Refreshes only the paid remaining amount and leaves any redraw to other code.
            frame.FrameProxy.GetTranslateManager().RefreshPaidRemainAmount();
            return true;
		}
	}

	// 전문가 번역
	internal class TranslateExpertActor : Hcl.Actor.HclActor
	{
		override protected bool OnRun(Talretec.Controls.RunEventArgs args)
		{
            BrineVo.TalretecTranslatorSessionUIProxy translatorSessionUIProxy = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (translatorSessionUIProxy == null)
                return false;

            // Opens the expert translation page from the proxy, again through ShellExecute.
            TranslateUtil.ShellExecute(translatorSessionUIProxy.GetExpertTranslationUrl());
            return true;
        }
	}

	// 번역 계정 로그아웃
	internal class TranslateLogOutActor : Hcl.Actor.HclActor
	{
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
            if (frame == null)
                return false;

            BrineVo.TalretecTranslatorSessionUIProxy translatorSessionUIProxy = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (translatorSessionUIProxy == null)
                return false;

            HclAppModule.TranslateManager manager = frame.FrameProxy.GetTranslateManager();
            if (manager == null)
                return false;

            // Nothing happens without a logged-in session; the logout and redraw run only when the
            // dialog returns 1, and the actor returns true in every case.
            if (translatorSessionUIProxy.IsLogined() == true)
            {
                string message = Hcl.HclApp.StringManager.GetString("IDS_LogoutMsg", Talretec.Controls.ContainerType.MessageBox, false);
                if (Hcl.HclApp.Framework.WarningMessage(message, Hcl.HclApp.ControlEngine.StringManager.AppName, 1) == 1) // 선택창에서 예 눌렸을때만
                {
                    Hcl.Actor.Tool.NetfficeUtil.LogoutNetffice();
                    Hcl.HclApp.Framework.Update(Hcl.HclUpdateFlag.AllUpdate);
                }
            }
            return true;
        }
	}

	// 결제하기
	internal class TranslateWSAdditionalPaymentActor : Hcl.Actor.HclActor
	{
        override protected bool OnRun(Talretec.Controls.RunEventArgs args)
        {
            BrineVo.TalretecTranslatorSessionUIProxy translatorSessionUIProxy = new BrineVo.TalretecTranslatorSessionUIProxy();
            if (translatorSessionUIProxy != null)
            {
                // Three paths: a valid session opens the payment page; an invalid token warns,
                // logs out and redraws; no login runs the login command and then refreshes paid
                // amounts when a frame and manager exist.
                if (translatorSessionUIProxy.IsLogined() == true)
                {
                    if (translatorSessionUIProxy.CheckValidSession() == true)
                        TranslateUtil.ShellExecute(translatorSessionUIProxy.GetUserPaymentUrl());
                    else
                    {
                        string message = Hcl.HclApp.StringManager.GetString("IDS_TRANS_STATUS_INVALID_USER_TOKEN", false);
                        Hcl.HclApp.Framework.WarningMessage(message);
                        Hcl.Actor.Tool.NetfficeUtil.LogoutNetffice();
                        Hcl.HclApp.Framework.Update(Hcl.HclUpdateFlag.AllUpdate);
                    }
                }
                else
                {
                    Talretec.Controls.Command command = Hcl.HclApp.CommandManager.GetCommand("TranslateLogIn");
                    Hcl.HclApp.ActorManager.Run(command, null);
                    Hcl.HclFrame frame = Hcl.HclApp.Instance.Current;
                    if (frame != null)
                    {
                        if (frame.FrameProxy.GetTranslateManager() != null)
                            frame.FrameProxy.GetTranslateManager().RefreshPaidRemainAmount();
                    }
                }
            }
            // Redraws on every path, including the invalid-token path that has already redrawn.
            Hcl.HclApp.Framework.Update(Hcl.HclUpdateFlag.AllUpdate);
            return true;
        }
	}
}
