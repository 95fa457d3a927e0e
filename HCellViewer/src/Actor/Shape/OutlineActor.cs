/*
 * Keeps the outline colour property in step with outline commands. OutlineEmptyActor clears the
 * stored OUTLINE_COLOR after a successful no-outline command. OutlineColorActor binds a colour
 * button to that key and finds which button's colour to read, and OutlineColorListActor binds a
 * colour picker to the same key.
 */
using Hcl.Actor;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using System;
using SetID = BriraTor.HccParameterSet.ID;
namespace Hcl.Actor.Shape
{
    class OutlineEmptyActor : Hcl.Actor.HclParamActor
    {
        //! 윤곽선 없음을 시전하고 윤곽선색 버튼이 동기화가 되도록 처리하기 위한 액터
        protected override bool OnExecute(BriraTor.TalretecParameterSet set)
        {
            bool result = base.OnExecute(set);
            // A failed command leaves the stored colour unchanged; on success the colour is set to
            // null.
            if (result)
                HclApp.Instance.AppProperty.SetProperty(HclAppProperty.Key.OUTLINE_COLOR, null);
            return result;
        }
    }
    class OutlineColorActor : Hcl.Actor.ColorButtonActor
    {
        public OutlineColorActor()
            : base(HclAppProperty.Key.OUTLINE_COLOR, "OutlineEmpty")
        {

        }
        /// <summary>
        /// A ColorButton sender is used directly. Otherwise IDS_ShapeOutline is searched in the
        /// picture tool box when the selected object type is 2, in the shape tool box for text
        /// boxes, and in the whole frame window for anything else. No button, or no document proxy,
        /// gives null.
        /// </summary>
        protected override ColorInfo OnGetColorInfo(object sender)
        {
            ColorButton widget = null;
            if (sender is ColorButton)
                widget = sender as ColorButton;
            else
            {
                HclAppModule.HclDocProxy hclDocProxy = HclApp.Instance.Current.DocProxy;
                if (null == hclDocProxy)
                    return null;
                if (hclDocProxy.GetSelectedObjectType() == 2)
                {
                    widget = ((HclApp.Instance.Current.FrameWindow.Find("IDC_PictureToolBox", true)) as ToolBox).Find("IDS_ShapeOutline", true) as ColorButton;
                }
                else if (hclDocProxy.GetSelectedObjectType() == (int)Hcl.Updater.Format.HclObjType.OBJ_TEXTBOX)
                {
                    widget = ((HclApp.Instance.Current.FrameWindow.Find("IDC_ShapeToolBox", true)) as ToolBox).Find("IDS_ShapeOutline", true) as ColorButton;
                }
                else
                {
                    widget = HclApp.Instance.Current.FrameWindow.Find("IDS_ShapeOutline", true) as ColorButton;
                }
            }
            if (null == widget)
                return null;
            return widget.ColorInfo;
        }
    }
    class OutlineColorListActor : Hcl.Actor.ColorPickerActor
    {
        public OutlineColorListActor()
           : base(HclAppProperty.Key.OUTLINE_COLOR)
        {

        }
    }
}
