/*
 * Drives a hopping enemy that bounces around its start height and switches to a dive once a child
 * trigger reports the player. Whenever the body falls below its start height, Update zeroes its
 * velocity and adds an upward force. In SEARCH that hop also carries sideways speed, and it
 * reverses direction when BLOCK_CHECKER reports a hit; in the attack states the hop goes straight
 * up. The trigger callbacks move the state from SEARCH to ATTACK_DOWN, then to ATTACK_UP, which
 * returns to SEARCH on the next descent above the base height.
 */
using UnityEngine;

public class Dragoon : HeroBase {
	[SerializeField]
	public Sprite[] SPRITE_LIST;
	[SerializeField]
	public BlockChecker BLOCK_CHECKER;
	/// <summary>
	/// Floor for the death fall in local units; the corpse sinks 5 units per second and is clamped
	/// exactly here.
	/// </summary>
	private float LAND_LINE = -2.2f;
	[SerializeField]
	public float MOVE_SPEED = 60f;
	/// <summary>
	/// Captured in Awake; each fall below this y starts the next hop.
	/// </summary>
	private Vector2 mBasePos;
	private enum STATE {
		SEARCH,
		ATTACK_DOWN,
		ATTACK_UP,
	}
	private STATE mState;
	private bool mFindFlg;
	private Slime mPlayer;

	protected override void Awake(){
		base.Awake ();
		mBasePos = this.transform.localPosition;
		mState = STATE.SEARCH;
		mPlayer = null;
	}

	protected override void Start () {
		base.Start ();
		mFindFlg = false;
	}
	
	protected override void Update () {
		base.Update ();
		if( mDeathFlg ){
			if( this.transform.localPosition.y > LAND_LINE ){
				DoMove( 0, -5f * Time.deltaTime );
				if( this.transform.localPosition.y <= LAND_LINE ){
					Vector2 pos = this.transform.localPosition;
					pos.y = LAND_LINE;
					this.transform.localPosition = pos;
				}
			}
			return;
		}

		switch( mState ){
		case STATE.SEARCH:
			break;
		case STATE.ATTACK_DOWN:
			// The dive ends as soon as the tracked player is no longer alive.
			if( mPlayer && (mPlayer.IsLive() == false) ){
				mState = STATE.ATTACK_UP;
			}
			break;
		}
		// Sprite 1 shows while rising and while diving; sprite 0 shows only while falling outside
		// ATTACK_DOWN.
		if( RB2D.velocity.y < 0 ){
			if( mState == STATE.ATTACK_DOWN ){
				SPRITE.sprite = SPRITE_LIST[1];
			}
			else {
				SPRITE.sprite = SPRITE_LIST[0];
				if( this.transform.localPosition.y < mBasePos.y ){
					// Zeroing the velocity first gives every hop the same starting speed, however
					// fast the body was falling.
					RB2D.velocity = Vector3.zero;
					if( mState == STATE.SEARCH ){
						if( BLOCK_CHECKER.HitFlg ){
							LEFT_FLG = !LEFT_FLG;
						}
						RB2D.AddForce( new Vector2( MOVE_SPEED * (LEFT_FLG?-1:1), 200f ) );
					}
					else {
						RB2D.AddForce( new Vector2( 0f, 300f ) );
					}
				}
				else if( mState == STATE.ATTACK_UP ){
					mState = STATE.SEARCH;
				}
			}
		}
		else {
			SPRITE.sprite = SPRITE_LIST[1];
		}
	}

	void OnCollisionEnter2D( Collision2D coll ) {
		if( coll.gameObject.tag == "DEATH_BALL" ){
			foreach( Transform n in this.gameObject.transform ){
				GameObject.Destroy( n.gameObject );
			}
			SPRITE.sprite = SPRITE_LIST[2];
			DoDeath();
		}
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerEnter2D( Collider2D collider ){
		if( collider.gameObject.tag == "PLAYER" ){
			if( mState == STATE.SEARCH ){
				mState = STATE.ATTACK_DOWN;
				mPlayer = collider.gameObject.GetComponent<Slime>();
			}
		}
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerStay2D( Collider2D collider ){
	}

	//ChildColliderTrigger.csから呼ばれる
	public void RedirectedOnTriggerExit2D( Collider2D collider ){
		if( collider.gameObject.tag == "PLAYER" ){
			if( mState == STATE.ATTACK_DOWN ){
				mState = STATE.ATTACK_UP;
			}
		}
	}
}
