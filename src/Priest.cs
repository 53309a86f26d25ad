/*
 * Alternates sprites 0 and 1 every 0.2 seconds and kills the priest on a DEATH_BALL collision
 * unless the contact is with its BARRIER. A DAMAGE-tagged object leaving contact switches the
 * barrier off.
 */
using UnityEngine;

public class Priest : HeroBase {
	[SerializeField]
	public Sprite[] SPRITE_LIST;
	private float mWaitTime;
	private int mPicNo;
	[SerializeField]
	public GameObject BARRIER;

	protected override void Start () {
		base.Start ();
		mWaitTime = 0f;
		mPicNo = 0;
	}
	
	protected override void Update () {
		base.Update ();
		if( mDeathFlg ){
			return;
		}

		mWaitTime -= Time.deltaTime;
		if( mWaitTime <= 0f ){
			mWaitTime = 0.2f;
			SPRITE.sprite = SPRITE_LIST[mPicNo];
			// 1 - mPicNo alternates between 0 and 1.
			mPicNo = 1-mPicNo;
		}
	}

	void OnCollisionEnter2D( Collision2D coll ) {
		if( coll.gameObject == BARRIER ){
			//バリア当たり判定で接触しているようなら処理無し
			return;
		}
		if( coll.gameObject.tag == "DEATH_BALL" ){
			SPRITE.sprite = SPRITE_LIST[2];
			DoDeath();
		}
	}

	void OnCollisionExit2D( Collision2D coll ) {
		//騎士RPG専用
		if( coll.gameObject.tag == "DAMAGE" ){
			BARRIER.SetActive( false );
		}
	}
}
