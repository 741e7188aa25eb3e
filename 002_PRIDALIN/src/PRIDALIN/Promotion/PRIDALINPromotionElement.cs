namespace PRIDALIN.Promotion
{
    /// <summary>
    /// One promoted game, as assigned to the alert that shows it.
    /// </summary>
    [System.Serializable]
    public class PRIDALINPromotionElement
    {
    }
}
