/*
 * Makes a samurai jump straight up when its child trigger reports the player. Discovery sets
 * mFindFlg, and the next Update zeroes the velocity, applies JUMP_POWER upward and starts the
 * COOL_DOWN_TIME timer. The jump ends, restoring sprite 0, once vertical velocity is exactly zero
 * after the cooldown. The cooldown keeps the jump from ending before the body starts moving.
 */
using UnityEngine;

public class Samurai : HeroBase {
	[SerializeField]
	public float JUMP_POWER = 200f;
	[SerializeField]
	public float COOL_DOWN_TIME = 1f;
	[SerializeField]
	public Sprite[] SPRITE_LIST;
	private bool mJumpFlg;
	private bool mFindFlg;
	private float mCoolDownTime;

	protected override void Awake(){
		base.Awake ();
	}

	protected override void Start () {
		base.Start ();
		mFindFlg = false;
		mCoolDownTime = 0;
	}
	
	protected override void Update () {
		base.Update ();

		if( mCoolDownTime > 0 ){
			mCoolDownTime -= Time.deltaTime;
			if( mCoolDownTime <= 0 ){
				mCoolDownTime = 0;
			}
		}

		if( mJumpFlg ){
			if( (RB2D.velocity.y == 0) && (mCoolDownTime <= 0) ){
				//ジャンプしておりY座標速度が0のとき==地に足がついた状態なら戻す
				ChangeJumpFlg( false );
			}
		}

		if( mFindFlg && (mJumpFlg == false) ){
			mFindFlg = false;
			ChangeJumpFlg( true );
			mCoolDownTime = COOL_DOWN_TIME;
			//上に素早く飛び上がる
			RB2D.velocity = Vector3.zero;
			RB2D.AddForce( new Vector2( 0f, JUMP_POWER ) );
		}
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerEnter2D( Collider2D collider ){
		if( collider.gameObject.tag == "PLAYER" ){
			// A sighting during a jump is ignored, so it never queues a second jump.
			if( mJumpFlg == false ){
				//ジャンプ中じゃないなら発見フラグON
				mFindFlg = true;
			}
		}
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerStay2D( Collider2D collider ){
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerExit2D( Collider2D collider ){
	}

	//ジャンプ状態変更
	private void ChangeJumpFlg( bool flg ){
		mJumpFlg = flg;
		//画像も変える
		SPRITE.sprite = SPRITE_LIST[ flg ? 1 : 0 ];
	}
}
