namespace GoogleMobileAds.Api
{
    // Represents a location to place a BannerView gravitating towards the screen
    // edges and centered at the top or bottom.
    public enum AdPosition
    {
        /// <summary>
        /// Values run from 0 to 6 in declaration order. Inserting a member renumbers the ones after
        /// it.
        /// </summary>
        Top,
        Bottom,

        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,

        Center
    }
}
