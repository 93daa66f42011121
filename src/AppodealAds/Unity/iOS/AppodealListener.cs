/*
 * Delegate types for native ad callbacks: one without parameters, and one for rewarded-video
 * completion that takes an amount and a name.
 */
namespace AppodealAds.Unity.iOS
{
    using Common;

    internal delegate void AppodealNativeDelegate ();
    internal delegate void AppodealRewardedVideoDidFinishDelegate(int amount, string name);

}
