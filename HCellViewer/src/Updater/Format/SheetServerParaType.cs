namespace Hcl.Updater.Format
{
    /// <summary>
    /// Item ids of the engine's object format parameter set.
    /// </summary>
    internal enum SheetServerParaType
    {
        GcObjCategory = 1,
        GcIsAutoTextBoxMargin,
        GcLeftTextInset,
        GcTopTextInset,
        GcRightTextInset,
        GcBottomTextInset,
    }
}
