namespace ChartboostSDK {
//see link below for info about cast id's
//http://www.adobe.com/devnet/flash/articles/fdms_pt2.html#section5
public enum CBImpressionError
{
    /// <summary>
    /// Values skip 7, so the enum cannot be treated as a contiguous range.
    /// </summary>
    Internal                            = 0,  // cast=2  - Internal Error (!)
    InternetUnavailable                 = 1,  // cast=3  - Internet connection Unavailable
    TooManyConnections                  = 2,  // cast=4  - Too many Connections
    WrongOrientation                    = 3,  // cast=5  - App in wrong orientation
    FirstSessionInterstitialsDisabled   = 4,  // cast=6  - Interstitials not displayed during first user session
    NetworkFailure                      = 5,  // cast=7  - Server Response: Failure
    NoAdFound                           = 6,  // cast=8  - Server Response: No Ad Found
    /// <summary>
    /// Each cast id is two more than the enum value, 2 to 11, and has no entry for enum value 7.
    /// </summary>
    ImpressionAlreadyVisible            = 8,  // cast=10 - Interstitial Already Showing in the current activity
    NoHostActivity                      = 9,  // cast=11 - Without adding calling Chartboost.onStart/onStop methods
    /// <summary>
    /// This one has no cast id.
    /// </summary>
    UserCancellation                    = 10, //Generic Cancellation i.e no action taken.
};


}
