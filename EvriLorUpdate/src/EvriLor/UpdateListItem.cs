namespace EvriLor
{
    /// <summary>
    /// One row of the update list: a package header (Product) or one of its products.
    /// </summary>
    public class UpdateListItem
    {
        public string m_Name;

        public string Product { get; set; }
        public string Feature { get; set; }
        public string Version { get; set; }
        public string Descript { get; set; }
        public double Complete { get; set; }
    }
}
