namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Types of ad positions for a banner.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Positions the ad in the middle along the top edge of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Positions the ad in the middle along the bottom edge of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Positions the ad along the left edge of the screen at the top.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Positions the ad along the right edge of the screen at the top.
        /// </summary>
        TopRight,

        /// <summary>
        /// Positions the ad along the left edge of the screen at the bottom.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Positions the ad along the right edge of the screen at the bottom.
        /// </summary>
        BottomRight
    }
}
