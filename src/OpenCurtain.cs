/*
 * Fades the attached Image from opaque to clear at OPEN_SPEED alpha per second, then destroys its
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenCurtain : MonoBehaviour {
    public float OPEN_SPEED = 1.0f;

    private Image IMAGE;
    private float mOpacity;

    // Use this for initialization
    void Awake () {
        IMAGE = GetComponent<Image>();
    }

    void Start () {
        mOpacity = 1.0f;
        this.ChangeOpacity(mOpacity);
    }

    // Update is called once per frame
    void Update () {
        float diff = OPEN_SPEED * Time.deltaTime;
        // When OPEN_SPEED or deltaTime is zero or negative, the curtain is removed on the first
        // frame rather than never fading.
        if (diff > 0.0f) {
            mOpacity -= diff;
        } else {
            mOpacity = 0.0f;
        }

        if (mOpacity <= 0.0f) {
            Destroy(this.gameObject);
        } else {
            this.ChangeOpacity(mOpacity);
        }
    }

    void ChangeOpacity(float opacity) {
        Color col = IMAGE.color;
        col.a = opacity;
        IMAGE.color = col;
    }
}
