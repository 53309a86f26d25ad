/*
 * Rotates the object about z in steps of ROLL_DEGREE at ROLL_SPEED degrees per second, pausing
 * STOP_TIME between steps after an initial FIRST_STOP_TIME. ROLL_LEFT makes the angle increase.
 */
using UnityEngine;

public class ObjRoll : MonoBehaviour {
	public float DEFAULT_DEGREE;
	public float ROLL_SPEED = 400;
	public float ROLL_DEGREE = 90;
	public bool ROLL_LEFT;
	public float STOP_TIME = 1;
	public float FIRST_STOP_TIME;
	private float mNowDegree;
	private float mRestMoveDegree;
	private float mWaitTime;
	// Use this for initialization
	void Awake () {
		mNowDegree = DEFAULT_DEGREE;
		mWaitTime = FIRST_STOP_TIME;
		// With FIRST_STOP_TIME at 0, rolling starts on the first frame using this amount.
		mRestMoveDegree = ROLL_DEGREE;
	}
	
	// Update is called once per frame
	void Update () {
		if( mWaitTime > 0f ){
			mWaitTime -= Time.deltaTime;
			if( mWaitTime <= 0f ){
				mWaitTime = 0f;
				mRestMoveDegree = ROLL_DEGREE;
			}
		}
		else {
			//ロール中
			float ADD = ROLL_SPEED * Time.deltaTime;
			// Clamping makes each step land exactly; for example, 400 × 0.05 = 20 with 10
			// remaining moves only 10.
			if( ADD > mRestMoveDegree ){
				ADD = mRestMoveDegree;
			}
			//ロール
			mNowDegree += ADD * (ROLL_LEFT?1:-1);
			mRestMoveDegree -= ADD;
			if( mRestMoveDegree <= 0 ){
				//ロール終了
				mWaitTime = STOP_TIME;
			}
			if( mNowDegree < 0 ){
				mNowDegree += 360;
			}
			else if( mNowDegree > 360 ){
				mNowDegree -= 360;
			}
			this.transform.localRotation = Quaternion.Euler( 0, 0, mNowDegree );
		}
	}
}
