/*
 * Makes a platform sink while anything rides it and rise back to its start height when it is
 * empty. After DELAY_TIME seconds of riding it descends at DOWN_SPEED. When empty it climbs at
 * UP_SPEED, clamped at the base y, and the delay is rearmed. Riders in the inherited list are then
 * shifted by the platform's world delta for the frame.
 */
using UnityEngine;

public class LiftFall : RideBase {
	[SerializeField]
	public float DOWN_SPEED = 1f;
	[SerializeField]
	public float UP_SPEED = 0.5f;
	[SerializeField]
	public float DELAY_TIME = 0.1f;
	protected Vector2 mBasePos;
	protected Vector3 mPrevPos;
	protected float mDelayTime;

	protected override void Start () {
		base.Start ();
		mBasePos = this.transform.localPosition;
		mPrevPos = this.transform.position;
		mDelayTime = DELAY_TIME;
	}

	protected override void Update () {
		base.Update ();
		if( mRideObjectList.Count > 0 ){
			if( mDelayTime > 0f ){
				mDelayTime -= Time.deltaTime;
			}
			else {
				Vector2 pos = this.transform.localPosition;
				pos.y -= DOWN_SPEED * Time.deltaTime;
				this.transform.localPosition = pos;
			}
		}
		else if( this.transform.localPosition.y < mBasePos.y ){
			Vector2 pos = this.transform.localPosition;
			pos.y += UP_SPEED * Time.deltaTime;
			// Clamp example: with base 0, at -0.1 and a rise of 0.15, y would be 0.05 and is set
			// to 0.
			if( pos.y > mBasePos.y ){
				pos.y = mBasePos.y;
			}
			this.transform.localPosition = pos;
			mDelayTime = DELAY_TIME;
		}
		else {
			mDelayTime = DELAY_TIME;
		}
		
		//乗っているオブジェクトを秤に合わせて移動させる
		Vector3 move = this.transform.position - mPrevPos;
		for( var i=mRideObjectList.Count-1; i>=0; --i ){
			GameObject n = mRideObjectList[i];
			Vector2 pos = n.transform.position;
			pos.x += move.x;
			pos.y += move.y;
			n.transform.position = pos;
		}
		//座標記憶
		mPrevPos = this.transform.position;
	}
}
