/*
 * Moves every object in the inherited mRideObjectList along local x by MOVE_SPEED units per
 * second, and scrolls the belt by cycling through SPRITE_LIST.
 */
using UnityEngine;

public class Conveyor : RideBase
{
	public Sprite[] SPRITE_LIST;

	private SpriteRenderer SPRITE;

	public float MOVE_SPEED = 1f;

	private int mSpriteIndex;
	private float mAnmWaitTime;

	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		SPRITE = GetComponent<SpriteRenderer>();

		mSpriteIndex = 0;
		mAnmWaitTime = 0f;
	}

	// Update is called once per frame
	protected override void Update()
	{
		base.Update();

		foreach ( var ride in mRideObjectList )
		{
			Vector2 vec = ride.transform.localPosition;
			vec.x += MOVE_SPEED * Time.deltaTime;

			ride.transform.localPosition = vec;
		}

		if ( MOVE_SPEED != 0 )
		{
			float speed = Mathf.Abs( MOVE_SPEED );
			mAnmWaitTime -= Time.deltaTime;
			if ( mAnmWaitTime <= 0 )
			{
				// The frame interval shrinks as speed grows: MOVE_SPEED 2 or -2 gives 0.12 / 2 =
				// 0.06 s per frame. Zero speed freezes the animation.
				mAnmWaitTime = 0.12f / speed;

				if ( SPRITE_LIST.Length > 0 )
				{
					// Positive speed steps the index down, wrapping from 0 to the last sprite;
					// negative speed steps it up, wrapping through the modulo.
					if ( MOVE_SPEED >= 0 )
					{
						mSpriteIndex -= 1;
						if ( mSpriteIndex < 0 )
						{
							mSpriteIndex = SPRITE_LIST.Length - 1;
						}
					}
					else
					{
						mSpriteIndex += 1;
						mSpriteIndex %= SPRITE_LIST.Length;
					}

					SPRITE.sprite = SPRITE_LIST[mSpriteIndex];
				}
			}
		}
	}
}
