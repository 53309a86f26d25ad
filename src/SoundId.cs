/*
 * Lists every sound effect and background track as an enum and maps each id to its clip's path
 * under a Resources folder, which AudioManager then loads. NUM is not a sound; it follows the last
 * real id, and AudioManager uses it to mean that no BGM is current.
 */
using UnityEngine;

public class SoundId
{
    public enum ID
    {
        /// <summary>
        /// An id given to both the SE and the BGM methods of AudioManager gets a separate
        /// AudioSource in each of its dictionaries.
        /// </summary>
        SE_BUTTON,      // ボタン選択2
        SE_CANCEL,      // キャンセル1
        SE_REVIVAL,     // 復活
        SE_JUMP,        // ジャンプ
        SE_DEATH,       // 死亡（ぶよぶよびよん
        SE_SPRING,      // ばね
        SE_SWITCH,      // スイッチ
        SE_HERO_DEATH,  // 勇者の死亡

        SE_FIRE,        // 棘に触れる
        SE_DEATH_BALL,  // ハデス球

        SE_LUCIFER_VOICE,       // 魔王加入
        SE_FLOOR_CLEAR,         // フロアクリア
        SE_WARP,                // 転送

        BGM_TITLE,      // タイトル
        BGM_CLIME,      // プレイ中
        BGM_CLEAR,      // ゲームクリア
        BGM_GAMEOVER,   // ゲームオーバー
        /// <summary>
        /// NUM has no case in GetResourcePath, so it reaches the final return.
        /// </summary>
        NUM
    }

    public static string GetResourcePath(ID id)
    {
        // Paths are relative to a Resources folder and have no file extension, as Resources.Load
        // expects.
        switch (id)
        {
            case ID.SE_BUTTON:
                return "Sounds/pp_cancel2";

            case ID.SE_CANCEL:
                return "Sounds/pp_battle_attackmiss";

            case ID.SE_REVIVAL:
                return "Sounds/pp_voice_iyo";

            case ID.SE_JUMP:
                return "Sounds/pp_monster_puyon";

            case ID.SE_DEATH:
                return "Sounds/pp_decide_big_comical2";

            case ID.SE_SPRING:
                return "Sounds/pp_hand_spon";

            case ID.SE_SWITCH:
                return "Sounds/pp_hand_dig";

            case ID.SE_HERO_DEATH:
                return "Sounds/pp_voice_small2";

            case ID.SE_FIRE:
                return "Sounds/pp_fire_ball";

            case ID.SE_DEATH_BALL:
                return "Sounds/pp_ijou_dark";

            case ID.SE_LUCIFER_VOICE:
                return "Sounds/se_maoudamashii_voice_human01";

            case ID.SE_FLOOR_CLEAR:
                return "Sounds/se_maoudamashii_system47";

            case ID.SE_WARP:
                return "Sounds/pp_battle_monsterout";

            case ID.BGM_TITLE:
                return "Sounds/BGM119-110921-izasutesere-mp3";

            case ID.BGM_CLIME:
                return "Sounds/BGM169-141031-amagumorinosukima-wav";

            case ID.BGM_CLEAR:
                return "Sounds/BGM039-070616-tamagokarahyokkori-mp3";

            case ID.BGM_GAMEOVER:
                return "Sounds/BGM158-131031-nandainoitteme-mp3";
        }
        // Reached for NUM or for any id without a case above; a new enum member needs its own case
        // to get a path.
        return string.Empty;
    }
}
