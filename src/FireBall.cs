/*
 * Bullet that travels horizontally at MOVE_X units per second through the inherited DoMove,
 * leftward when LEFT_FLG is set. It alternates two sprites every 0.1 s and deactivates on touching
 * a BLOCK-tagged collider.
 */
using UnityEngine;

public class FireBall : BulletBase
{
	public Sprite[] SPRITE_LIST;

	public float MOVE_X = 5f;

	private float mPoseWaitTime;
	private int mPicNo;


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

		DoMove( ( MOVE_X * Time.deltaTime * ( ( LEFT_FLG == true ) ? -1f : 1f ) ), 0f );

		mPoseWaitTime -= Time.deltaTime;
		if ( mPoseWaitTime <= 0 )
		{
			mPoseWaitTime = 0.1f;

			SPRITE.sprite = SPRITE_LIST[mPicNo];
			mPicNo = 1 - mPicNo;
		}
	}

	void OnTriggerEnter2D( Collider2D collision )
	{
		if ( collision.transform.tag == "BLOCK" )
		{
			gameObject.SetActive( false );
		}
	}
}
