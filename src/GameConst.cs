/// <summary>
/// Compile-time settings shared by the game: debug and banner switches, share and store links,
/// hashtags, default audio volumes and gameplay limits.
/// </summary>
public static class GameConst
{
    public const bool BELDELOR_DEBUG = false;


    public const bool BELDELOR_START_DEBUG_FLG = false;

    public const bool BANNER_MASK = false;

    // バージョン.
    public const string VERSION_CODE = "Ver1.0.3";

    // ゲーム開発元のＵＲＬ.
    public const string DEVELOPER_URL = "https://developer.example/apps";
    
    // Ｘ(T)などでシェアするＵＲＬ.
    public const string APP_URL = "https://store.example/apps/slimeclimbing";
    public const string APP_URL_SHORT = "https://short.example/slimeclimbing";
    public const string RECOMMEND_URL = "https://store.example/apps/recommend";

    // ツイート時のタグ
    public const string TWEET_TAG_ENG = "#SlimeClimbing ";
    public const string TWEET_TAG_JPN = "#スライムクライム ";

    /// <summary>
    /// The volume that the music and sound toggles restore when a channel is switched on; switching
    /// it off sets 0.
    /// </summary>
    public const float DEFAULT_BGM_VOLUME = 0.5f;
    public const float DEFAULT_SE_VOLUME = 0.5f;

    public const int SS_WAIT_COUNT = 15;

    public const int BOTTLE_SIZE = 6;

    // コンティニューを行える最大回数
    public const int MAX_CONTINUE_NUM = 3;
}
