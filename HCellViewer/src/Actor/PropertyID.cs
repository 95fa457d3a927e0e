namespace Hcl.Actor
{
    /// <summary>
    /// Item ids of the object transform and brush values (crop, size ratio, rotation, art type, tile style) in the engine's parameter sets.
    /// </summary>
    internal static class PropertyID
    {
        public const int TRANS_ANGLE = 28673;
        public const int TRANS_ARTTYPE = 28674;
        public const int TRANS_CONTENSELOWERHEIGHT = 28675;
        public const int TRANS_CONTENSRIGHTWIDTH = 28676;
        public const int TRANS_CONTENTSEVIEWHEIGHT = 28677;
        public const int TRANS_CONTENTSEWIDTH = 28678;
        public const int TRANS_CONTENTSLEFTWIDTH = 28679;
        public const int TRANS_CONTENTSTOPHEIGHT = 28680;
        public const int TRANS_HEIGHTRATIO = 28681;
        public const int TRANS_LINEAR = 28682;
        public const int TRANS_LOCKASPECTRATIO = 28683;
        public const int TRANS_ROTATION = 28684;
        public const int TRANS_TILESTYLE = 28685;
        public const int TRANS_WIDTHRATIO = 28686;
    }
}
