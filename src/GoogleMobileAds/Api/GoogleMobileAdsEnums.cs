namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a location on the screen.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    /// <summary>
    /// Gender information of the user.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }

    /// <summary>
    /// Used to handle in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Product identifier of the in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records how the purchase flow was resolved.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
