/*
 * Picture commands map a dialog, button or list selection to an action on the current frame,
 * usually by filling a TalretecParameterSet with numeric keys, running ExecuteSetAction with
 * ActionId, and then disposing the set. List actors change behaviour only through overridden
 * hooks: OnGetGroupIndex turns a control id into a group, OnGetActionId picks the action,
 * OnGetParameterSet builds the parameters, or a ParameterType set in the constructor leaves the
 * parameter building to the base class. Property and effect dialog actors only set the tab and
 * zone fields that their workspace base class reads. Many classes are empty and behave exactly
 * like the base class they name.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.UI;
using Talretec.Office.Dlg;
using BrineVo;
using BrineVo;
using BriraTor;
using System.Text;
using System.Windows.Controls;
using ParameterType = HclAppModule.ParameterType;

namespace Hcl.Actor.Picture
{
    internal class ChangePictureDlgActor : HclFrameActor
    {
        /// <summary>
        /// Always returns false, even after the picture has been changed.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            // Without an open frame the method returns before any dialog is created, so there is
            // nothing to dispose.
            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            // The dialog is created here and disposed further down whether or not the user
            // confirms it.
            var dlg = new Hcl.FileDialog.HclImageFileOpenDialog(AlbeNia.ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, HclApp.Framework);
            dlg.SetTitle(HclApp.StringManager.GetString("IDS_ChangePictureDlg"));
            dlg.SetFilter(Talretec.Office.Util.ImageFilterUtil.GetLoadedImageFilter(HclApp.StringManager));

            // Nothing is executed unless ShowDialog returns true, so cancelling only disposes the
            // dialog.
            if (dlg.ShowDialog(frame.GetWindowHandle()))
            {
                var path = dlg.GetPathName(0);

                // Only the first chosen path is used, even if the dialog returns several.
                TalretecParameterSet changePictureSet = new(SetId);
                TalretecParameterArray array = new(1);
                array.SetString(0, path);
                // 0x7000 is 28672, the same item key the picture insert actors use for their path
                // array.
                changePictureSet.SetItemArray(0x7000, array);
                frame.ExecuteSetAction(ActionId, changePictureSet);

                changePictureSet.Dispose();
            }

            // Disposal happens after the action has run, because the path was read from the dialog
            // inside the branch above.
            dlg.Dispose();
            dlg = null;

            return false;
        }
    }
    /// <summary>
    /// Adds no code and runs exactly as HclParamActor does, under its own class name.
    /// </summary>
    internal class OriginPictureActor : HclParamActor
    {
    }
    internal class PictureObjectPropertyDlgActor : Hcl.Actor.Shape.ObjectPropertyWorkspaceBaseActor
    {
        /// <summary>
        /// Opens the object property workspace on tab 4 with no zone and no detail tab; the effect
        /// and art effect dialog actors below use the same tab but name a zone.
        /// </summary>
        public PictureObjectPropertyDlgActor()
        {
            TabIndex = 4;
            ZoneId = "";
            DetailTabId = "";
            DetailTabIndex = -1;

        }
    }

    internal class PictureBorderStyleListActor : HclSelectEditableActor
    {
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // The list index is passed through unchanged as the border style.
            TalretecParameterSet set = new(SetId);
            // 0x7001 is 28673, the key just after the path key 0x7000.
            set.SetUInt(0x7001, 9, itemIndex);
            return set;
        }
    }

    internal class PictureCompressDlgActor : HclDlgActor
    {
    }

    internal class PictureBorderStyleNoneActor : HclParamActor
    {
    }

    /// <summary>
    /// This actor and the option dialog actors that follow reuse the shape versions unchanged.
    /// </summary>
    internal class PictureGlowListActor : Hcl.Actor.Shape.ShapeGlowListActor
    {
    }

    internal class PictureShadowOptionDlgActor : Hcl.Actor.Shape.ShapeShadowOptionDlgActor
    {
    }

    internal class PictureReflectionOptionDlgActor : Hcl.Actor.Shape.ShapeReflectionOptionDlgActor
    {
    }

    internal class PictureGlowOptionDlgActor : Hcl.Actor.Shape.ShapeGlowOptionDlgActor
    {
    }

    internal class PictureSoftEdgeOptionDlgActor : Hcl.Actor.Shape.ShapeSoftEdgeOptionDlgActor
    {
    }

    internal class PictureBevelOptionDlgActor : Hcl.Actor.Shape.ShapeBevelOptionDlgActor
    {
    }

    internal class PictureRotation3DOptionDlgActor : Hcl.Actor.Shape.ShapeRotation3DOptionDlgActor
    {
    }

    internal class PictureRecolorListActor : HclSelectEditableActor
    {
        public PictureRecolorListActor()
        {
            // Group 1 gets its parameters from the base class, which builds them from this
            // ParameterType; group 0 never reaches it.
            ParameterType = ParameterType.PictureRecolorIndex;
        }
        protected override int OnGetGroupIndex(string id)
        {
            // Only the two known ids give a group, and any other id gives -1.
            return id switch
            {
                "IDC_Default" => 0,
                "IDC_Duotone" => 1,
                _ => -1,
            };
        }

        /// <summary>
        /// Group 0 sends no parameters; its items map to separate actions in OnGetActionId.
        /// </summary>
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (groupIndex == 0)
            {
                return null;
            }

            return base.OnGetParameterSet(groupIndex, itemIndex);
        }
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // Example: item 1 of group 0 runs action 45555 with no parameter set, while any item
            // of group 1 runs 45556.
            if (groupIndex == 0)
            {
                // Within group 0, items 1 and 2 map to actions out of numeric order, and any other
                // item gives -1.
                return itemIndex switch
                {
                    0 => 45553,
                    1 => 45555,
                    2 => 45554,
                    _ => -1,
                };
            }

            // Every group other than 0 shares one action and gets its parameters from the base
            // class.
            return 45556;
        }
    }

    internal class RecolorNoneActor : HclParamActor
    {
    }

    internal class PictureOtherColorListActor : ColorPickerActor
    {
        /// <summary>
        /// The only difference from ColorPickerActor is the property key passed to its constructor.
        /// </summary>
        public PictureOtherColorListActor() :
            base(HclAppProperty.Key.PICTURE_PRE)
        {
        }
    }

    internal class RepaintTransparentActor : HclParamActor
    {
    }

    internal class PictureBrightnessListActor : HclSelectEditableActor
    {
        public PictureBrightnessListActor()
        {
            // No parameter hook is overridden, so the base class builds every parameter from this
            // ParameterType and the group below.
            ParameterType = ParameterType.PictureCorrectioIndex;
        }
        protected override int OnGetGroupIndex(string id)
        {
            return id switch
            {
                "IDC_Light" => 0,
                "IDC_Dark" => 1,
                _ => -1,
            };
        }
    }

    internal class BrightnessNoneActor : HclParamActor
    {
    }

    internal class PictureContrastListActor : HclSelectEditableActor
    {
        public PictureContrastListActor()
        {
            ParameterType = ParameterType.PictureBrightContrastIndex;
        }

        /// <summary>
        /// High and low contrast are groups 0 and 1, and any other id gives -1.
        /// </summary>
        protected override int OnGetGroupIndex(string id)
        {
            return id switch
            {
                "IDC_High" => 0,
                "IDC_Low" => 1,
                _ => -1,
            };
        }
    }

    internal class ContrastNoneActor : HclParamActor
    {
    }

    internal class PictureEffectOptionDlgActor : Hcl.Actor.Shape.ObjectPropertyWorkspaceBaseActor
    {
        public PictureEffectOptionDlgActor()
        {
            TabIndex = 4;
            // Opens the property workspace on tab 4 with the IDC_Correction zone.
            ZoneId = "IDC_Correction";
            DetailTabId = "";
            DetailTabIndex = -1;
        }
    }

    internal class PictureArtEffectZoneHeaderActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The button is needed only for its Id, which selects the filter below.
            if ((args.Sender as Talretec.Controls.Widgets.Button) is not Talretec.Controls.Widgets.Button button)
            {
                return false;
            }

            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            var uiHelper = frame.GetUIHelper();
            if (uiHelper == null)
            {
                return false;
            }

            // The set uses SetId, so the button sends the same kind of set as the art effect
            // lists.
            TalretecParameterSet set = new(SetId);
            // Buttons IDC_Effect1 to IDC_Effect5 map to filter types 0 to 4, and any other id
            // sends -1.
            var artisticFilterType = button.Id switch
            {
                "IDC_Effect1" => 0,
                "IDC_Effect2" => 1,
                "IDC_Effect3" => 2,
                "IDC_Effect4" => 3,
                "IDC_Effect5" => 4,
                _ => -1
            };
            // Key 28674 with type code 9 is also what both art effect list actors send, so a
            // header button and a list item with the same filter number give the same request.
            set.SetUInt(28674, 9, artisticFilterType);

            var ret = true;
            // The set was created just above, so the ExecuteAction branch here is never taken.
            if (set == null)
            {
                ret = frame.ExecuteAction(ActionId);
            }
            else
            {
                // The action's result is returned, so a failed filter is reported as false.
                ret = frame.ExecuteSetAction(ActionId, set);
                set.Dispose();
                set = null;
            }

            return ret;
        }

    }

    internal class PictureArtEffectListActor : HclSelectEditableActor
    {
        /// <summary>
        /// Number of art effect items; the last one, at index 14, needs an extra add-in.
        /// </summary>
        const int MAX_ART_EFFECT_NUM = 15;
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            if ((args.Sender as Talretec.Foundation.Interface.ITalretecSelectEditable) is not Talretec.Foundation.Interface.ITalretecSelectEditable selectEditable)
            {
                return false;
            }

            // The sender's id must map to a group; an id the base class does not recognise stops
            // the run here.
            if (OnGetGroupIndex(selectEditable.Id) == -1)
            {
                return false;
            }

            var selectedIndex = selectEditable.SelectedIndex;

            // Returning on -1 here is why OnGetParameterSet below needs no guard of its own.
            if (selectedIndex == -1)
            {
                return false;
            }

            // 마지막 아이템은 추가설치필요
            if ((selectedIndex == MAX_ART_EFFECT_NUM - 1) &&
                !Talretec.Util.InternalAddin.TalretecExistInternalAddin(string.Format("{0}HCM.dll", Talretec.Controls.Manager.PathManager.ExeDir)))
            {
                // When HCM.dll is not in the program directory, the download is requested and
                // false is returned, so the base run never applies effect 14.
                Talretec.Util.InternalAddin.TalretecDownloadInternalAddin("IDS_PictureArtEffect15");
                return false;
            }

            // Every earlier check has passed, so the base class now picks the action and
            // parameters through the hooks.
            return base.OnRun(args);
        }
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // The group index is ignored, and the selected item number is sent directly as the
            // filter type.
            TalretecParameterSet set = new(SetId);
            set.SetUInt(28674, 9, itemIndex);
            return set;
        }

    }

    internal class PictureArtEffectPresetListActor : PictureArtEffectListActor
    {
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // With nothing selected, -1 is returned, and no action is chosen.
            if (itemIndex == -1)
            {
                return -1;
            }


            // Item 0 is "None" and runs its own action with no parameters; every other item is
            // shifted down by one, so item 1 sends filter 0.
            if (itemIndex == 0)
            {
                return 45651;
            }

            // Every item from 1 onward uses the actor's own ActionId.
            return ActionId;
        }
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            if (itemIndex == 0) //None
            {
                return null;
            }


            // Example: item 5 sends filter type 4.
            itemIndex = itemIndex - 1;
            TalretecParameterSet set = new(SetId);
            set.SetUInt(28674, 9, itemIndex);
            return set;
        }
    }

    internal class PictureSharpenSoftenPresetListActor : HclSelectEditableActor
    {
        public PictureSharpenSoftenPresetListActor()
        {
            // Like the three preset lists that follow, only the ParameterType is set and the base
            // class does the rest.
            ParameterType = ParameterType.PictureSharpenSoftenPreset;
        }
    }

    internal class PictureLuminancePresetListActor : HclSelectEditableActor
    {
        public PictureLuminancePresetListActor()
        {
            ParameterType = ParameterType.PictureLuminancePreset;
        }
    }

    internal class PictureSaturationPresetListActor : HclSelectEditableActor
    {
        public PictureSaturationPresetListActor()
        {
            ParameterType = ParameterType.PictureSaturationPreset;
        }
    }

    internal class PictureColorTemperaturePresetListActor : HclSelectEditableActor
    {
        public PictureColorTemperaturePresetListActor()
        {
            ParameterType = ParameterType.PictureColorTemperaturePreset;
        }
    }

    internal class PictureRepaintPresetListActor : HclSelectEditableActor
    {
        public PictureRepaintPresetListActor()
        {
            ParameterType = ParameterType.PictureRepaintPreset;
        }
        protected override int OnGetActionId(int groupIndex, int itemIndex)
        {
            // Items 4 to 6 share one action; from item 7 onward the shared action is used and the
            // parameter builder below works in group 1.
            return itemIndex switch
            {
                0 => 45559,
                1 => 45553,
                2 => 45554,
                3 => 45558,
                4 or 5 or 6 => 45583,
                _ => 45556,
            };
        }
        protected override TalretecParameterSet OnGetParameterSet(int groupIndex, int itemIndex)
        {
            // Items 0 to 6 go to group 0 unchanged; later items are rebased, so item 9 becomes
            // group 1, item 2.
            if (0 <= itemIndex && itemIndex < 7)
            {
                // The group passed in is ignored; position in the single flat list decides the
                // group.
                groupIndex = 0;
                return base.OnGetParameterSet(groupIndex, itemIndex);
            }
            groupIndex = 1;
            // Example: item 7 becomes group 1, item 0.
            itemIndex -= 7;
            return base.OnGetParameterSet(groupIndex, itemIndex);
        }
    }

    internal class ArtEffectNoneActor : HclParamActor
    {
    }

    internal class ArtEffectDlgActor : Hcl.Actor.Shape.ObjectPropertyWorkspaceBaseActor
    {
        public ArtEffectDlgActor()
        {
            TabIndex = 4;
            // Opens the property workspace on tab 4 with the IDC_Effect zone.
            ZoneId = "IDC_Effect";
            DetailTabId = "";
            DetailTabIndex = -1;
        }
    }

    // 사진 자르기
    internal class EditPicHanPhotoActor : HclParamActor
    {
    }

    internal class PictureCropActor : HclParamActor
    {
    }

    internal class ImagePathCropActor : HclParamActor
    {
    }



    internal class ResetPictureSizeActor : Hcl.Actor.Shape.PictureSetOriginSizeActor
    {
        /// <summary>
        /// This replaces the base class run entirely and always sends the reset request.
        /// </summary>
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // The sender must be a button; any other sender gives false and nothing is executed.
            if ((args.Sender as Talretec.Controls.Widgets.Button) is not Talretec.Controls.Widgets.Button button)
            {
                return false;
            }

            var frame = HclApp.Instance.Current;
            if (frame == null)
            {
                return false;
            }

            TalretecParameterSet set = new(SetId);
            // Asks for a reset to the original size with value 1 rather than opening the base
            // dialog.
            set.SetUInt(0xa010, 6, 1);
            // Unlike the dialog actors above, the result of the action is returned to the caller.
            bool ret = frame.ExecuteSetAction(ActionId, set);
            set.Dispose();
            set = null;

            return ret;
        }
    }
}
