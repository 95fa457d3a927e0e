namespace HclAppModule
{
    /// <summary>
    /// The paid translation plans the translate manager is asked about. Values follow declaration
    /// order.
    /// </summary>
    public enum PaymentFlag
    {
        Enterprise,
        Combo_Team
    }
}
