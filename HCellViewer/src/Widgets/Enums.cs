/*
 * Enumerations for quote style, column data format, layout kind, separator and view mode; only
 * DelimiterType uses powers of two.
 */
namespace Hcl.Widgets
{
    public enum BunchType
    {
        DoubleQuote = 0,
        SingleQuote = 1,
        None = 2,
    }

    public enum DataFormatType
    {
        Standard = 0,
        String = 1,
        Date = 2,
        Except = 3,
    }

    public enum DataType
    {
        Delimited = 0,
        FixedWidth = 1,
    }

    public enum DelimiterType
    {
        /// <summary>
        /// Each value is a distinct power of two, so combinations such as Tab | Comma give 5
        /// without colliding with any single separator.
        /// </summary>
        Tab = 1,
        Semicolon = 2,
        Comma = 4,
        Space = 8,
        Etc = 16,
    }

    public enum ViewMode
    {
        Base = 0,
        Delimited = 1,
        FixedWidth = 2,
        SetDataFormat = 3,
    }
}
