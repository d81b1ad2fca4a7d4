namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an ad request's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so default(Gender) means Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
