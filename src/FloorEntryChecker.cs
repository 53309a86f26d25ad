/*
 * Advances the ClimbManager to the next floor when a PLAYER-tagged collider enters.
 * ChangeSettingFloor moves the checker under a floor's transform, placing it at that floor's
 * origin.
 */
using UnityEngine;

public class FloorEntryChecker : MonoBehaviour
{

	public ClimbManager CLIMB_MANAGER;

	void OnTriggerEnter2D( Collider2D collision )
	{
		if ( collision.gameObject.tag == "PLAYER" )
		{
			CLIMB_MANAGER.GoNextFloor();
		}
	}

	// 地形の変更
	public void ChangeSettingFloor( Transform t )
	{
		// フレームを変更する
		transform.parent = t;
		transform.localPosition = Vector2.zero;
	}
}
