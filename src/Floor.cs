/*
 * In Awake, creates a PREFAB_FRAME instance as a child at the local origin and has its FloorFrame
 * component arrange the pieces for ENTRY_SIDE.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{

	public GateSide ENTRY_SIDE;
	public GateSide EXIT_SIDE;
	public GameObject PREFAB_FRAME;

	void Awake()
	{
		// フレームを生成する.
		GameObject frame = Instantiate( PREFAB_FRAME, Vector3.zero, Quaternion.identity ) as GameObject;
		frame.transform.parent = transform;
		frame.transform.localPosition = Vector2.zero;

		// 地形を入口の位置に合わせて変更する
		FloorFrame fl = frame.GetComponent<FloorFrame>();
		fl.ChangeEntrySide( ENTRY_SIDE );
	}
}
