// Stand-in for the shared native drawing libraries that the spreadsheet engine (HclEngine) hands
// to HclAppModule by pointer: the colour scheme and map of a document (the resource sites of the
// shape, UI, editor, table, chart and diagram engines are TalretecOfficeUtil's). They are opaque
// here.
namespace Talretec.Shape
{
    public struct ColorScheme { public int unused; }
    public struct ColorMap { public int unused; }
}
