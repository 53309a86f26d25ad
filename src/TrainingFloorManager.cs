/*
 * Builds a two-floor training course: InitFloors replaces the floors with a given or random first
 * floor plus a matching second one, ResetFloors stacks them and parents the player to the first,
 * and Restart puts the player back at the entry side.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrainingFloorManager : MonoBehaviour {

	public Slime PLAYER;
	public SlimeScraps PLAYER_SCRAPS;

	public GameObject BACKGROUND;
	
	static readonly float FLOOR_DIFF_Y = 5f;
	static readonly float BG_BASE_POS_Y = (-6.5f);

	private List<Floor> mFloorList;

	public TrainingFloorManager() { }

	// Use this for initialization
	void Awake () {
		mFloorList = new List<Floor>();
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Local y here is relative to floor 0 after ResetFloors; resting above 2.5 without jumping
		// kills the player, which TrainingManager counts as a clear.
		if (PLAYER.transform.localPosition.y > 2.5f && !PLAYER.IsJumping()) {
			PLAYER.DoDeath();
		}
	}

	// Floor Actioins
	public void InitFloors(string floor1Id) {
		// Moves player and scraps under this object first, so destroying old floors, which
		// ResetFloors made the player's parent, does not destroy them too.
		PLAYER.transform.parent = transform;
		PLAYER_SCRAPS.transform.parent = transform;
		foreach (Floor oldFloor in mFloorList) {
			Destroy(oldFloor.gameObject);
		}
		mFloorList.Clear();

		if (floor1Id == null) {
			floor1Id = FloorId.GetRandomFloorPrefabName(GateSide.LEFT);
		}
		Floor floor1 = CreateFloor(floor1Id);
		mFloorList.Add(floor1);

		string floor2Id = (floor1.EXIT_SIDE == GateSide.RIGHT) ? "R0000" : "L0000";
		string floorPath = FloorId.GetFloorPrefabPath(floor2Id);
		Floor floor2 = CreateFloor(floorPath);
		mFloorList.Add(floor2);

		// FloorをPositioningする
		ResetFloors();

		// Playerのポジショニング
		PLAYER.InitData(false);
		// Any entry side except RIGHT counts as left: x = -3.8 with LeftFlg false; a RIGHT entry
		// gives x = 3.8 and LeftFlg true.
		bool isLeftEntry = (mFloorList[0].ENTRY_SIDE != GateSide.RIGHT);
		PLAYER.LeftFlg = !isLeftEntry;
		PLAYER.transform.localPosition = new Vector2( 3.8f * (isLeftEntry ? -1 : 1), -2.2f);
	}
	public void Restart() {
		PLAYER.InitData(true);

		bool isLeftEntry = (mFloorList[0].ENTRY_SIDE != GateSide.RIGHT);
		PLAYER.LeftFlg = !isLeftEntry;
		PLAYER.transform.localPosition = new Vector2( 3.8f * (isLeftEntry ? -1 : 1), -2.2f);
	}
	public void ResetFloors() {
		// Saved world positions are restored after the moves and reparenting, so the player and
		// scraps do not shift.
		Vector2 pPos = PLAYER.transform.position;
		Vector2 sPos = PLAYER_SCRAPS.transform.position;
		Vector2 fPos = transform.localPosition;
		fPos.y = 0f;
		transform.localPosition = fPos;
		// Floorの位置決め
		for (int i = 0; i < mFloorList.Count; i++) {
			Vector3 pos = Vector3.zero;
			pos.y = i * FLOOR_DIFF_Y;
			mFloorList[i].transform.position = pos;
		}
		PLAYER.transform.parent = mFloorList[0].transform;
		PLAYER.transform.position = pPos;
		PLAYER_SCRAPS.transform.position = sPos;

		BACKGROUND.transform.localPosition = new Vector2 (0f, BG_BASE_POS_Y);
	}

	private Floor CreateFloor(string prefabName) {
		Debug.Log("beldelor t floor -------[" + prefabName + "]---------");
		GameObject floorPrefab = Resources.Load(prefabName) as GameObject;
		GameObject floorObject = Instantiate(floorPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		floorObject.transform.parent = transform;
		Floor floor = floorObject.GetComponent<Floor>();

		return floor;
	}
}
