/*
 * Keeps three floor objects stacked FLOOR_DIFF_Y apart under this transform and scrolls them down
 * one floor at a time to show climbing. RotateFloor sets a flag, and Update then lowers this
 * transform and the background each frame until one floor height has passed. The bottom floor is
 * then either moved to the top or destroyed and replaced by a reserved new prefab. ResetFloors
 * lays the list out again and parents the player to the new bottom floor. InitFloors rebuilds all
 * three floors, choosing random ones where no name is given, and records their names in the save
 * data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FloorManager : MonoBehaviour
{
    // とりあえず定数
    private static readonly float FLOOR_DIFF_Y = 5f;

    private static readonly float BG_BASE_POS_Y = -6.5f;
    /// <summary>
    /// Background scroll speed per second, slower than the floors; ResetFloors puts the background
    /// back at BG_BASE_POS_Y.
    /// </summary>
    private static readonly float BG_DIFF_Y = 2f;

    public Slime PLAYER;
    public SlimeScraps PLAYER_SCRAPS;

    // 落っこち判定
    public FloorEntryChecker ENTRY_CHECKER;

    // 背景
    public GameObject BACKGROUND;

    // 回転中フラグ
    private bool mRotateFlg = false;

    // 表示順を保存しておくリスト
    private List<Floor> mFloorList;

    // リアルタイムでフロア生成ができないから予約しておいて、次のローテーションで追加リストに入れる
    private string mReserveNextFloorName = null;

    void Awake()
    {
        mFloorList = new List<Floor>();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // 回転中はフロアを回す
        if (mRotateFlg)
        {
            Vector2 rotatePos = transform.localPosition;

            rotatePos.y -= (FLOOR_DIFF_Y * Time.deltaTime);

            // 少しフロア1個分下に行き過ぎたら…
            if (rotatePos.y < -1f * FLOOR_DIFF_Y)
            {
                // 前に持ってくるorいらないものを破棄して次のを作る
                if(mReserveNextFloorName == null)
                {
                    // The bottom floor moves to the end of the list, and ResetFloors then places
                    // it at the top position.
                    mFloorList.Add(mFloorList[0]);
                    mFloorList.RemoveAt(0);
                }
                else
                {
                    // The reserved prefab is created before the bottom floor is destroyed. The
                    // reservation is not cleared here, but RotateFloor sets it again on every call
                    // that starts a rotation.
                    Floor newFloor = CreateFloor(mReserveNextFloorName);
                    mFloorList.Add(newFloor);

                    // プレイヤーが未所属になるので、消さないフロアの配下に移動させておく
                    PLAYER.gameObject.transform.parent = transform;

                    // プレイヤーのかけらも消さないフロアの配下に移動させておく
                    // このままだと、変な位置に落ちたままコンティニューを選ぶと、変な位置に復帰する
                    PLAYER_SCRAPS.gameObject.transform.parent = transform;

                    // プレイヤーが未所属になるので、消さないフロアの配下に移動させておく
                    ENTRY_CHECKER.gameObject.transform.parent = transform;

                    // 配下のフロア破棄
                    Destroy(mFloorList[0].gameObject);
                    mFloorList.RemoveAt(0);
                }

                ResetFloors();
            }
            else
            {
                transform.localPosition = rotatePos;

                Vector2 bgPos = BACKGROUND.transform.localPosition;

                bgPos.y -= (BG_DIFF_Y * Time.deltaTime);

                BACKGROUND.transform.localPosition = bgPos;
            }
        }
    }

    /// <summary>
    /// フロアを作る(指定無しならランダム)
    /// ※プレハブの名称の一覧は FloorId.csを参照
    /// </summary>
    public void InitFloors(string floor1Id, string floor2Id, string floor3Id)
    {
        // 初期化はリザーブクリア
        mReserveNextFloorName = null;

        // プレイヤーが未所属になるので、消さないフロアの配下に移動させておく
        PLAYER.gameObject.transform.parent = transform;

        // プレイヤーのかけらも消さないフロアの配下に移動させておく
        // このままだと、変な位置に落ちたままコンティニューを選ぶと、変な位置に復帰する
        PLAYER_SCRAPS.gameObject.transform.parent = transform;

        // プレイヤーが未所属になるので、消さないフロアの配下に移動させておく
        ENTRY_CHECKER.gameObject.transform.parent = transform;

        // フロアを破棄して、初期の3枚を作り直し
        foreach (var floor in mFloorList)
        {
            // Destroy takes effect at the end of the frame, so the old floors still exist while
            // the new ones are created.
            Destroy(floor.gameObject);
        }
        mFloorList.Clear();

        //-------------------------
        // 設定でフロアが決定しない場合はランダムで作成
        if (floor1Id == null)
        {
            // The first random pick passes LEFT, and each later pick passes the previous floor's
            // EXIT_SIDE, so random floors chain by gate side.
            floor1Id = FloorId.GetRandomFloorPrefabName(GateSide.LEFT);
        }

        // フロア生成
        Floor createdFloor1 = CreateFloor(floor1Id);

        // リストに登録
        mFloorList.Add(createdFloor1);

        //-------------------------
        // 設定でフロアが決定しない場合はランダムで作成
        if (floor2Id == null)
        {
            floor2Id = FloorId.GetRandomFloorPrefabName(createdFloor1.EXIT_SIDE);
        }

        // フロア生成
        Floor createdFloor2 = CreateFloor(floor2Id);

        // リストに登録
        mFloorList.Add(createdFloor2);

        //-------------------------
        // 設定でフロアが決定しない場合はランダムで作成
        if (floor3Id == null)
        {
            floor3Id = FloorId.GetRandomFloorPrefabName(createdFloor2.EXIT_SIDE);
        }

        // フロア生成
        Floor createdFloor3 = CreateFloor(floor3Id);

        // リストに登録
        mFloorList.Add(createdFloor3);


        // エンドレスで使う
        Global.Instance.GetSaveData().CurrentFloorName1 = floor1Id;
        // Names are saved, including randomly chosen ones, so an ENDRESS run can be rebuilt with
        // the same floors.
        Global.Instance.GetSaveData().CurrentFloorName2 = floor2Id;
        Global.Instance.GetSaveData().CurrentFloorName3 = floor3Id;

        // ResetFloors has to run before the player is placed, because it stacks the floors and
        // parents the player to the bottom one.
        ResetFloors();

        // 一つ目のフロアの入れない側にキャラクターを配置して、消えるのを避けるための処理
        PLAYER.InitData(false);

        // やぐら配置が右向きなら、左側スタートにした方がいい
        // 右向きなら左から登場
        bool startLeft = mFloorList[0].ENTRY_SIDE == GateSide.RIGHT ? false : true;
        // Example: an ENTRY_SIDE of RIGHT gives startLeft false, so the player is placed at x 3.8,
        // y -2.2 with LeftFlg true. Any other entry side places it at x -3.8 with LeftFlg false.
        PLAYER.LeftFlg = !startLeft;
        PLAYER.transform.localPosition = new Vector2(3.8f * (startLeft?-1:1), -2.2f);
    }

    /// <summary>
    /// リスタート
    /// ※モード違いなのでInitFloorsと分ける
    /// </summary>
    public void Restart()
    {
        // Unlike InitFloors, this keeps the floors; only the player is reset, with InitData(true),
        // and placed by the same entry-side rule.
        PLAYER.InitData(true);

        // やぐら配置が右向きなら、左側スタートにした方がいい
        // 右向きなら左から登場
        bool startLeft = mFloorList[0].ENTRY_SIDE == GateSide.RIGHT ? false : true;
        PLAYER.LeftFlg = !startLeft;
        PLAYER.transform.localPosition = new Vector2(3.8f * (startLeft ? -1 : 1), -2.2f);
    }

    public void WarpNextFloor()
    {
        // Loop mode recycles the current floors instead of creating one, and leaves the saved
        // floor names unchanged.
        RotateFloor(null, true);
    }

    /// <summary>
    /// フロアを整列し直して設置を行う
    /// </summary>
    public void ResetFloors()
    {
        // たまに、途中で回転が止まるので保険でフラグを下す
        mRotateFlg = false;

        // World positions are captured before anything moves, so the player and scraps keep their
        // place on screen after restacking.
        Vector2 posOfPlayer = PLAYER.gameObject.transform.position;
        Vector2 posOfScraps = PLAYER_SCRAPS.gameObject.transform.position;

        Vector2 rotatePos = transform.localPosition;

        // 最初にY座標を変えておかないと
        // プレイヤー配下への移動が先だとズレる
        rotatePos.y = 0;
        transform.localPosition = rotatePos;

        for (int i = 0; i < mFloorList.Count; ++i)
        {
            Vector3 pos = Vector3.zero;
            // Example: indexes 0, 1 and 2 are placed at world y 0, 5 and 10.
            pos.y = FLOOR_DIFF_Y * i;
            mFloorList[i].transform.position = pos;
        }

        // The entry checker is attached to the second floor, the one directly above the player's
        // floor.
        ENTRY_CHECKER.ChangeSettingFloor(mFloorList[1].transform);

        // Parenting to the new bottom floor and then restoring the world position keeps the player
        // where it was, now moving with that floor.
        PLAYER.gameObject.transform.parent = mFloorList[0].gameObject.transform;
        PLAYER.gameObject.transform.position = posOfPlayer;

        PLAYER_SCRAPS.gameObject.transform.position = posOfScraps;

        BACKGROUND.transform.localPosition = new Vector2(0f, BG_BASE_POS_Y);
    }

    public bool IsRotating()
    {
        return mRotateFlg;
    }

    /// <summary>
    /// フロアを回す
    /// </summary>
    public void RotateFloor(string newFloorPrefabName, bool loop)
    {
        // A call made during a rotation is ignored entirely, including its prefab name and the
        // save-data shift.
        if (mRotateFlg)
        {
            return;
        }

        if (loop)
        {
            mReserveNextFloorName = null;
        }
        else
        {
            mReserveNextFloorName = newFloorPrefabName;

            // Without a given name, a random floor that matches the top floor's exit side is
            // reserved.
            if (mReserveNextFloorName == null && mFloorList.Count > 0)
            {
                int lastIndex = mFloorList.Count - 1;
                mReserveNextFloorName = FloorId.GetRandomFloorPrefabName(mFloorList[lastIndex].EXIT_SIDE);
            }

            // エンドレスで使う
            // 表示しているの3枚なので、保存はそれに合わせている
            // 1つ持たせるだけなのでリストでもいいけど、保存時の型の関係で今回は個別にしておく
            // もう消す処理書いちゃったしね
            Global.Instance.GetSaveData().CurrentFloorName1 = Global.Instance.GetSaveData().CurrentFloorName2;
            Global.Instance.GetSaveData().CurrentFloorName2 = Global.Instance.GetSaveData().CurrentFloorName3;
            Global.Instance.GetSaveData().CurrentFloorName3 = mReserveNextFloorName;
        }
        mRotateFlg = true;
    }

    private Floor CreateFloor(string prefabName)
    {
        Debug.Log("beldelor floor -------[" + prefabName + "]---------");
        // The name is a Resources path. The instance is created at the origin and parented here,
        // and ResetFloors later sets its final position.
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        GameObject floorObject = Instantiate(
                            prefab,
            Vector3.zero,
                            Quaternion.identity) as GameObject;
        floorObject.transform.parent = transform;

        // ResetFloors, the gate-side picks and the player's start position all read this Floor
        // component.
        Floor createdFloor = floorObject.GetComponent<Floor>();

        return createdFloor;
    }
}
