/*
 * Base for bullets: Update mirrors the object by its x scale whenever LEFT_FLG changes, and DoMove
 * shifts the local position by a given offset. Awake caches the SpriteRenderer for subclasses.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour {
	[SerializeField]
	public bool LEFT_FLG;
	protected SpriteRenderer SPRITE;
	private bool mLeftFlgCache;

	protected virtual void Awake(){
		SPRITE = GetComponent<SpriteRenderer>();
	}

	protected virtual void Start () {
	}

	protected virtual void Update () {
		if( mLeftFlgCache != LEFT_FLG ){
			mLeftFlgCache = LEFT_FLG;
			Vector2 scale = Vector2.one;
			scale.x = mLeftFlgCache ? -1 : 1;
			this.transform.localScale = scale;
		}
	}

	protected void DoMove( float x, float y ){
		Vector2 pos = this.transform.localPosition;
		pos.x += x;
		pos.y += y;
		this.transform.localPosition = pos;
	}
}
