namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// A Symbol grid of one row (recently used symbols).
    /// </summary>
    public class HorizSymbol : Symbol
    {
        public HorizSymbol(Engine engine)
            : base(engine)
        {
            this.RowCount = 1;
        }
    }
}
