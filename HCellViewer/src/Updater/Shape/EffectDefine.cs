namespace Hcl.Updater.Shape
{
    /// <summary>
    /// Set ids and item ids of the engine's shape effect parameter sets (glow, shadow, reflection, soft edge).
    /// </summary>
    internal enum EffectDefine
    {
        EFFECT_GLOW_TYPE = 1,
        EffGlowColorFormID,
        EffGlowAlphaPercent,
        EffGlowSize,
        EFFECT_REFLECTION_TYPE,
        EffReflectionEndAlphaPercent,
        EffReflectionEndPos,
        EffReflectionDistDist,
        EffReflectionBlurSize,
        EFFECT_OUTTER_SHADOW_TYPE,
        EffType,
        EffOuterColorFormID,
        EffOuterAlphaPercent,
        EffOuterBlurSize,
        SHADOWTYPE_ARBITRARY,
        EffOuterSize,
        EffOuterDistDist,
        EffOuterDistDirection,
        EFFECT_SOFT_EDGE_TYPE,
        EffSoftEdgeRad,
    }
}
