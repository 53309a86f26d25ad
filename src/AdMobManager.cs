/*
 * Lazily created singleton that loads a top-positioned smart banner and an interstitial through
 * the Google Mobile Ads plugin, always using the Android ad unit and test device constants.
 * LoadInterstitial builds a fresh interstitial and stores a skip count. ShowInterstitial then uses
 * up one skip per call while the ad is loaded, and only shows the ad once the count has reached
 * zero. The constructor creates a persistent scene object named AdMobManager only when none exists
 * yet.
 */
using UnityEngine;

using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMobManager
{
    //-- Android側 AdUnitID
    private const string ANDROID_BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    private const string ANDROID_INTER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";

    //-- iOS側 AdUnitID
    private const string IOS_BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/ZZZZZZZZZZ";
    private const string IOS_INTER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/WWWWWWWWWW";

    private const string ANDROID_TEST_DEVICE_ID = "ANDROID_TEST_DEVICE_ID_PLACEHOLDER";
    private const string IOS_TEST_DEVICE_ID = "IOS_TEST_DEVICE_ID_PLACEHOLDER";

    //------------------
    private static AdMobManager mInstance;

    private GameObject mAdMobManager;

    /// <summary>
    /// Only one interstitial is held at a time; RequestInterstitial destroys the previous one
    /// before replacing it.
    /// </summary>
    private InterstitialAd mInterstitial;
    private AdRequest mInterstitialRequest;

    private bool mInterstitialCloseFlg;

    /// <summary>
    /// Number of ShowInterstitial calls on a loaded ad that return false without showing it.
    /// </summary>
    private int mInterstitialThroughCnt;

    public AdMobManager()
    {
        // The Find check keeps a second AdMobManager object from being created when one is already
        // in the scene; DontDestroyOnLoad keeps the created one alive across scene loads.
        var objectRef = GameObject.Find("AdMobManager");
        if (!objectRef)
        {
            mAdMobManager = new GameObject();
            mAdMobManager.name = "AdMobManager";
            GameObject.DontDestroyOnLoad(mAdMobManager);
        }
    }

    public static AdMobManager Instance
    {
        get
        {
            // Created on first access and then returned on every later access.
            if (mInstance == null)
            {
                mInstance = new AdMobManager();
            }
            return mInstance;
        }
    }


    //----------------------------------
#region バナー広告

    /// <summary>
    /// バナー広告を呼び出します
    /// </summary>
    public void LoadBanner()
    {
        RequestBanner();
    }

#endregion


#region インタースティシャル

    /// <summary>
    /// インタースティシャルを呼び出します
    /// </summary>
    public void LoadInterstitial(int throughCnt)
    {
        RequestInterstitial();

        // The skip count is set right after the request, so it applies to the new ad. Example:
        // after LoadInterstitial(2), the first two ShowInterstitial calls on the loaded ad return
        // false and the third shows it.
        mInterstitialThroughCnt = throughCnt;
    }

    /// <summary>
    /// インタースティシャルが呼び出し済みかどうか
    /// </summary>
    public bool IsLoadedInterstitial()
    {
        // False before the first LoadInterstitial, when no ad object exists yet.
        if (mInterstitial != null)
        {
            return mInterstitial.IsLoaded();
        }

        return false;
    }

    public bool ShowInterstitial()
    {
        if (IsLoadedInterstitial())
        {
            // Skips are only counted while an ad is loaded, so calls made before loading finishes
            // leave the count unchanged. Once it reaches zero it stays there, and every later call
            // on a loaded ad shows it.
            if (mInterstitialThroughCnt <= 0)
            {
                mInterstitial.Show();
                return true;
            }
            --mInterstitialThroughCnt;
        }
        return false;
    }

#endregion



#region 内部処理

    private void RequestBanner()
    {
        // Android
        string adUnitId = ANDROID_BANNER_ID;

        string testDeviceId = ANDROID_TEST_DEVICE_ID;

        // The view is a local, so the manager keeps no reference to it after LoadAd.
        var bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // テスト用
        AdRequest request = new AdRequest.Builder().AddTestDevice(testDeviceId).Build();

        // 広告取得
        bannerView.LoadAd(request);
    }

    /// <summary>
    /// インタースティシャルを呼び出します
    /// </summary>
    private void RequestInterstitial()
    {
        // Android
        string adUnitId = ANDROID_INTER_ID;

        string testDeviceId = ANDROID_TEST_DEVICE_ID;


        // 呼び出し済みならリソース解放
        if (mInterstitial != null)
        {
            mInterstitial.Destroy();
        }


        mInterstitial = new InterstitialAd(adUnitId);

        // テストデバイスを設定
        mInterstitialRequest = new AdRequest.Builder().AddTestDevice(testDeviceId).Build();

        // 広告取得
        mInterstitial.LoadAd(mInterstitialRequest);

        // The close handler is attached to each new ad object, and the close flag is reset for
        // that ad.
        mInterstitial.OnAdClosed += HandleInterstitialClosed;


        mInterstitialCloseFlg = false;
    }

    /// <summary>
    /// インタースティシャルが閉じたら呼び出される
    /// </summary>
    private void HandleInterstitialClosed(object sender, System.EventArgs e)
    {
        mInterstitialCloseFlg = true;
    }

#endregion

}
