namespace HclAppModule
{
    /// <summary>
    /// The managed pivot table pane, told when the selected pivot table or its layout changes.
    /// </summary>
    public interface IHclPivotLayoutSiteCli
    {
        void Update();
    }
}
