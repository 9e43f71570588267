using System;

namespace GoogleMobileAds.Api
{
    // Enum representing a user's gender.
    public enum Gender
    {
        // Indicates the user's gender is not set.
        Unknown,

        // Indicates the user is Male.
        Male,

        // Indicates the user is Female.
        Female
    }
}
