using UnityEngine;

public class Barrier : MonoBehaviour
{

	private SpriteRenderer SPRITE;

	private float mWaitTime;

	// Use this for initialization
	void Awake()
	{
		SPRITE = GetComponent<SpriteRenderer>();
	}

	// Use this for initialization
	void Start()
	{
		mWaitTime = 0;
	}

	// Update is called once per frame
	void Update()
	{
		mWaitTime -= Time.deltaTime;
		if ( mWaitTime <= 0 )
		{
			mWaitTime = 0.05f;

			SPRITE.color = new Color( Random.Range( 0f, 1f ), Random.Range( 0f, 1f ), 1f, 0.25f );
		}
	}

	void OnCollisionEnter2D( Collision2D coll )
	{

	}
}
