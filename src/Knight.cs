/*
 * Walks a knight back and forth at 2 units per second, cycles walk frames every 0.1 seconds, and
 * turns around when its child trigger touches the player or a block. PLAYER objects entering its
 * own trigger are listed and moved by the same world offset the knight moved this frame, so they
 * ride along. A DEATH_BALL collision destroys its children, shows sprite 3 and kills it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Knight : HeroBase {
	[SerializeField]
	public Sprite[] SPRITE_LIST;
	protected Vector3 mPrevPos;
	private float mPoseWaitTime;
	private int mPicNo;
	protected List<GameObject> mRideObjectList = new List<GameObject>();

	protected override void Start () {
		base.Start ();
		mPoseWaitTime = 0f;
		mPicNo = 0;
		mPrevPos = this.transform.position;
	}

	protected override void Update () {
		base.Update ();
		if( mDeathFlg ){
			return;
		}

		float ADD_X = (2f * Time.deltaTime) * (LEFT_FLG?-1:1);
		DoMove( ADD_X, 0 );

		mPoseWaitTime -= Time.deltaTime;
		if( mPoseWaitTime <= 0f ){
			mPoseWaitTime = 0.1f;
			// An empty list skips the animation; otherwise frames 0, 1 and 2 loop, so three walk
			// sprites are used.
			if( SPRITE_LIST.Length > 0 ){
				++mPicNo;
				mPicNo = mPicNo % 3;
				SPRITE.sprite = SPRITE_LIST[mPicNo];
			}
		}

		//ファイアーボールに当たって消えたGameObjectをリストから削除
		for( var i=mRideObjectList.Count-1; i>=0; --i ){
			GameObject n = mRideObjectList[i];
			if( n.activeInHierarchy == false ){
				mRideObjectList.Remove( n );
			}
		}

		// Frame delta from mPrevPos; for example, a move from x 1.00 to 1.03 adds 0.03 to each
		// rider's x. The z component is ignored.
		Vector3 move = this.transform.position - mPrevPos;

		for( var i=mRideObjectList.Count-1; i>=0; --i ){
			GameObject n = mRideObjectList[i];
			Vector2 pos = n.transform.position;
			pos.x += move.x;
			pos.y += move.y;
			n.transform.position = pos;
		}

		mPrevPos = this.transform.position;
	}

	protected virtual void OnTriggerEnter2D( Collider2D other ) {
		if( other.gameObject.tag == "PLAYER" ){
			mRideObjectList.Add( other.gameObject );
		}
	}

	protected virtual void OnTriggerExit2D( Collider2D other ) {
		if( other.gameObject.tag == "PLAYER" ){
			mRideObjectList.Remove( other.gameObject );
		}
	}

	void OnCollisionEnter2D( Collision2D coll ) {
		if( coll.gameObject.tag == "DEATH_BALL" ){
			foreach( Transform n in this.gameObject.transform ){
				GameObject.Destroy( n.gameObject );
			}
			SPRITE.sprite = SPRITE_LIST[3];
			DoDeath();
		}
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerEnter2D( Collider2D collider ){
		string tag = collider.gameObject.tag;
		if( tag == "PLAYER" || tag == "BLOCK" ){
			LEFT_FLG = !LEFT_FLG;
		}
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerStay2D( Collider2D collider ){
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerExit2D( Collider2D collider ){
	}
}
