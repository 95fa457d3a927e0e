/*
 * Fills an owner-drawn list with preset thumbnails for the current picture. Thumbnails are
 * rendered through the frame, and each one is cached in HclApp.ImageManager by image id, action id
 * and item index. OnUpdate asks the UIHelper for the thumbnail size and the image id. When a full
 * cached set exists for that image, it rebuilds the list from the cache; otherwise it falls back
 * to base.OnUpdate. Subclasses set only the item count, and OnUpdate requires the cached set to
 * match it exactly.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;
using System;
using System.Collections.Generic;
using Talretec.Util;
using HclAppModule;

namespace Hcl.Updater.Picture
{
    using Data = Talretec.Controls.Data;
    internal class PictureEffectPresetListUpdater : HclListOwnerDrawUpdater
    {
        /// <summary>
        /// Image id that the current thumbnails belong to. OnGetDrawItem files every new bitmap
        /// under it, and OnUpdate assigns it before each base.OnUpdate call that follows a
        /// successful info query.
        /// </summary>
        private string targetImageUniqueID;

        public PictureEffectPresetListUpdater()
        {
            // Default thumbnail size is 60 by 60, replaced by the size the helper reports on each
            // successful update.
            ImageWidth = 60;
            ImageHeight = 60;
        }

        /// <summary>
        /// Zero items here; each preset subclass in this set returns its own fixed count.
        /// </summary>
        protected override int OnGetItemCount(string id)
        {

            return 0;
        }

        protected override int OnGetGroupIndex(string id)
        {
            return 0;
        }

        protected override int OnGetSelectedIndex(string id)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return -1;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return -1;

            // The helper is asked per ActionId, so lists sharing one helper each read their own
            // selection.
            return uiHelper.GetPictureEffectPresetIndex(ActionId);
        }

        protected override IntPtr OnGetDrawItem(int groupIndex, int itemIndex, int etcInfo = 0)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return IntPtr.Zero;

            IntPtr bitmap = IntPtr.Zero;

            // With ApplyDPI, each axis is converted from DIP to pixels before rendering; otherwise
            // ImageWidth and ImageHeight are passed as they are.
            if(ApplyDPI)
            {
                bitmap = frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, (int)CoordinateUtil.DipToPixel(ImageWidth, true), (int)CoordinateUtil.DipToPixel(ImageHeight, false), true, etcInfo);
            }else
            {
                bitmap = frame.GetOwnerDrawItem(OnGetActionId(), groupIndex, itemIndex, ImageWidth, ImageHeight, true, etcInfo);
            }

            // Only non-zero handles are wrapped and cached. A zero handle is still returned to the
            // caller.
            if (bitmap != IntPtr.Zero)
            {
                Talretec.Controls.Manager.ImageManager imageManager = HclApp.ImageManager;

                Talretec.Controls.Image hcImage = Talretec.Controls.Image.CreateFromHBitmap(HclApp.ControlEngine, bitmap);

                imageManager.OwnerDrawImageEffectThumbnail.AddImageEffectThumbnail(targetImageUniqueID, OnGetActionId(), itemIndex, hcImage);
            }

            return bitmap;
        }

        protected override void OnUpdate(Widget widget, int flag)
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return;

            UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return;

            List list = widget as List;
            if (list == null) return;

            int width = 0;
            int height = 0;
            string newImageUniqueID = "";

            // When the helper has no item info, the stored size and id stay as they were and the
            // base update runs.
            if (uiHelper.GetPictureEffectPresetItemInfo(ref width, ref height, ref newImageUniqueID) == false)
            {
                base.OnUpdate(widget, flag);
                return;
            }

            // Same image as before: a zero or changed size clears the list and re-renders at the
            // new size. For example, going from 60x60 to 80x80 lands here, while an unchanged
            // non-zero size falls through to the cache path.
            if (string.IsNullOrEmpty(targetImageUniqueID) == false && targetImageUniqueID.Equals(newImageUniqueID))
            {
                if (width == 0 || width != ImageWidth || height == 0 || height != ImageHeight)
                {
                    if (list != null) list.Clear();
                    ImageWidth = width;
                    ImageHeight = height;
                    targetImageUniqueID = newImageUniqueID;

                    base.OnUpdate(widget, flag);

                    return;
                }
            }

            if (list != null) list.Clear();
            ImageWidth = width;
            ImageHeight = height;
            targetImageUniqueID = newImageUniqueID;

            
            // Looks up the cache under the new id and this list's action id. A found set is used
            // only when it holds exactly OnGetItemCount entries; otherwise the base update renders
            // afresh.
            Dictionary<int, Talretec.Controls.Image> imageSet = HclApp.ImageManager.OwnerDrawImageEffectThumbnail.GetImageEffectThumbnailSet(newImageUniqueID, OnGetActionId());

            if (imageSet == null)
            {
                base.OnUpdate(widget, flag);
                return;
            }

            int itemCount = OnGetItemCount(widget.Id);

            if (imageSet.Count != itemCount)
            {
                base.OnUpdate(widget, flag);
                return;
            }

            // Missing keys and null images are skipped, so the list can end up shorter than
            // itemCount.
            for (int i = 0; i < itemCount; i++)
            {
                // Preview 추가
                if (imageSet.ContainsKey(i))
                {
                    Talretec.Controls.Image ownerDrawImage = imageSet[i];

                    if (ownerDrawImage != null)
                    {
                        // Each list item gets Clone() of the cached image rather than the cached
                        // object itself, and takes its caption from group 0.
                        Data item = new Data(OnGetDrawItemCaption(0, i), (Talretec.Controls.Image)ownerDrawImage.Clone());
                        list.Add(item);
                    }
                }
            }

            // The selection is applied only after every item has been added.
            list.SelectedIndex = OnGetSelectedIndex(widget.Id);
        }
    }
}
