/*
 * Handles files dropped onto a frame. When every file is an image, they are inserted together as
 * one picture action. Otherwise each file is inserted as a movie, sound or picture if the frame
 * accepts objects. Any other file, or any file when the frame accepts no objects, is queued on the
 * frame window's dispatcher to be opened as a document. Each insertion builds nested parameter
 * sets keyed by the integer IDs below, runs them through an action created by the frame, and
 * disposes the action and outer set after Execute.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using BriraTor;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Frame;
using Talretec.Controls.Manager;
using Hsl.Actor;
using Hsl.Define;
using Hsl.Util;

namespace Hsl
{
    public static class HslDropFile
    {
        /// <summary>
        /// Action, set and item IDs for the frame's action and parameter-set calls. Equal values
        /// appear among the item constants, and each is only meaningful within the set it keys.
        /// </summary>
        private const int ActionInsertPicture = 45548;
        private const int ActionInsertMovie = 33376;
        private const int ActionInsertSound = 33377;

        private const int SetGroup = 12324;
        private const int SetFile = 12292;
        private const int SetMultiPictureOption = 12331;
        private const int SetMultimedia = 12298;

        private const int ItemFile = 28672;
        private const int ItemFileArray = 28672;
        private const int ItemFileArrayCount = 28673;
        private const int ItemFileOne = 28675;
        private const int ItemMultiPictureOptionTitle = 28672;
        private const int ItemMultiPictureOptionContentUseBackground = 28673;
        private const int ItemMultiPictureOption = 28680;
        private const int ItemImageBoundaryOption = 28677;
        private const int ItemMultimediaEmbed = 28673;
        private const int ItemMultimediaAutoRestart = 28674;
        private const int ItemMultimediaAutoRewind = 28684;

        private const int BoundaryOptionDialogExtent = 1;

        /// <summary>
        /// An all-image drop needs IsAvailableInsertObject and returns the insertion result. An
        /// empty array also takes this path, because IsAllImageFiles returns true for zero files.
        /// The mixed path returns true after the loop whatever each file's outcome, since queued
        /// opens finish only after this method has returned.
        /// </summary>
        public static bool DropFiles(HslFrame frame, string[] files)
        {
            if (IsAllImageFiles(files))
            {
                if (frame.IsAvailableInsertObject() == false)
                    return false;

                return InsertImageObject(frame, files);
            }

            foreach (string filePath in files)
            {
                bool bResult = false;
                if (frame.IsAvailableInsertObject())
                {
                    if (HslPathUtil.IsMovieFileType(filePath))
                        bResult = InsertMultimediaObject(frame, filePath, ActionInsertMovie);
                    else if (HslPathUtil.IsSoundFileType(filePath))
                        bResult = InsertMultimediaObject(frame, filePath, ActionInsertSound);
                    else if (HslPathUtil.IsImageFileType(filePath))
                        bResult = InsertImageObject(frame, new string[] { filePath });
                    else
                    {
                        // The open runs later at Background priority on the frame window's
                        // dispatcher, so the drop handler returns first. foreach gives each lambda
                        // its own filePath.
                        frame.FrameWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate()
                        {
                            bResult = ExecuteActionDocumentFile(filePath);
                        }));
                    }
                }
                else
                {
                    frame.FrameWindow.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate()
                    {
                        bResult = ExecuteActionDocumentFile(filePath);
                    }));
                }
            }

            return true;
        }

        /// <summary>
        /// Null yields false. An empty array yields true, because no file fails the check.
        /// </summary>
        private static bool IsAllImageFiles(string[] files)
        {
            if (files == null)
                return false;

            foreach (string filePath in files)
            {
                if (!HslPathUtil.IsImageFileType(filePath))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// After a successful open, closes the launcher of the frame that is current at that
        /// moment, if that frame has one.
        /// </summary>
        private static bool ExecuteActionDocumentFile(string filePath)
        {
            bool bResult = HslFileManager.Instance.OpenDocument(filePath, true, false, false, false);
            if(bResult == true)
            {
                if(HslApp.FrameManager.CurrentFrame.Launcher!= null)
                    HslApp.FrameManager.CurrentFrame.Launcher.Close();
            }

            return bResult;
        }

        /// <summary>
        /// Returns false early for a null frame, a disabled action or a failed CreateAction. In
        /// normal layout on a slide page with more than one file, the multi-picture options dialog
        /// runs through an actor first. A Modify result of 0 aborts with false; any other result
        /// adds the edited options to the outer set. For example, three images on a slide page show
        /// the dialog, while a single image skips it.
        /// </summary>
        private static bool InsertImageObject(HslFrame frame, string[] files)
        {
            if (frame == null)
                return false;

            if (!frame.IsEnabledAction(ActionInsertPicture, true))
                return false;

            TalretecAction action = frame.CreateAction(ActionInsertPicture);
            if (action == null)
                return false;

            TalretecParameterSet apGroup = new TalretecParameterSet(SetGroup);
            TalretecParameterSet lpGroup = new TalretecParameterSet(SetFile);
            int count = files.Length;
            // Slots are filled in the order the files were passed, from index 0 to count - 1.
            TalretecParameterArray bstrFileArray = new TalretecParameterArray(count);
            int ntmp = 0;
            foreach (string strPath in files)
            {
                bstrFileArray.SetString(ntmp++, strPath);
            }

            if (frame.LayoutManager.GetActiveLayoutType() == HslDef.eFrameLayoutNormal &&
                frame.GetWorkPageSlideType() == HslDef.HslSlideType.HslSlidePage &&
                count > 1)
            {
                TalretecParameterSet apMultiPictureOption = new TalretecParameterSet(SetMultiPictureOption);
                // Both option items start at 0, and the dialog actor may change them, since the
                // set is passed by ref.
                apMultiPictureOption.SetUInt(ItemMultiPictureOptionTitle, Def.PIT_UI1, 0);
                apMultiPictureOption.SetUInt(ItemMultiPictureOptionContentUseBackground, Def.PIT_UI1, 0);

                // Dialog
                HslCommand cmdInsertMultiPictureOptionDlg = HslApp.CommandManager.GetCommand("InsertMultiPictureOptionDlg") as HslCommand;
                if (cmdInsertMultiPictureOptionDlg == null)
                    return false;

                IActor pActor = HslApp.ActorManager.Create(cmdInsertMultiPictureOptionDlg, null);
                if (pActor == null)
                {
                    apMultiPictureOption.Dispose();
                    return false;
                }

                IHslActor pHslActor = pActor as IHslActor;
                if (pHslActor == null)
                    return false;

                if (pHslActor.Init(cmdInsertMultiPictureOptionDlg) == false)
                    return false;

                if (pHslActor.Modify(ref apMultiPictureOption) == 0)
                {
                    apMultiPictureOption.Dispose();
                    return false;
                }

                apGroup.SetItemSet(ItemMultiPictureOption, apMultiPictureOption);
            }

            lpGroup.SetItemArray(ItemFileArray, bstrFileArray);
            // The file set carries the path array with the count item at 0 and the one-file item
            // at 1. The outer set also gets the boundary option, set to the dialog-extent value.
            lpGroup.SetUInt(ItemFileArrayCount, Def.PIT_UI1, 0);
            lpGroup.SetUInt(ItemFileOne, Def.PIT_UI1, 1);

            apGroup.SetItemSet(ItemFile, lpGroup);

            apGroup.SetUInt(ItemImageBoundaryOption, Def.PIT_UI1, BoundaryOptionDialogExtent);

            // Execute's result is returned after the action and the outer set are disposed.
            bool bResult = action.Execute(apGroup);
            action.Dispose();
            apGroup.Dispose();

            return bResult;
        }

        /// <summary>
        /// Follows the single-image flow with SetMultimedia as the outer set and a one-path array;
        /// actionID chooses movie or sound insertion. Embed is set to 0, and auto restart and auto
        /// rewind to 1.
        /// </summary>
        private static bool InsertMultimediaObject(HslFrame frame, string filePath, int actionID)
        {
            if (frame == null)
                return false;

            if (!frame.IsEnabledAction(actionID, true))
                return false;

            TalretecAction action = frame.CreateAction(actionID);
            if (action == null)
                return false;

            TalretecParameterSet apGroup = new TalretecParameterSet(SetMultimedia);
            TalretecParameterSet lpGroup = new TalretecParameterSet(SetFile);
            TalretecParameterArray bstrFileArray = new TalretecParameterArray(1);

            bstrFileArray.SetString(0, filePath);
            lpGroup.SetItemArray(ItemFileArray, bstrFileArray);
            apGroup.SetItemSet(ItemFile, lpGroup);

            apGroup.SetUInt(ItemMultimediaEmbed, Def.PIT_UI1, 0);
            apGroup.SetUInt(ItemMultimediaAutoRestart, Def.PIT_UI1, 1);
            apGroup.SetUInt(ItemMultimediaAutoRewind, Def.PIT_UI1, 1);

            bool bResult = action.Execute(apGroup);
            action.Dispose();
            apGroup.Dispose();

            return bResult;
        }
    }
}
