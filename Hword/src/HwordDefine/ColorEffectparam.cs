namespace HwordDefine
{
    /// <summary>
    /// First item id of the effects inside a colour-effect list set.
    /// </summary>
    public enum ColorEffectparam
    {
        COLOR_EFFECT_FIRST_PARAM = 0x10,
    }
}
