/*
 * Moves a platform along an ellipse with radii RANGE_X and RANGE_Y around its start position. The
 * angle starts at BASE_DEGREE and decreases by SPEED radians per second. A nonzero PENDULUM_X or
 * PENDULUM_Y folds the offset on that axis to one side of the base, so the path bounces back
 * instead of crossing over. Riders are shifted by the platform's world delta each frame.
 */
using UnityEngine;

public class LiftRotate : RideBase {
	[SerializeField]
	public float SPEED = 0.01f;
	[SerializeField]
	public float RANGE_X = 1f;
	[SerializeField]
	public float RANGE_Y = 1f;
	[SerializeField]
	public int BASE_DEGREE;
	[SerializeField]
	//半分以上波が超えないように、上下左右４方向に半波まで停止する引力を持たせる
	// 0:引力なし ＋:上＋下－ -:左＋右－
	public float PENDULUM_X;
	[SerializeField]
	public float PENDULUM_Y;
	protected Vector2 mBasePos;
	protected Vector3 mPrevPos;
	private float mRadian;

	protected override void Start () {
		base.Start ();
		mBasePos = this.transform.localPosition;
		mPrevPos = this.transform.position;
		mRadian = Mathf.Deg2Rad * BASE_DEGREE;
	}
	
	protected override void Update () {
		base.Update ();
		Vector2 pos = mBasePos;
		pos.x += RANGE_X * Mathf.Cos( mRadian );
		pos.y += RANGE_Y * Mathf.Sin( mRadian );
		// A positive value keeps the offset at or above zero by taking its absolute value, and a
		// negative value keeps it at or below zero; for example, -0.4 becomes +0.4 or stays -0.4.
		// Y is handled the same way.
		if( PENDULUM_X > 0f ){
			//x軸引力設定
			float range = pos.x - mBasePos.x;
			if( range < 0 ){
				range *= -1;
			}
			pos.x = range + mBasePos.x;
		}
		else if( PENDULUM_X < 0f ){
			float range = pos.x - mBasePos.x;
			if( range > 0 ){
				range *= -1;
			}
			pos.x = range + mBasePos.x;
		}
		if( PENDULUM_Y > 0f ){
			//y軸引力設定
			float range = pos.y - mBasePos.y;
			if( range < 0 ){
				range *= -1;
			}
			pos.y = range + mBasePos.y;
		}
		else if( PENDULUM_Y < 0f ){
			float range = pos.y - mBasePos.y;
			if( range > 0 ){
				range *= -1;
			}
			pos.y = range + mBasePos.y;
		}

		this.transform.localPosition = pos;
		// The angle decreases, so with equal radii the path runs clockwise. Wrapping at plus or
		// minus 2π keeps the angle small.
		mRadian -= SPEED * Time.deltaTime;
		if( mRadian > Mathf.PI * 2f ){
			mRadian -= Mathf.PI * 2f;
		}
		else if( mRadian < -Mathf.PI * 2f ){
			mRadian += Mathf.PI * 2f;
		}

		//乗っているオブジェクトを秤に合わせて移動させる
		Vector3 move = this.transform.position - mPrevPos;
		for( var i=mRideObjectList.Count-1; i>=0; --i ){
			GameObject n = mRideObjectList[i];
			Vector2 pos2 = n.transform.position;
			pos2.x += move.x;
			pos2.y += move.y;
			n.transform.position = pos2;
		}
		//座標記憶
		mPrevPos = this.transform.position;
	}
}
