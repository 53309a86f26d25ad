/*
 * A lazily created singleton holding the save data, read once from an XML file under
 * persistentDataPath, together with the language choice and the debug and clear-back flags.
 * SaveSaveData writes back whatever GetSaveData holds.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class Global
{
    private const string SAVE_FILE_NAME = "SaveData.xml";

    private static Global mInstance;

    private SaveData mSaveData;

    private bool mLanguageFixFlg = false;
    private bool mEnglishFlg = true;
    private bool mDebugFlg = GameConst.BELDELOR_START_DEBUG_FLG;
    private bool mClearBackFlg = false;

    public static Global Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Global();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// セーブデータ(初回に読み込む、無ければ初期値)
    /// </summary>
    public SaveData GetSaveData()
    {
        // The data are loaded on first use and the same object is returned afterwards, so changes
        // persist only after SaveSaveData. A missing file gives defaults. A malformed file makes
        // Deserialize throw, and mSaveData stays null.
        if (mSaveData == null)
        {
            string path = GetSavePath();
            if (File.Exists(path))
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    mSaveData = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
                }
            }
            else
            {
                mSaveData = new SaveData();
            }
        }
        return mSaveData;
    }

    public void SaveSaveData()
    {
        using (FileStream stream = File.Create(GetSavePath()))
        {
            new XmlSerializer(typeof(SaveData)).Serialize(stream, GetSaveData());
        }
    }

    /// <summary>
    /// 言語は最初に聞かれたときに端末の言語で決める
    /// </summary>
    public bool IsEnglish()
    {
        // The first call fixes the language from the system language. After SetEnglishFlg, the
        // system language is never consulted.
        if (!mLanguageFixFlg)
        {
            mEnglishFlg = (Application.systemLanguage != SystemLanguage.Japanese);
            mLanguageFixFlg = true;
        }
        return mEnglishFlg;
    }

    public void SetEnglishFlg(bool flg)
    {
        mEnglishFlg = flg;
        mLanguageFixFlg = true;
    }

    public bool IsDebug()
    {
        return mDebugFlg;
    }

    public void SetDebugFlg(bool flg)
    {
        mDebugFlg = flg;
    }

    public bool IsClearBack()
    {
        return mClearBackFlg;
    }

    public void SetClearBackFlg(bool flg)
    {
        mClearBackFlg = flg;
    }

    private string GetSavePath()
    {
        return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
    }
}
