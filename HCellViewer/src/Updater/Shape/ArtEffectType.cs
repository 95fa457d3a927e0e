namespace Hcl.Plotter
{
    /// <summary>
    /// Artistic effects of a picture, as the engine stores them in the picture's art effect set.
    /// </summary>
    internal enum ArtEffectType : uint
    {
        IEA_ArtEffectType_GaussianBlur = 1,
        IEA_ArtEffectType_CraytonSketch,
        IEA_ArtEffectType_ColoredPencil,
        IEA_ArtEffectType_FilmGrain,
        IEA_ArtEffectType_PatchWork,
        IEA_ArtEffectType_Scaling,
        IEA_ArtEffectType_Seascape,
        IEA_ArtEffectType_Smudge,
        IEA_ArtEffectType_GlowingEdges,
        IEA_ArtEffectType_TexturedBrush,
        IEA_ArtEffectType_Poster,
        IEA_ArtEffectType_Watercolor,
        IEA_ArtEffectType_PencilSketch,
        IEA_ArtEffectType_Cutout,
    }
}
