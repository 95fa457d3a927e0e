/*
 * Applies the zoom combo's choice to the active frame. A selected list index maps either to a view
 * mode (multi page, fit width or fit page) or to a fixed zoom factor. Index -1 means the user
 * typed text, which is parsed as a percentage or matched against the localized mode names. The
 * resulting view mode and zoom value are packed into one parameter set, which the frame executes
 * as a single action. Typed text that cannot be parsed, or lies out of range, returns true without
 * changing the zoom.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using HwordAppModule;
using BriraTor;
using HwordDefine;
using HwordDefine.Default;
using System;
using Talretec.Controls.Views;
using System.Windows.Controls;

namespace Hword.Actor
{
    internal class ZoomListActor : HwordFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Combo combo = args.Sender as Combo;
            if (combo == null)
            {
                return false;
            }

            // Indices 3 to 8 are fixed factors where 1 means 100 percent, and viewMode keeps its
            // initial 0 for them. Any index above 8 sends 0 for both values.
            int selectionIndex = combo.SelectedIndex;
            float zoomValue = 0;
            int viewMode = 0;

            switch (selectionIndex)
            {
                case 0: //여러쪽
                    viewMode = (int)HwordZoomType.HWORD_ZOOM_MULTI_PAGE;
                    break;
                case 1: //폭맞춤
                    viewMode = (int)HwordZoomType.HWORD_ZOOM_FIT_WIDTH;
                    break;
                case 2: //한쪽맞춤
                    viewMode = (int)HwordZoomType.HWORD_ZOOM_FIT_PAGE;
                    break;
                case 3:
                    zoomValue = 1f;
                    break;
                case 4:
                    zoomValue = 1.25f;
                    break;
                case 5:
                    zoomValue = 1.5f;
                    break;
                case 6:
                    zoomValue = 2f;
                    break;
                case 7:
                    zoomValue = 3f;
                    break;
                case 8:
                    zoomValue = 5f;
                    break;
                case -1: //사용자가 입력할 때
                    // Typed text is tried as a plain number first, then as an exact match for the
                    // four localized mode names, then as a number again after removing spaces and
                    // one trailing percent sign. Example: "150 %" becomes "150%", then "150", then
                    // 150.
                    if (!float.TryParse(combo.Text, out zoomValue))
                    {
                        string IDS_MultiplePages = HwordApp.StringManager.GetString("IDS_MultiplePages");
                        string IDS_ZoomFit = HwordApp.StringManager.GetString("IDS_ZoomFit");
                        string IDS_ZoomWidth = HwordApp.StringManager.GetString("IDS_ZoomWidth");
                        string IDS_ZoomFitText = HwordApp.StringManager.GetString("IDS_ZoomFitText");
                        if (combo.Text == IDS_MultiplePages)
                        {
                            viewMode = (int)HwordZoomType.HWORD_ZOOM_MULTI_PAGE;
                        }
                        else if (combo.Text == IDS_ZoomFit)
                        {
                            viewMode = (int)HwordZoomType.HWORD_ZOOM_FIT_PAGE;
                        }
                        else if (combo.Text == IDS_ZoomWidth)
                        {
                            viewMode = (int)HwordZoomType.HWORD_ZOOM_FIT_WIDTH;
                        }
                        else if (combo.Text == IDS_ZoomFitText)
                        {
                            viewMode = (int)HwordZoomType.HWORD_ZOOM_FIT_TEXT;
                        }
                        else
                        {
                            string str = combo.Text.Replace(" ", "");
                            if (str.Length > 0 && str[str.Length - 1] == '%')
                                str = str.Substring(0, str.Length - 1);
                            if (!float.TryParse(str, out zoomValue))
                            {
                                return true;
                            }
                        }
                        
                    }
                    // When no mode name matched, the typed number is a percentage. Values from 10
                    // to 500 are accepted and divided by 100, so 150 becomes 1.5, the same scale
                    // as the list's factors. A value such as 5 or 600 returns with the zoom
                    // unchanged.
                    if (viewMode == (int)HwordZoomType.HWORD_ZOOM_NORMAL)
                    {
                        if (zoomValue < 10f || zoomValue > 500f)
                        {
                            return true;
                        }
                        zoomValue /= 100;
                    }
                    break;
            }

            using (TalretecParameterSet set = new TalretecParameterSet(41))
            {
                set.SetUInt((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_TYPE, Def.PIT_UI4, viewMode);
                set.SetFloat((int)HwordSetId.HWORDSETID_ZOOM.HWORD_ATTR_ZOOM_VALUE, Def.PIT_F, zoomValue);
                // Multi page writes 0 to this extra attribute and every other choice writes 1.
                if ((viewMode == (int)HwordZoomType.HWORD_ZOOM_MULTI_PAGE)) //여러쪽인 경우
                    set.SetUInt(514, Def.PIT_UI4, 0);
                else //싱글쪽 보기인 경우
                    set.SetUInt(514, Def.PIT_UI4, 1);
                // The set is disposed by the using block once the frame has executed it.
                return HwordBaseFrameManager<HwordViewerFrame>.Instance.ActiveFrame.ExecuteSetAction(54018, set);
            }
        }
    }
}
