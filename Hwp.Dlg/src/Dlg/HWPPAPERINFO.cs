namespace Hwp.Dlg
{
    /// <summary>
    /// A paper of the engine's paper list, or the layout the page setup dialog edits: sizes and
    /// margins in HWP units. Int32.MaxValue marks a size or margin that differs over the
    /// selection ("don't care"), -1 a direction or gutter type that does.
    /// </summary>
    public sealed class HWPPAPERINFO
    {
        public string name;
        public int pagewid;
        public int pagelen;
        public int landscape;
        public int guttertype;
        public int topmargin;
        public int bottommargin;
        public int leftmargin;
        public int rightmargin;
        public int headerlen;
        public int footerlen;
        public int gutterlen;
    }
}
