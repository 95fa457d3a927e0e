namespace HclAppModule
{
    /// <summary>
    /// The item ids of the shape action sets (shape type, shadow pattern and colour). Values follow declaration order.
    /// </summary>
    public enum ParameterSetActionID
    {
        ACT_AUTOSHAPE_TYPE,
        ACT_SHADOW_PATTERN,
        ACT_SHADOW_COLOR
    }
}
