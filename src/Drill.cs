/*
 * Timed hazard that loops WAIT, APPEAR1, APPEAR2, ROTATE, DISAPPEAR1, DISAPPEAR2, with its
 * collider enabled only during ROTATE. START_WAIT_TIME sets the first wait, each appear or
 * disappear step lasts 0.05 s, ROTATE lasts ATTACK_TIME, and later waits last WAIT_TIME. With the
 * defaults, each loop after the first takes 1.0 + 4 × 0.05 + 1.0 = 2.2 s. Disappearing replays the
 * appear sprites in reverse order.
 */
using UnityEngine;

public class Drill : MonoBehaviour
{
	enum STATE
	{
		WAIT = 0,	// 待ち中
		APPEAR1,	// 出現中１
		APPEAR2,	// 出現中２
		ROTATE,		// 回転中
		DISAPPEAR1, // 消去中１
		DISAPPEAR2, // 消去中２
	};

	private const float ANIMATION_INTERVAL = 0.05f;

	public Sprite SPRITE_WAIT;
	public Sprite SPRITE_APPEAR1;
	public Sprite SPRITE_APPEAR2;
	public Sprite SPRITE_ROTATE1;
	public Sprite SPRITE_ROTATE2;

	public float START_WAIT_TIME;
	public float ATTACK_TIME = 1.0f;
	public float WAIT_TIME = 1.0f;

	private SpriteRenderer SPRITE;
	private Collider2D COLLIDER;

	private STATE mState;
	private float mWaitTime;
	private float mWaitAnimationTime;

	private bool mRotateSwitch;

	// Use this for initialization
	void Awake()
	{
		SPRITE = GetComponent<SpriteRenderer>();
		COLLIDER = GetComponent<Collider2D>();
	}

	// Use this for initialization
	void Start()
	{
		mState = STATE.WAIT;
		mWaitTime = START_WAIT_TIME;
		mWaitAnimationTime = 0f;

		SPRITE.sprite = SPRITE_WAIT;
		COLLIDER.enabled = false;
		mRotateSwitch = false;
	}

	// Update is called once per frame
	void Update()
	{
		mWaitTime -= Time.deltaTime;
		// At most one state change happens per frame, and any overshoot below zero is discarded
		// rather than carried into the next duration.
		if ( mWaitTime <= 0 )
		{
			switch ( mState )
			{
				case STATE.WAIT:
					mState = STATE.APPEAR1;
					mWaitTime = ANIMATION_INTERVAL;
					SPRITE.sprite = SPRITE_APPEAR1;
					COLLIDER.enabled = false;
					break;
				case STATE.APPEAR1:
					mState = STATE.APPEAR2;
					mWaitTime = ANIMATION_INTERVAL;
					SPRITE.sprite = SPRITE_APPEAR2;
					break;
				case STATE.APPEAR2:
					mState = STATE.ROTATE;
					mWaitTime = ATTACK_TIME;
					SPRITE.sprite = SPRITE_ROTATE1;
					COLLIDER.enabled = true;
					break;
				case STATE.ROTATE:
					mState = STATE.DISAPPEAR1;
					mWaitTime = ANIMATION_INTERVAL;
					SPRITE.sprite = SPRITE_APPEAR2;
					COLLIDER.enabled = false;
					break;
				case STATE.DISAPPEAR1:
					mState = STATE.DISAPPEAR2;
					mWaitTime = ANIMATION_INTERVAL;
					SPRITE.sprite = SPRITE_APPEAR1;
					break;
				case STATE.DISAPPEAR2:
					mState = STATE.WAIT;
					mWaitTime = WAIT_TIME;
					SPRITE.sprite = SPRITE_WAIT;
					break;
			}
		}

		// 回転中の場合は、アニメーションの処理
		if ( mState == STATE.ROTATE )
		{
			// This runs after the state switch, so it also acts in the frame ROTATE is entered.
			// The rotate frames then alternate every 0.1 s.
			mWaitAnimationTime -= Time.deltaTime;
			if ( mWaitAnimationTime <= 0 )
			{
				SPRITE.sprite = ( mRotateSwitch == true ) ? SPRITE_ROTATE1 : SPRITE_ROTATE2;
				mRotateSwitch = !( mRotateSwitch );
				mWaitAnimationTime = 0.1f;
			}
		}
	}
}
