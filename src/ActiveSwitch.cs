/*
 * Shows an on or off sprite and drives TARGET's active state from contact with a PLAYER-tagged
 * collider, playing the switch sound on each change. Leaving the trigger switches off at once or,
 * when OFF_TIMER is above zero, starts a countdown that Update finishes; re-entering while still
 * on cancels that countdown.
 */
using UnityEngine;

public class ActiveSwitch : MonoBehaviour
{
	public Sprite SPRITE_ON;
	public Sprite SPRITE_OFF;
	public GameObject TARGET;
	public float OFF_TIMER;

	public bool ON_IS_ACTIVE = true;

	private bool mSwitchFlg;
	public bool SwitchFlg
	{
		get
		{
			return mSwitchFlg;
		}

		set
		{
			if ( mSwitchFlg != value )
			{
				SPRITE.sprite = ( value == true ) ? SPRITE_ON : SPRITE_OFF;
				mSwitchFlg = value;

				// With ON_IS_ACTIVE false the TARGET is inverted, so it is active while the switch
				// is off.
				if ( ON_IS_ACTIVE )
				{
					TARGET.gameObject.SetActive( value );
				}
				else
				{
					TARGET.gameObject.SetActive( ( value == true ) ? false : true );
				}
			}
		}
	}

	private float mOffTimer;

	private SpriteRenderer SPRITE;


	// Use this for initialization
	void Awake()
	{
		SPRITE = GetComponent<SpriteRenderer>();
	}

	// Use this for initialization
	void Start()
	{
		mSwitchFlg = true;
		// mSwitchFlg is forced true first so that assigning false passes the setter's change check
		// and applies the off sprite and TARGET state.
		SwitchFlg = !mSwitchFlg;

		mOffTimer = 0;
	}

	// Update is called once per frame
	void Update()
	{
		if ( mOffTimer > 0 )
		{
			mOffTimer -= Time.deltaTime;
			if ( mOffTimer <= 0 )
			{
				mOffTimer = 0;

				SwitchFlg = false;
				AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_SWITCH );
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if ( collision.gameObject.tag == "PLAYER" )
		{
			if ( SwitchFlg == true )
			{
				mOffTimer = 0;
			}
			else
			{
				SwitchFlg = true;
				AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_SWITCH );
			}
		}
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		if ( collision.gameObject.tag == "PLAYER" )
		{
			if ( OFF_TIMER > 0 )
			{
				mOffTimer = OFF_TIMER;
			}
			else
			{
				SwitchFlg = false;
				AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_SWITCH );
			}
		}
	}
}
