/*
 * Actors that insert pictures into the current frame's document. They take a picture from a list
 * widget, a capture of the frame window, or files picked in an open dialog, and there are also
 * actors for OCR import and for diagram and wordshop list selection. The list and capture actors
 * both pass their image to the shared static InsertImage, which writes a temporary PNG, wraps its
 * path in a picture parameter set and runs the frame action with it. The dialog actor builds the
 * same kind of picture set from every selected path. Most run methods stop and return false as
 * soon as a required input is missing, such as the arguments, the current frame or a selection.
 */
using Talretec.Controls;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Talretec.Office.Util;
using BrineVo;
using BriraTor;
using Hcl.FileDialog;
using System.Windows.Interop;
using Path = Talretec.Util.PathUtil;

namespace Hcl.Actor.Insert
{
    /// <summary>
    /// Inserts the image of the item currently selected in the list widget that raised the command.
    /// </summary>
    internal class InsertScreenShotListActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // The sender must be the list widget itself; any other sender type gives null here and
            // the run fails.
            var screenShotList = (args.Sender as Talretec.Controls.Widgets.List);
            if (screenShotList == null)
            {
                return false;
            }

            var selectedIndex = screenShotList.SelectedIndex;
            // -1 means nothing is selected in the list.
            if (selectedIndex == -1)
            {
                return false;
            }

            // An item whose image is not of the control Image type gives null and ends the run.
            var image = screenShotList.GetItemAt(selectedIndex).GetImage() as Talretec.Controls.Image;
            if (image == null)
            {
                return false;
            }

            return InsertImage(image, ActionId, SetId);
        }


        /// <summary>
        /// Saves the image as a temporary PNG, then sends that file path through a picture
        /// parameter set to the frame action actionId. It is shared by the list and capture actors
        /// and returns false if the image is null, the PNG cannot be written or there is no current
        /// frame.
        /// </summary>
        public static bool InsertImage(Talretec.Controls.Image image, int actionId, int setId)
        {
            if (image == null)
            {
                return false;
            }

            // The picture set below carries file paths, so the image must first exist on disk; a
            // failed save ends the run before any parameter set is created.
            string path = Talretec.Office.Util.PathUtil.GetTempGuidFileName("png");
            if (!image.SavePng(path))
            {
                return false;
            }

            TalretecParameterSet set = new(setId);
            TalretecParameterSet setPicture = new(2153);

            // A one-element array that holds the single temporary path at index 0.
            TalretecParameterArray array = new(1);
            array.SetString(0, path);
            setPicture.SetItemArray(28672, array);
            setPicture.SetUInt(28675, 6, 0);

            // setPicture is nested in the outer set under the same key used for the path array;
            // the outer set is disposed after the action.
            set.SetItemSet(28672, setPicture);

            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // The temporary file is removed only after this call returns, so the path stays valid
            // for the whole action.
            frame.ExecuteSetAction(actionId, setPicture);
            set.Dispose();

            set = null;

            Path.Remove(path);

            return true;
        }
    }

    /// <summary>
    /// Captures the current frame window as an image and inserts it through
    /// InsertScreenShotListActor.InsertImage with this actor's action and set ids.
    /// </summary>
    internal class InsertScreenShotActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            var image = CaptureWindowImpl.GetImage(frame.FrameWindow.GetNativeImpl() as FrameWindowImpl, frame.FrameWindow.Engine);
            if (image != null)
            {
                var ret = InsertScreenShotListActor.InsertImage(image, ActionId, SetId);
                // This actor created the captured image, so it disposes it here whatever
                // InsertImage returned.
                image.Dispose();

                return ret;
            }

            return false;
        }
    }

    /// <summary>
    /// Shows an image open dialog over the current frame and inserts every file the user picked.
    /// </summary>
    internal class InsertPictureDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            var dlg = new HclImageFileOpenDialog(AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, HclApp.Framework);
            dlg.SetTitle(HclApp.StringManager.GetString("IDS_OpenImageTitle"));
            dlg.SetFilter(Talretec.Office.Util.ImageFilterUtil.GetLoadedImageFilter(HclApp.StringManager));

            // Nothing is inserted if the dialog is cancelled; the dialog is disposed in both
            // cases.
            if (dlg.ShowDialog(frame.GetWindowHandle()))
            {
                var pathCount = dlg.GetPathCount();

                TalretecParameterSet insertSet = new(2051);
                TalretecParameterSet setPicture = new(2153);
                // The array is sized to the number of selected paths, e.g. three files fill
                // indices 0 to 2.
                TalretecParameterArray array = new(pathCount);
                for (int i = 0; i < pathCount; ++i)
                {
                    array.SetString(i, dlg.GetPathName(i));
                }

                setPicture.SetItemArray(28672, array);
                insertSet.SetItemSet(28672, setPicture);
                frame.ExecuteSetAction(ActionId, setPicture);
                insertSet.Dispose();

            }


            dlg.Dispose();
            dlg = null;

            return false;
        }
    }

    // 그림에서 문자 가져오기
    internal class ImportCharactersFromPictureDlgActor : HclFrameActor
    {
        /// <summary>
        /// Runs the OCR conversion for a picture and passes the command name through; a missing
        /// args, command or name ends the run with false.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null || args.Command == null || args.Command.Name == null)
            {
                return false;
            }

            if (!OcrManager.Instance.ExcuteHocr(
                HclApp.ControlEngine,
                OcrConversionSettingsDlg.Type.Picture,
                args.Command.Name))
            {
                return false;
            }

            return true;
        }
    }

    internal class InsertDiagramListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // -1 means no diagram is chosen, so no parameter set is produced.
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new(2150);
            // The item index goes under key 28673, while the wordshop list below writes its index
            // under 28672.
            set.SetUInt(28673, 8, itemIndex);
            return set;
        }

        protected override bool OnRun(RunEventArgs args)
        {
            var ret = base.OnRun(args);
            if (ret)
            {
                // The follow-up actor runs only when the insert succeeded, and the value returned
                // is still the insert's result.
                HclApp.ActorManager.Run("DiagramTextEdit", null);//다이얼로그 닫고 바로 텍스트 에디트 모드 진입
            }
            return ret;
        }
    }

    /// <summary>
    /// Same mapping as the diagram list, but without the follow-up step into text editing.
    /// </summary>
    internal class InsertWordshopListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == -1)
            {
                return null;
            }

            TalretecParameterSet set = new(2150);
            set.SetUInt(28672, 8, itemIndex);
            return set;
        }
    }
}
