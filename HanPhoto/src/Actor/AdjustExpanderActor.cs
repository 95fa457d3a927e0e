using System;
using System.Collections.Generic;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;

namespace HanPhoto.Actor
{
    class AdjustExpanderActor : IActor
    {
        #region IActor 멤버

        public bool Run(RunEventArgs args)
        {
            Expander expander = args.Sender as Expander;
            // The expander id must be a member name of ExpanderId, otherwise Enum.Parse throws.
            ExpanderId id = (ExpanderId)Enum.Parse(typeof(ExpanderId), expander.Id);
            List list = expander.Child as List;

            HanPhotoSimpleAdjust hanPhotoSimpleAdjust = new HanPhotoSimpleAdjust();
            int stepValue = hanPhotoSimpleAdjust.GetStepValue((int)id);

            // The stored adjustment is loaded after the step value has been read and before the
            // view is updated.
            hanPhotoSimpleAdjust.LoadSimpleAdjust();

            if (!CommandTypeUtil.IsPrevious(args.CommandType))
            {
                // command info 에 CommandType.None이 초기로 없고
                // 컨트롤에 binding된 한에서는 목록의 어디를 눌러도 열림으로 되어 있는
                // 모든 목록을 처음 로딩시에 CommandType.None 을 딱 한번 일으킨다.
                if ((args.CommandType == CommandType.None) && expander.IsExpand)
                {
                    // 펼침 이벤트
                    expander.IsChecked = true;
                }
            }

            hanPhotoSimpleAdjust.ProgressAdjustView((int)id, stepValue, expander.IsChecked);
            return true;
        }

        #endregion

        #region IDisposable 멤버

        public void Dispose()
        {
        }

        #endregion
    }
}
