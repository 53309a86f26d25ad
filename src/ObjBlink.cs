/*
 * Toggles BLINK_GROUP on and off, first after FIRST_WAIT_TIME, then keeps it shown for ON_TIME and
 * hidden for OFF_TIME.
 */
using UnityEngine;

public class ObjBlink : MonoBehaviour {
	public GameObject BLINK_GROUP;
	public bool ON_START = true;
	public float ON_TIME = 1;
	public float OFF_TIME = 1;
	public float FIRST_WAIT_TIME;
	private float mWaitTime;
	// Use this for initialization
	void Start () {
		BLINK_GROUP.SetActive( ON_START );
		mWaitTime = FIRST_WAIT_TIME;
	}
	
	// Update is called once per frame
	void Update () {
		mWaitTime -= Time.deltaTime;
		if( mWaitTime <= 0 ){
			BLINK_GROUP.SetActive( !BLINK_GROUP.activeInHierarchy );
			mWaitTime = BLINK_GROUP.activeInHierarchy ? ON_TIME : OFF_TIME;
		}
	}
}
