namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An enum representing various gender options.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// The gender is male.
        /// </summary>
        Male,

        /// <summary>
        /// The gender is female.
        /// </summary>
        Female
    }
}
