/*
 * Places four terrain pieces in local coordinates for the side the player climbs in from. LEFT and
 * RIGHT mirror each other's x positions, while any other side hides FOOTING_BLOCK and centres a
 * FOOTING_BOARD widened six times.
 */
using UnityEngine;

public class FloorFrame : MonoBehaviour {

	public GameObject FOOTING_BLOCK;
	public GameObject FOOTING_BOARD;
	public GameObject PILLER_SHORT;
	public GameObject PILLER_LONG;

	public void ChangeEntrySide(GateSide side){

		// 左から登る時
		if( side == GateSide.LEFT ){

			MoveObject( FOOTING_BLOCK, 1, -2.5f );
			MoveObject( FOOTING_BOARD, -3.75f, -2.5f );
			MoveObject( PILLER_SHORT, 4.75f, -2.125f );
			MoveObject( PILLER_LONG, -4.75f, -2.5f );

		}

		// 右から登る時
		else if( side == GateSide.RIGHT ){

			MoveObject( FOOTING_BLOCK, -1, -2.5f );
			MoveObject( FOOTING_BOARD, 3.75f, -2.5f );
			MoveObject( PILLER_SHORT, -4.75f, -2.125f );
			MoveObject( PILLER_LONG, 4.75f, -2.5f );

		}

		// どちらでもない時
		else{

			// 出っ張り・基礎を変更する
			FOOTING_BLOCK.SetActive( false );

			// This replaces the whole scale, keeping y and z at 1.
			Vector3 scale = new Vector3( 6, 1, 1 );
			FOOTING_BOARD.transform.localScale = scale;

			MoveObject( FOOTING_BOARD, 0, -2.5f );
			MoveObject( PILLER_SHORT, -4.75f, -2.125f );
			MoveObject( PILLER_LONG, 4.75f, -2.5f );

		}

	}


	// 対象の座標を移動させる
	private void MoveObject( GameObject obj, float x, float y ){
		// The Vector2 converts to a Vector3 with z set to 0.
		obj.transform.localPosition = new Vector2( x, y );
	}


}
