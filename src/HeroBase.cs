/*
 * Shared base for the enemy heroes. Awake caches the sprite renderer, body and box collider, and
 * Update mirrors the object horizontally whenever LEFT_FLG changes. DoMove nudges the local
 * position, and DoDeath freezes physics and disables every box collider. Subclasses call the base
 * Update first and then check mDeathFlg themselves.
 */
using UnityEngine;

public class HeroBase : MonoBehaviour {
	[SerializeField]
	public bool LEFT_FLG;
	protected SpriteRenderer SPRITE;
	protected Rigidbody2D RB2D;
	protected BoxCollider2D COLLIDER;
	protected bool mDeathFlg;
	private bool mLeftFlgCache;

	protected virtual void Awake(){
		SPRITE = GetComponent<SpriteRenderer>();
		RB2D = GetComponent<Rigidbody2D>();
		COLLIDER = GetComponent<BoxCollider2D>();
	}

	protected virtual void Start () {
		mDeathFlg = false;
	}
	
	protected virtual void Update () {
		if( mDeathFlg ){
			return;
		}
		// mLeftFlgCache starts false, so a hero saved with LEFT_FLG true gets x scale -1 on its
		// first live frame.
		if( mLeftFlgCache != LEFT_FLG ){
			mLeftFlgCache = LEFT_FLG;
			Vector2 scale = Vector2.one;
			scale.x = mLeftFlgCache ? -1 : 1;
			this.transform.localScale = scale;
		}
	}

	public bool IsDeath(){
		return mDeathFlg;
	}

	protected void DoMove( float x, float y ){
		Vector2 pos = this.transform.localPosition;
		pos.x += x;
		pos.y += y;
		this.transform.localPosition = pos;
	}

	protected void DoDeath(){
		mDeathFlg = true;
		RB2D.isKinematic = true;//地面に設置しなくなるように
		COLLIDER.enabled = false;//当たり判定無効化
		BoxCollider2D[] colliderList = this.GetComponents<BoxCollider2D>();
		foreach( BoxCollider2D n in colliderList ){
			n.enabled = false;
		}
		AudioManager.Instance.PlayOneShotSe( SoundId.ID.SE_HERO_DEATH );	//ヒーロ死亡時
	}
}
