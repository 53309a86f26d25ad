/*
 * Makes a swordsman turn around every TURN_WAIT_TIME seconds while grounded and lunge when its
 * child trigger sees the player. The lunge zeroes velocity, adds a force of 300 forward and 150
 * up, and shows sprite 1. It ends when horizontal velocity is exactly zero and at least 0.2
 * seconds have passed. The turn timer is paused during the lunge, so facing cannot change
 * mid-jump.
 */
using UnityEngine;

public class Swordsman : HeroBase {
	[SerializeField]
	public float TURN_WAIT_TIME = 1f;
	[SerializeField]
	public float FIRST_WAIT_TIME;
	private float mWaitTime;
	private float mAttackStartTime;
	[SerializeField]
	public Sprite[] SPRITE_LIST;
	private bool mJumpFlg;
	private bool mFindFlg;

	protected override void Awake(){
		base.Awake ();
	}

	protected override void Start () {
		base.Start ();
		mWaitTime = FIRST_WAIT_TIME;
		mJumpFlg = false;
		mFindFlg = false;
		mAttackStartTime = 0f;
	}
	
	protected override void Update () {
		base.Update ();
		if( mJumpFlg == false ){
			mWaitTime -= Time.deltaTime;
			if( mWaitTime <= 0f ){
				LEFT_FLG = !LEFT_FLG;
				mWaitTime = TURN_WAIT_TIME;
			}
		}

		if( mAttackStartTime > 0f ){
			mAttackStartTime -= Time.deltaTime;
			if( mAttackStartTime <= 0f ){
				mAttackStartTime = 0f;
			}
		}

		if( mJumpFlg ){
			if( (RB2D.velocity.x == 0) && (mAttackStartTime <= 0f) ){
				SPRITE.sprite = SPRITE_LIST[0];
				mJumpFlg = false;
			}
		}
		else if( mFindFlg ){
			mFindFlg = false;
			mJumpFlg = true;
			mAttackStartTime = 0.2f;
			RB2D.velocity = Vector3.zero;
			// Direction comes from LEFT_FLG after this frame's turn check, so a turn that fires on
			// the same frame also flips the lunge.
			RB2D.AddForce( new Vector2( 300f * (LEFT_FLG?-1:1), 150f ) );
			SPRITE.sprite = SPRITE_LIST[1];
		}
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerEnter2D( Collider2D collider ){
		if( collider.gameObject.tag == "PLAYER" ){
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
}
