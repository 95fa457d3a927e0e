namespace HwordDefine
{
    /// <summary>
    /// Ids of the colour parameter sets and of their items.
    /// </summary>
    public enum Param
    {
        HPARAMSET_COLOR = 0x1000,
        HPARAMSET_COLOR_EFFECT = 0x1001,
        HPARAM_ColorType = 1,
        HPARAM_ColorValue = 2,
        HPARAM_ColorEffectList = 3,
        HPARAM_ColorEffectType = 4,
        HPARAM_ColorEffectValue = 5,
    }
}
