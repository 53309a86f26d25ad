/*
 * The saved settings, records and the current (suspended) game. Global reads and writes it as
 * XML, so its data are public fields.
 */
public class SaveData
{
    // 設定
    public bool BgmFlg;
    public bool SeFlg;

    // 記録(秒、0は記録なし)
    public int RecordTimeStoryEasy;
    public int RecordTimeStoryNormal;
    public int RecordScoreEndress;
    public int LastTrainingStageId;

    // 中断中のゲーム
    public GameMode CurrentGameMode;
    public TowerId CurrentTowerId;
    public int CurrentFloor;
    public int CurrentLife;
    public int CurrentPlayTime;
    public int CurrentDeathCount;
    public string CurrentFloorName1;
    public string CurrentFloorName2;
    public string CurrentFloorName3;
    public bool CurrentBonusTweet;
    public bool CurrentBonusReview;
    public bool CurrentBonusLast;

    /// <summary>
    /// XmlSerializer calls this constructor before filling fields from the file, so any element
    /// absent from the file keeps its default.
    /// </summary>
    public SaveData()
    {
        InitData();
    }

    /// <summary>
    /// 全部初期値に戻す
    /// </summary>
    public void InitData()
    {
        // Both settings are on, and 0 means no record yet.
        BgmFlg = true;
        SeFlg = true;

        RecordTimeStoryEasy = 0;
        RecordTimeStoryNormal = 0;
        RecordScoreEndress = 0;
        LastTrainingStageId = 0;

        // A current game in TITLE mode is what IsAbleContinue treats as having no suspended game.
        InitCurrentGameData(GameMode.TITLE, TowerId.EASY);
    }

    /// <summary>
    /// 新しいゲームを始める(ボトル6個分のライフ x (コンティニュー回数 + 1))
    /// </summary>
    public void InitCurrentGameData(GameMode mode, TowerId tower)
    {
        CurrentGameMode = mode;
        CurrentTowerId = tower;
        CurrentFloor = 1;
        // Life covers every allowed continue up front: one bottle's worth per continue, plus one
        // more for the first try.
        CurrentLife = GameConst.BOTTLE_SIZE * (GameConst.MAX_CONTINUE_NUM + 1);
        CurrentPlayTime = 0;
        CurrentDeathCount = 0;
        // A null floor name means no floor has been chosen yet.
        CurrentFloorName1 = null;
        CurrentFloorName2 = null;
        CurrentFloorName3 = null;
        CurrentBonusTweet = false;
        CurrentBonusReview = false;
        CurrentBonusLast = false;
    }

    public bool IsAbleContinue()
    {
        return CurrentGameMode != GameMode.TITLE;
    }

    public int AddCurrentLife(int num)
    {
        // A negative num takes life away; the value is not bounded here.
        CurrentLife += num;
        return CurrentLife;
    }

    public int AddCurrentFloor(int num = 1)
    {
        CurrentFloor += num;
        return CurrentFloor;
    }

    public int AddCurrentPlayTime()
    {
        CurrentPlayTime += 1;
        return CurrentPlayTime;
    }

    public void AddCurrentDeathCount()
    {
        CurrentDeathCount += 1;
    }

    /// <summary>
    /// 記録更新(ストーリーはタイム、エンドレスは階数)、更新したらtrue
    /// </summary>
    public bool UpdateRecord()
    {
        // Story times count only if strictly lower, so a record of 300 s beaten by 280 s gives
        // true while 300 s again gives false. Endless takes only a strictly higher floor. Every
        // other mode or tower returns false.
        switch (CurrentGameMode)
        {
            case GameMode.STORY:
                if (CurrentTowerId == TowerId.EASY)
                {
                    if (RecordTimeStoryEasy <= 0 || CurrentPlayTime < RecordTimeStoryEasy)
                    {
                        RecordTimeStoryEasy = CurrentPlayTime;
                        return true;
                    }
                }
                else if (CurrentTowerId == TowerId.NORMAL)
                {
                    if (RecordTimeStoryNormal <= 0 || CurrentPlayTime < RecordTimeStoryNormal)
                    {
                        RecordTimeStoryNormal = CurrentPlayTime;
                        return true;
                    }
                }
                break;

            case GameMode.ENDRESS:
                if (CurrentFloor > RecordScoreEndress)
                {
                    RecordScoreEndress = CurrentFloor;
                    return true;
                }
                break;
        }
        return false;
    }
}
