namespace Talretec.Controls.Native
{
    /// <summary>
    /// 단추 모양. 명령만 있으면 Normal, 팝업만 있으면 Combo, 둘 다 있으면 TwoPart.
    /// </summary>
    public enum ButtonStyle
    {
        Normal,
        Combo,
        TwoPart,
        BottomText,
        IconText,
        IconTextUnderline,
        Text
    }
}
