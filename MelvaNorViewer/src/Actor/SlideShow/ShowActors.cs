/*
 * Declares four slide-show actor types with empty bodies, so each behaves exactly as HslActor and
 * adds no state or overrides.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;

namespace Hsl.Actor.SlideShow
{
    /// <summary>
    /// 다음감추기슬라이드
    /// </summary>
    class ShowNextHidePageActor : HslActor
    {
        
    }

    /// <summary>
    /// 트레이윈도우
    /// </summary>
    class ShowTrayWindowActor : HslActor
    {
        
    }


    class ShowSlideShowPopupMenuActor : HslActor
    {

    }

    /// <summary>
    /// 화면교체도우미
    /// </summary>
    class ShowChangeDisplayActor : HslActor
    {
        
    }

}
