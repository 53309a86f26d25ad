/*
 * Controls the boss. It circles its start point on an ellipse and throws pooled death balls until
 * every hero in TARGET_LIST is dead. Awake finds the ClimbManager and builds three inactive balls
 * as siblings. Timers only count down while the ClimbManager reports climbing. WAIT goes to WIN
 * when all targets are dead, or to LOAD when a ball is free; LOAD leads to ATTACK, which fires and
 * then returns to WAIT. In WIN the boss walks to GOAL_POS, and STOP then calls the ClimbManager's
 * clear.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lucifer : HeroBase {
	[SerializeField]
	public Sprite[] SPRITE_LIST;
	[SerializeField]
	public GameObject PREFAB_DEATH_BALL;
	private ClimbManager CLIMB_MANAGER;
	[SerializeField]
	public HeroBase[] TARGET_LIST;
	[SerializeField]
	public float BASE_DEGREE;
	[SerializeField]
	public float SPEED;
	[SerializeField]
	public float RANGE_X;
	[SerializeField]
	public float RANGE_Y;
	[SerializeField]
	public float FIRST_WAIT_TIME;
	[SerializeField]
	public float WAIT_TIME;
	[SerializeField]
	public Vector2 GOAL_POS;
	/// <summary>
	/// A ball counts as free while its GameObject is inactive.
	/// </summary>
	private List<DeathBall> mBallList;
	private Vector2 mBasePos;
	private float mRadian;
	private enum STATE {
		WAIT = 0,
		LOAD,
		ATTACK,
		WIN,
		STOP,
	};
	private STATE mState;
	private float mWaitTime;

	protected override void Awake () {
		base.Awake ();
		CLIMB_MANAGER = GameObject.Find("ClimbManager").GetComponent<ClimbManager>();

		mBallList = new List<DeathBall>();
		for(int i=0;i<3;i++){
			GameObject obj = Instantiate( PREFAB_DEATH_BALL, Vector3.zero, Quaternion.identity ) as GameObject;
			obj.SetActive( false );
			obj.transform.parent = this.transform.parent;
			DeathBall ball = obj.GetComponent<DeathBall>();
			mBallList.Add( ball );
		}
	}

	protected override void Start () {
		base.Start ();
		mBasePos = this.transform.localPosition;
		mRadian = Mathf.Deg2Rad * BASE_DEGREE;
		ChangeState( STATE.WAIT );
		// This must come after ChangeState, which writes WAIT_TIME, so the first wait uses
		// FIRST_WAIT_TIME.
		mWaitTime = FIRST_WAIT_TIME;
	}

	protected override void Update () {
		base.Update ();

		// Relies on enum order: only WAIT, LOAD and ATTACK keep circling, and WIN and STOP leave
		// the position to the goal walk.
		if( mState < STATE.WIN ){
			//ルシファー移動
			Vector2 pos = mBasePos;
			pos.x += RANGE_X * Mathf.Cos( mRadian );
			pos.y += RANGE_Y * Mathf.Sin( mRadian );
			this.transform.localPosition = pos;

			mRadian -= SPEED * Time.deltaTime;
		}

		if( CLIMB_MANAGER.IsClimbing() && (mWaitTime > 0f) ){
			mWaitTime -= Time.deltaTime;
		}

		switch( mState ){
		case STATE.WAIT:
			if( mWaitTime <= 0f ){
				//ヒーロを全員倒しているなら勝利状態へ
				bool winFlg = true;
				// An empty TARGET_LIST counts as all heroes defeated.
				foreach( HeroBase n in TARGET_LIST ){
					if( n.IsDeath() == false ){
						winFlg = false;	//敵がまだ生きているなら勝ってないよー
						break;
					}
				}
				if( winFlg ){
					AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_LUCIFER_VOICE );	//ルシファー勝利時
					ChangeState( STATE.WIN );
				}
				else if( IsAbleShot() ){
					ChangeState( STATE.LOAD );
				}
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
		case STATE.WIN:
			if( CLIMB_MANAGER.IsClimbing() ){
				// The boss moves only right and down: moveX is 1 while it is left of the goal and
				// moveY is -1 while it is above it. For example, a start already right of
				// GOAL_POS.x only moves down until y reaches the goal.
				int moveX = ( (this.transform.localPosition.x < GOAL_POS.x) ? 1 : 0 );
				int moveY = ( (this.transform.localPosition.y > GOAL_POS.y) ? -1 : 0 );
				if( moveX == 0 && moveY == 0 ){
					//ゴールについたら
					ChangeState( STATE.STOP );
				}
				else {
					//ゴールに移動
					float ADD_X = (1f * Time.deltaTime);
					DoMove( ADD_X * moveX, ADD_X * moveY );
				}
			}
			break;
		case STATE.STOP:
			//処理無し
			break;
		default:
			ChangeState( STATE.WAIT );
			break;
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
			// The attack pose holds for half a second before WAIT.
			mWaitTime = 0.5f;
			break;
		case STATE.WIN:
			break;
		case STATE.STOP:
			CLIMB_MANAGER.DoClear();
			break;
		}
	}

	private float GetLoadTime(){
		return 0.25f;
	}

	private void Shot(){
		//シュート
		DeathBall ball = GetFreeBall();
		if( ball ){
			//弾発射位置まで移動
			Vector2 pos = this.transform.position;
			// The ball spawns 0.6 units ahead of the boss and 0.5 units above it, and DoThrow
			// receives the current facing.
			pos.x += (LEFT_FLG?-1:1) * 0.6f;
			pos.y += 0.5f;//頭のてんてんドクロあたりから球を出す
			ball.gameObject.transform.position = pos;
			ball.DoThrow( LEFT_FLG );
			AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_DEATH_BALL );	//ネクロマンサー剣士の飛び道具発射時
		}
	}

	//シュート可否
	private bool IsAbleShot(){
		return (GetFreeBall() != null);
	}

	//利用可能な弾を返す
	private DeathBall GetFreeBall(){
		foreach( DeathBall n in mBallList ){
			if( n.gameObject.activeInHierarchy == false ){
				return n;
			}
		}
		return null;
	}
}
