/*
 * A lazily created wrapper around Unity Ads: LoadAd initializes the SDK once. ShowAd plays an ad
 * only when IsLoaded reports one ready and otherwise does nothing.
 */
using UnityEngine.Advertisements;

public class UnityAdsManager
{
    //-- Unity Ads GameID
    private const string GAME_ID = "XXXXXXX";

    //------------------
    private static UnityAdsManager mInstance;

    public static UnityAdsManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new UnityAdsManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// 動画広告が見られるかどうか
    /// </summary>
    public bool IsLoaded()
    {
        return Advertisement.IsReady();
    }

    /// <summary>
    /// 動画広告を準備します(初期化は一度だけ)
    /// </summary>
    public void LoadAd()
    {
        // Repeated calls skip Initialize once the SDK reports itself initialized.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(GAME_ID);
        }
    }

    public void ShowAd()
    {
        if (IsLoaded())
        {
            Advertisement.Show();
        }
    }
}
