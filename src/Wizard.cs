/*
 * Makes a wizard cast fireballs in a cycle: WAIT for WAIT_TIME (FIRST_WAIT_TIME the first time),
 * LOAD for 0.5 seconds, then ATTACK, which fires and holds 0.5 seconds before WAIT again. One
 * FireBall is created on the first shot and reused, and WAIT only advances while that ball is
 * inactive. A DEATH_BALL collision shows sprite 3 and kills the wizard, after which Update does
 * nothing.
 */
using UnityEngine;

public class Wizard : HeroBase {
	public enum MAGIC {
		FIRE_BALL = 0,
	};
	[SerializeField]
	public MAGIC USE_MAGIC;
	[SerializeField]
	public Sprite[] SPRITE_LIST;
	[SerializeField]
	public GameObject PREFAB_FIRE_BALL;
	[SerializeField]
	public float FIRST_WAIT_TIME;
	[SerializeField]
	public float WAIT_TIME;
	private enum STATE {
		WAIT,
		LOAD,
		ATTACK,
	};
	private STATE mState;
	private float mWaitTime;
	private FireBall mFireBall;

	protected override void Start () {
		base.Start ();
		ChangeState( STATE.WAIT );
		// This is set after ChangeState, which writes WAIT_TIME, so the first wait uses
		// FIRST_WAIT_TIME.
		mWaitTime = FIRST_WAIT_TIME;

		//ファイアーは一発ずつしか出さないので１つあれば良い
		//初回発射時に生成する
		mFireBall = null;
	}

	protected override void Update () {
		base.Update ();
		if( mDeathFlg ){
			return;
		}

		if( mWaitTime > 0f ){
			mWaitTime -= Time.deltaTime;
		}

		switch( mState ){
		case STATE.WAIT:
			// If the previous ball is still flying, the wizard stays in WAIT with the timer spent
			// and fires as soon as the ball goes inactive.
			if( (mWaitTime <= 0f) && IsAbleShot() ){
				ChangeState( STATE.LOAD );
			}
			break;
		case STATE.LOAD:
			if( mWaitTime <= 0f ){
				ChangeState( STATE.ATTACK );
			}
			break;
		case STATE.ATTACK:
			if( mWaitTime <= 0f ){
				ChangeState( STATE.WAIT );
			}
			break;
		default:
			ChangeState( STATE.WAIT );
			break;
		}
	}

	void OnCollisionEnter2D( Collision2D coll ) {
		if( coll.gameObject.tag == "DEATH_BALL" ){
			SPRITE.sprite = SPRITE_LIST[3];
			DoDeath();
		}
	}

	private void ChangeState( STATE st ){
		mState = st;
		switch( st ){
		case STATE.WAIT:
			SPRITE.sprite = SPRITE_LIST[0];
			mWaitTime = WAIT_TIME;
			break;
		case STATE.LOAD:
			SPRITE.sprite = SPRITE_LIST[1];
			mWaitTime = GetLoadTime();
			break;
		case STATE.ATTACK:
			Shot();
			SPRITE.sprite = SPRITE_LIST[2];
			mWaitTime = 0.5f;
			break;
		}
	}

	private float GetLoadTime(){
		return 0.5f;
	}

	private void Shot(){
		//魔法をシュート
		switch( USE_MAGIC ){
		case MAGIC.FIRE_BALL:
			//ファイアーボールの生成
			if( mFireBall == false ){
				//最初の１回目の発射のみ生成する
				GameObject fireObj = Instantiate( PREFAB_FIRE_BALL, Vector3.zero, Quaternion.identity ) as GameObject;
				fireObj.SetActive( false );//生成したら最初は非表示にする
				mFireBall = fireObj.GetComponent<FireBall>();
				fireObj.transform.parent = this.transform.parent;
			}
			//使いまわす
			if( mFireBall.gameObject.activeInHierarchy == false ){
				//ファイアーボール発射位置局所移動
				Vector2 pos = this.transform.position;
				pos.x += (LEFT_FLG?-1:1) * 0.6f;
				pos.y += 0.5f;//頭の上から球を出す
				mFireBall.gameObject.transform.position = pos;
				// The ball's direction is copied from the wizard's facing at the moment of firing.
				mFireBall.LEFT_FLG = LEFT_FLG;
				mFireBall.gameObject.SetActive( true );
				AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_FIRE );	//魔術師の魔法発射時
			}
			break;
		}
	}

	//シュート可否
	private bool IsAbleShot(){
		switch( USE_MAGIC ){
		case MAGIC.FIRE_BALL:
			// A shot is possible when no ball has been created yet or the ball is inactive.
			if( (mFireBall == null) || (mFireBall.gameObject.activeInHierarchy == false) ){
				//生成していないか非表示中なら撃てる
				return true;
			}
			break;
		}
		return false;
	}
}
