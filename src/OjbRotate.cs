/*
 * Moves an object around an ellipse of RANGE_X by RANGE_Y centred on its starting local position.
 * It starts at BASE_DEGREE and turns at SPEED radians per second. A nonzero PENDULUM_X or
 * PENDULUM_Y folds that axis onto one side of the centre, so the object swings back and forth
 * there instead of circling.
 */
using UnityEngine;

public class OjbRotate : MonoBehaviour {
    public int	BASE_DEGREE	    	= 0;
    public float RANGE_X	    		= 1.0f;
    public float RANGE_Y	    		= 1.0f;
    public float PENDULUM_X	    	= 0.0f;
    public float PENDULUM_Y	    	= 0.0f;
    public float SPEED		    	  = 1.0f;

    protected Vector2 mBasePos		= new Vector2();

    protected Vector3	mPrevPos		  = new Vector3();
    private   float		mRadian			  = 0;

    void Start() {
        mBasePos = this.transform.localPosition;
        mPrevPos = this.transform.position;
        mRadian  = Mathf.Deg2Rad * this.BASE_DEGREE;
    }

    void Update() {
        Vector2 pos = mBasePos;
        pos.x += RANGE_X * Mathf.Cos(mRadian);
        pos.y += RANGE_Y * Mathf.Sin(mRadian);

        if (this.PENDULUM_X > 0.0f) {
            // A positive pendulum keeps x at or right of the base and a negative one at or left of
            // it: an offset of -0.5 becomes +0.5 in the first case and stays -0.5 in the second.
            float range = pos.x - this.mBasePos.x < 0.0f ? -1.0f : 1.0f;
            pos.x = range * (pos.x - this.mBasePos.x) + this.mBasePos.x ;
        } else if (this.PENDULUM_X < 0.0f) {
            float range = pos.x - this.mBasePos.x > 0.0f ? -1.0f : 1.0f;
            pos.x = range * (pos.x - this.mBasePos.x) + this.mBasePos.x ;
        }
        if (this.PENDULUM_Y > 0.0f) {
            float range = pos.y - this.mBasePos.y < 0.0f ? -1.0f : 1.0f;
            pos.y = range * (pos.y - this.mBasePos.y) + this.mBasePos.y ;
        } else if (this.PENDULUM_Y < 0.0f) {
            float range = pos.y - this.mBasePos.y > 0.0f ? -1.0f : 1.0f;
            pos.y = range * (pos.y - this.mBasePos.y) + this.mBasePos.y ;
        }

        this.transform.localPosition = pos;

        // The angle decreases, so positive SPEED and ranges run clockwise; it is wrapped to within
        // one turn of zero.
        mRadian -= this.SPEED * Time.deltaTime;
        if (mRadian > (Mathf.PI * 2.0f)) {
            mRadian -= (Mathf.PI * 2.0f);
        } else if (mRadian < -(Mathf.PI * 2.0f)) {
            mRadian += (Mathf.PI * 2.0f);
        }
    }
}
