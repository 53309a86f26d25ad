/*
 * Bullet thrown in an arc by one impulse from DoThrow, after which Rigidbody2D physics move it. It
 * flips between two sprites every 0.1 s and deactivates on its tenth collision after a throw.
 */
using UnityEngine;

public class DeathBall : BulletBase
{
	public Sprite[] SPRITE_LIST;

	public float MOVE_X = 5f;

	private Rigidbody2D RB2D;

	private float mPoseWaitTime;
	private int mPicNo;

	private int mLifeCnt;

	protected override void Awake()
	{
		base.Awake();
		RB2D = GetComponent<Rigidbody2D>();
	}

	// Use this for initialization
	protected override void Start()
	{
		base.Start();

		mPicNo = 0;
		mPoseWaitTime = 0f;
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		mPoseWaitTime -= Time.deltaTime;
		if ( mPoseWaitTime <= 0 )
		{
			mPoseWaitTime = 0.1f;

			SPRITE.sprite = SPRITE_LIST[mPicNo];
			// Toggles between 0 and 1, so SPRITE_LIST needs at least two sprites.
			mPicNo = 1 - mPicNo;
		}
	}

	private void OnCollisionEnter2D( Collision2D coll )
	{
		mLifeCnt -= 1;
		if ( mLifeCnt <= 0 )
		{
			gameObject.SetActive( false );
		}
	}

	public void DoThrow( bool left )
	{
		LEFT_FLG = left;

		mLifeCnt = 10;
		gameObject.SetActive( true );
		// The force is (-200, 400) when thrown left and (200, 400) otherwise.
		RB2D.AddForce( new Vector2( 200f * ( ( left == true ) ? -1f : 1f ), 400f ) );
	}
}
