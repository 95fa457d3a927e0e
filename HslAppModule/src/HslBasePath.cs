/*
 * Declares a public, empty parameterless constructor for HslBasePath.
 */
namespace HslAppModule
{
    public partial class HslBasePath
    {
        public HslBasePath() { }
    }
}
