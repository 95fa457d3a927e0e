/*
 * Coordinates opening and appending images for OCR: each chosen file is converted by OcrUtil into
 * a resized JPEG, and the converted paths and the original paths are kept in parallel arrays on
 * OcrManager.Instance. After the arrays change, the thumbnail strip, image view, rotation angles,
 * recorded conversion state and frame caption are updated to match, and a failed draw puts the
 * previous arrays and index back. Init loads conversion settings. InitSavePath then binds the
 * read-only save path box and shows any saved path, and UpdateSavePathList keeps OcrManager and
 * that box in step. One shared instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hocr.View;

namespace Hocr
{
    /// <summary> 
    /// Hocr App Manager  클래스 
    /// </summary>
    public sealed class HocrManager : IDisposable
    {
        /// <summary>
        /// Cached frame control, filled on the first read of SelectLanguageCombo.
        /// </summary>
        private Combo selectLanguageCombo = null;
        public Combo SelectLanguageCombo
        {
            get
            {
                // A failed lookup leaves the field null, so the next read searches the frame
                // window again.
                if (this.selectLanguageCombo == null)
                {
                    this.selectLanguageCombo = HocrApp.Instance.FrameWindow.Find("IDC_SelectLanguage", true) as Combo;
                }
                return this.selectLanguageCombo;
            }
        }

        /// <summary>
        /// Null until InitSavePath finds the box; while it is null, UpdateSavePathList updates only
        /// OcrManager.
        /// </summary>
        private Edit SavePathEdit { get; set; }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        private bool disposed = false;

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Only the flag is set here, so a second Dispose returns at once and nothing else is
            // released.
            if (disposed) return;
            disposed = true;
        }

        /// <summary>
        /// 변환 설정 불러오기
        /// </summary>
        /// <returns> Return true if success </returns>
        public bool Init()
        {
            // Passes OcrManager's ConvertSettings to the recent manager to load; InitSavePath
            // later reads the SavePath entry from that same dictionary.
            HocrApp.RecentManager.LoadConvertSettings(OcrManager.Instance.ConvertSettings, false);

            return true;
        }

        /// <summary>
        /// 저장 경로 초기화
        /// </summary>
        public bool InitSavePath()
        {
            // The work runs only while the box is unknown; once it is found, later calls return
            // true without touching it.
            if (this.SavePathEdit == null)
            {
                this.SavePathEdit = HocrApp.Instance.FrameWindow.Find("IDC_SavePath", true) as Edit;
                if (this.SavePathEdit != null)
                {
                    // The box is display-only and its text changes only through
                    // UpdateSavePathList; GetNativeImpl is cast to a WPF TextBox to center the
                    // text vertically.
                    this.SavePathEdit.IsEditable = false;
                    (this.SavePathEdit.GetNativeImpl() as TextBox).VerticalContentAlignment = System.Windows.VerticalAlignment.Center;

                    string savePath = null;

                    // With no SavePath entry, OcrManager's path and the box text are left as they
                    // are.
                    if(OcrManager.Instance.ConvertSettings.ContainsKey("SavePath"))
                    {
                        OcrManager.Instance.ConvertSettings.TryGetValue("SavePath", out savePath);
                        this.UpdateSavePathList(savePath);
                    }
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 저장 경로 업데이트
        /// </summary>
        public void UpdateSavePathList(string savePath)
        {
            // The comparison skips rewriting an equal value, but the box is refreshed either way.
            if (OcrManager.Instance.SavePath != savePath)
            {
                OcrManager.Instance.SavePath = savePath;
            }

            // 저장경로 에디트 박스 업데이트
            if (SavePathEdit != null)
            {
                SavePathEdit.Text = OcrManager.Instance.SavePath;
            }
        }

        /// <summary>
        /// Replaces the whole loaded set with pathNames and returns true only when the first new
        /// image is drawn.
        /// </summary>
        public bool OpenImage(string[] pathNames)
        {
            if (pathNames == null || pathNames.Length <= 0) return false;

            // 기존 초기화
            int oldIndex = OcrManager.Instance.currentImageIndex;

            // The index is set to 0 first because the checks below read it; each failure path
            // before the draw puts oldIndex back.
            OcrManager.Instance.currentImageIndex = 0;
            if (String.IsNullOrEmpty(pathNames[OcrManager.Instance.currentImageIndex]))
            {
                OcrManager.Instance.currentImageIndex = oldIndex;
                return false;
            }
            // Only the first path is checked for existence; later paths are kept or dropped by
            // whether conversion returns a path.
            if (!File.Exists(pathNames[OcrManager.Instance.currentImageIndex]))
            {
                HocrApp.Framework.WarningMessage(HocrApp.StringManager.GetString("IDS_ClipartNotFound"), "");
                OcrManager.Instance.currentImageIndex = oldIndex;
                return false;
            }

            // imagePaths
            string newPath = null;

            List<string> imagePaths = new List<string>();
            List<string> imagePathsForTitle = new List<string>();

            // At most five paths are converted, since the loop breaks after index 4, and failed
            // conversions are dropped so both lists stay parallel. With seven paths where the
            // third fails, the first, second, fourth and fifth are kept.
            for (int i = 0; i < pathNames.Length; ++i)
            {
                newPath = OcrUtil.CreateResizedJpegImageFile(HocrApp.ControlEngine, pathNames[i]);
                if (!String.IsNullOrEmpty(newPath))
                {
                    imagePaths.Add(newPath);
                    imagePathsForTitle.Add(pathNames[i]);
                }

                if (i == 4) break;
            }

            // newPath holds only the last conversion's result, so a single unconvertible path
            // returns false with no message; when several paths all fail, the list is empty and
            // the warning below shows instead.
            if (String.IsNullOrEmpty(newPath) && pathNames.Length == 1)
            {
                OcrManager.Instance.currentImageIndex = oldIndex;
                return false;
            }

            string[] oldImagePaths = null;
            string[] oldImagePathsForTitle = null;

            if (0 < imagePaths.Count)
            {
                // Copies of the current arrays are kept so that a failed draw can restore them.
                oldImagePaths = OcrManager.Instance.imagePaths != null ? OcrManager.Instance.imagePaths.Clone() as string[] : null;
                oldImagePathsForTitle = OcrManager.Instance.imagePathsForTitle != null ? OcrManager.Instance.imagePathsForTitle.Clone() as string[] : null;

                OcrManager.Instance.imagePaths = new string[imagePaths.Count];
                OcrManager.Instance.imagePathsForTitle = new string[imagePathsForTitle.Count];

                // 교체
                int newImageIndex = 0;
                for(int i=0; i < imagePaths.Count; ++i)
                {
                    OcrManager.Instance.imagePaths[newImageIndex] = imagePaths[i];
                    OcrManager.Instance.imagePathsForTitle[newImageIndex] = imagePathsForTitle[i];
                    newImageIndex++;
                }
            }
            else
            {
                HocrApp.Framework.WarningMessage(HocrApp.StringManager.GetString("IDS_InvalidFormat"), "");
                OcrManager.Instance.currentImageIndex = oldIndex;
                return false;
            }
            
            // Thumbnail List clear
            HocrViewManager.Instance.MainView.ThumbnailCtrl.Clear();
            // Thumbnails are labeled from 1 in load order, with the original path for the title
            // and the converted path for the image.
            for (int i = 0; i < imagePaths.Count; ++i)
            {
                HocrViewManager.Instance.MainView.ThumbnailCtrl.AddThumbnail(
                    imagePathsForTitle[i],
                    imagePaths[i],
                    (i + 1).ToString());
            }

            // The extra cross thumbnail is added only while fewer than MaxImageCount images are
            // loaded.
            if (imagePaths.Count < OcrManager.MaxImageCount)
            {
                HocrViewManager.Instance.MainView.ThumbnailCtrl.AddCrossThumbnail();
            }

            // 초기화
            HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = 0;
            HocrViewManager.Instance.MainView.ThumbnailCtrl.FocusSelectedItem();
            // Every rotation slot up to MaxImageCount is reset, not only the ones now in use.
            for (int i=0; i < OcrManager.MaxImageCount; ++i)
            {
                HocrViewManager.Instance.RotateAngles[i] = 0;
            }

            // image 표시
            if (false == (HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex])))
            {
                // Puts back the index and the arrays saved before replacement.
                OcrManager.Instance.currentImageIndex = oldIndex;
                OcrManager.Instance.imagePaths = oldImagePaths;
                OcrManager.Instance.imagePathsForTitle = oldImagePathsForTitle;
                return false;
            }

            // The caption and ImageFileName come from the original path, not from the converted
            // JPEG.
            string filePath = Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]);
            OcrManager.Instance.ImageFileName = Path.GetFileNameWithoutExtension(filePath);

            // 변환 정보 초기화
            OcrManager.Instance.RecentConvertLanguage = null;

            // Recorded conversion data is cleared for every slot, because the image set has
            // changed.
            for (int i = 0; i < OcrManager.MaxImageCount; ++i)
            {
                if (OcrManager.Instance.RecentConvertImagePaths != null) OcrManager.Instance.RecentConvertImagePaths[i] = string.Empty;
                OcrManager.Instance.RecentConvertRotationTypes[i] = OcrManager.ImageRotationType.OriginalType;
            }

            HocrViewManager.Instance.MainView.ImageView.IsScaleDirty = false;
            HocrApp.Instance.SetFrameCaption(filePath, Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));
            HocrApp.Framework.Update();
            HocrApp.Instance.FrameWindow.Focus(); // single click을 통해서 give focus 되지 않을시 keyboard focus를 잡아준다
            
            // 경고 메세지
            if (OcrManager.MaxImageCount < pathNames.Length)
            {
                // Shown after a successful open whenever more paths were passed than
                // MaxImageCount.
                HocrApp.Framework.WarningMessage(string.Format(HocrApp.StringManager.GetFormatString("IDS_OcrMaxOpenImageCount"), OcrManager.MaxImageCount), "");
            }
                
            return true;
        }

        /// <summary>
        /// 이미지 추가
        /// </summary>
        /// <param name="pathNames"></param>
        /// <returns></returns>
        public bool AddImage(string[] pathNames)
        {
            // Appends new images after the loaded ones and returns true only when the last
            // appended image is drawn.
            if (pathNames == null || pathNames.Length <= 0) return false;

            // 파일 존재 확인
            if (!File.Exists(pathNames[pathNames.Length - 1]))
            {
                // Only the last path is checked for existence before any work is done.
                HocrApp.Framework.WarningMessage(HocrApp.StringManager.GetString("IDS_ClipartNotFound"), "");
                return false;
            }

            bool isRedundent = false;
            string newPath = null;

            // imagePaths
            List<string> imagePaths = new List<string>();
            List<string> imagePathsForTitle = new List<string>();

            for (int i = 0; i < pathNames.Length; ++i)
            {
                int j = 0;
                // A path that exactly equals an already loaded original path counts as a duplicate
                // and is never converted.
                for (; j < OcrManager.Instance.imagePathsForTitle.Length; ++j)
                {
                    if (OcrManager.Instance.imagePathsForTitle[j] == pathNames[i]) break;
                }

                // 중복 체크
                if (j < OcrManager.Instance.imagePathsForTitle.Length)
                {
                    isRedundent = true;
                }
                else
                {
                    newPath = OcrUtil.CreateResizedJpegImageFile(HocrApp.ControlEngine, pathNames[i]);
                    if (!String.IsNullOrEmpty(newPath))
                    {
                        imagePaths.Add(newPath);
                        imagePathsForTitle.Add(pathNames[i]);
                    }

                    // Conversion stops once the new and existing images together reach
                    // MaxImageCount; were the limit five with three loaded, two successful
                    // conversions end the loop.
                    if (imagePaths.Count + OcrManager.Instance.imagePaths.Length == OcrManager.MaxImageCount) break;
                }
            }

            // A single new path that fails conversion returns false silently; a lone duplicate
            // instead falls through to the empty-list warning below.
            if (pathNames.Length == 1 && String.IsNullOrEmpty(newPath) && !isRedundent)
            {
                return false;
            }

            // 기존 초기화
            string[] oldImagePaths = null;
            string[] oldImagePathsForTitle = null;

            int oldIndex = OcrManager.Instance.currentImageIndex;

            if (0 < imagePaths.Count)
            {
                oldImagePaths = OcrManager.Instance.imagePaths != null ? OcrManager.Instance.imagePaths.Clone() as string[] : null;
                oldImagePathsForTitle = OcrManager.Instance.imagePathsForTitle != null ? OcrManager.Instance.imagePathsForTitle.Clone() as string[] : null;

                // The new arrays hold the old entries first, then the new ones in the order given.
                OcrManager.Instance.imagePaths = new string[oldImagePaths.Length + imagePaths.Count];
                OcrManager.Instance.imagePathsForTitle = new string[oldImagePathsForTitle.Length + imagePathsForTitle.Count];
        
                int newImageIndex = 0;
                for (int i = 0; i < oldImagePaths.Length; ++i)
                {
                    OcrManager.Instance.imagePaths[newImageIndex] = oldImagePaths[i];
                    OcrManager.Instance.imagePathsForTitle[newImageIndex] = oldImagePathsForTitle[i];
                    newImageIndex++;
                }

                for (int i = 0; i < imagePaths.Count; ++i)
                {
                    OcrManager.Instance.imagePaths[newImageIndex] = imagePaths[i];
                    OcrManager.Instance.imagePathsForTitle[newImageIndex] = imagePathsForTitle[i];
                    newImageIndex++;
                }

                // The last appended image becomes current, so it is the one drawn and selected.
                OcrManager.Instance.currentImageIndex = OcrManager.Instance.imagePaths.Length - 1;
            }
            else
            {
                HocrApp.Framework.WarningMessage(HocrApp.StringManager.GetString("IDS_NotLoadPictureMsg"), "");
                return false;
            }

            // 현황판 
            int index = oldImagePaths.Length;
            for (int i = 0; i < imagePaths.Count; ++i)
            {
                HocrViewManager.Instance.MainView.ThumbnailCtrl.AddThumbnail(
                                    imagePathsForTitle[i],
                                    imagePaths[i],
                                    (++index).ToString());
            }

            if (OcrManager.Instance.imagePaths.Length < OcrManager.MaxImageCount)
            {
                HocrViewManager.Instance.MainView.ThumbnailCtrl.AddCrossThumbnail();
            }

            // 회전정보 초기화
            for (int i = oldImagePaths.Length; i < OcrManager.MaxImageCount; ++i)
            {
                // Only slots from the old count upward are reset, so images already loaded keep
                // their rotation.
                HocrViewManager.Instance.RotateAngles[i] = 0;
            }

            // image 표시
            if (false == (HocrViewManager.Instance.MainView.ImageView.DrawImage(OcrManager.Instance.imagePaths[OcrManager.Instance.currentImageIndex])))
            {
                OcrManager.Instance.currentImageIndex = oldIndex;
                OcrManager.Instance.imagePaths = oldImagePaths;
                OcrManager.Instance.imagePathsForTitle = oldImagePathsForTitle;
                return false;
            }
            else
            {
                HocrViewManager.Instance.MainView.ThumbnailCtrl.SelectedIndex = OcrManager.Instance.currentImageIndex;
                HocrViewManager.Instance.MainView.ThumbnailCtrl.FocusSelectedItem();
                string filePath = Path.GetFileName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]);
                OcrManager.Instance.ImageFileName = Path.GetFileNameWithoutExtension(filePath);

                // 변환 정보 초기화
                OcrManager.Instance.RecentConvertLanguage = null;

                for (int i = 0; i < OcrManager.MaxImageCount; ++i)
                {
                    if (OcrManager.Instance.RecentConvertImagePaths != null) OcrManager.Instance.RecentConvertImagePaths[i] = string.Empty;
                    OcrManager.Instance.RecentConvertRotationTypes[i] = OcrManager.ImageRotationType.OriginalType;
                }

                HocrViewManager.Instance.MainView.ImageView.IsScaleDirty = false;
                HocrApp.Instance.SetFrameCaption(filePath, Path.GetDirectoryName(OcrManager.Instance.imagePathsForTitle[OcrManager.Instance.currentImageIndex]));
                HocrApp.Framework.Update();

                HocrApp.Instance.FrameWindow.Focus(); // single click을 통해서 give focus 되지 않을시 keyboard focus를 잡아준다
            }

            // 경고 메세지
            if (OcrManager.MaxImageCount < pathNames.Length + oldImagePaths.Length)
            {
                // The limit check counts every passed path, duplicates included, plus the old
                // count; when the limit is not exceeded but some paths were skipped or failed, the
                // other message shows instead.
                HocrApp.Framework.WarningMessage(string.Format(HocrApp.StringManager.GetFormatString("IDS_OcrMaxOpenImageCount"), OcrManager.MaxImageCount), "");
            }
            else if (imagePaths.Count < pathNames.Length)
            {
                HocrApp.Framework.WarningMessage(HocrApp.StringManager.GetString("IDS_NotLoadPictureMsg"), "");
            }

            return true;
        }

        private static HocrManager s_Instance = null;

        /// <summary>
        /// Created on first access and reused afterward.
        /// </summary>
        public static HocrManager Instance
        {
            get
            {
                if (s_Instance == null)
                    s_Instance = new HocrManager();
                return s_Instance;
            }
        }
    }
}
