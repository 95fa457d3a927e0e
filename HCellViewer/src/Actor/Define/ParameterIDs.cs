namespace Hcl.Define
{
    /// <summary>
    /// Item ids inside the engine's parameter sets, grouped by the set they belong to.
    /// </summary>
    internal static class ParameterIDs
    {
        /// <summary>
        /// Items of the object format set: text margins (in twips), alignment and direction.
        /// </summary>
        public static class Format
        {
            public const int MarginLeft = 1;
            public const int MarginTop = 2;
            public const int MarginRight = 3;
            public const int MarginBottom = 4;
            public const int MarginAuto = 5;
            public const int TextAlign = 6;
            public const int VertAlign = 7;
            public const int TextDirection = 8;
        }
    }
}
