/*
 * Listener contracts for Appodeal ad events, with one public interface per ad type: interstitial,
 * video, rewarded video and banner. Each has load, failure and display callbacks. An internal
 * interface of Fire methods sits alongside them.
 */
namespace AppodealAds.Unity.Common
{

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }

    public interface IVideoAdListener
    {
        void onVideoLoaded();
        void onVideoFailedToLoad();
        void onVideoShown();
        void onVideoFinished();
        void onVideoClosed();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        /// <summary>
        /// Only the rewarded callback carries data, the reward amount and its name.
        /// </summary>
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }


    public interface IBannerAdListener
    {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }


    /// <summary>
    /// Separate from the four public listener interfaces. Of its methods, only FireRewardUser and
    /// FireAdFailedToLoad take arguments.
    /// </summary>
    internal interface IAdListener
    {
        void FireRewardUser(int amount);
        void FireAdLoaded();
        void FireAdFailedToLoad(string message);
        void FireAdOpened();
        void FireAdClosing();
        void FireAdClosed();
        void FireAdLeftApplication();
    }
}
