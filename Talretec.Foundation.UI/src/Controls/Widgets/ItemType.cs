namespace Talretec.Controls.Widgets
{
    /// <summary>
    /// The kind of value an AttributeGrid row holds.
    /// </summary>
    public enum ItemType
    {
        ITtext,
        ITnumber,
        ITbool,
        ITfloat2,
    }
}
