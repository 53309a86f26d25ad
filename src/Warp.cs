/*
 * Spinning, pulsing warp marker. When TARGET is set, a PLAYER-tagged object entering the trigger
 * is moved just below the target and stopped. Without a target it is only drawn.
 */
using UnityEngine;

public class Warp : MonoBehaviour {
    public GameObject					TARGET	  = null;
    private SpriteRenderer SPRITE	= null;

    private float	mNowDegree	= 0;

    // Use this for initialization
    void Awake () {
        SPRITE = GetComponent<SpriteRenderer>();
        
        // Linked warps are tinted dark grey and mostly opaque, while unlinked ones keep their
        // colours at alpha 0.2.
        float mul = this.TARGET ? 0.25f : 1.0f;
        float a   = this.TARGET ? 0.75f : 0.2f;
        
        SPRITE.color = new Color(mul, mul, mul, a);
    }

    void Start () {
    }

    void Update () {
        // Turns 5 degrees per frame, so the spin rate follows the frame rate; scale swings between
        // 0.8 and 1.0 with the sine of the angle.
        this.mNowDegree -= 5.0f;
        if (this.mNowDegree < 0.0f) {
            this.mNowDegree += 360.0f;
        }
        this.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, this.mNowDegree);
        
        float scale = 0.9f + Mathf.Sin(this.mNowDegree * Mathf.Deg2Rad) * 0.1f;
        this.transform.localScale = new Vector2(scale, scale);
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (this.TARGET != null && collider.gameObject.tag == "PLAYER" ) {
            Vector2 pos = this.TARGET.gameObject.transform.position;
            // Places the player half a unit below the target and zeroes its velocity; the entering
            // object must have a Rigidbody2D.
            pos.y -= 0.5f;
            collider.gameObject.transform.position = pos;
            collider.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            AudioManager.Instance.PlayOneShotSe(SoundId.ID.SE_WARP);
        }
    }
}
