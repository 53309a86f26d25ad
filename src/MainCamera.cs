/*
 * Letterboxes or pillarboxes the camera viewport to ASPECT_X:ASPECT_Y, with the default being 2:3.
 * The viewport is computed once in Awake from the screen size at that moment.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{
	public float ASPECT_X = 2f;
	public float ASPECT_Y = 3f;

	void Awake()
	{
		resetAspect();
	}

	// Update is called once per frame
	void Update()
	{


	}

	// 変形アスペクト対応
	void resetAspect()
	{
		Camera camera = GetComponent<Camera>();

		camera.rect = calcAspect( ASPECT_X, ASPECT_Y );
	}

	// 高さ変化アスペクト対応
	private Rect calcAspect( float width, float height )
	{
		Rect rect = new Rect( 0f, 0f, 1f, 1f );
		float targetAspect = width / height;
		float windowAspect = ( float )Screen.width / ( float )Screen.height;
		float scaleHeight = windowAspect / targetAspect;

        // Narrower screens keep full width and get bars above and below: a 1080x1920 screen gives
        // scaleHeight 0.5625 / 0.667 = 0.84375 and y = 0.078.
        if ( 1.0 >= scaleHeight )
        {
            rect.x = 0f;
            rect.y = (1f - scaleHeight) / 2.0f;
            rect.width = 1f;
            rect.height = scaleHeight;
        }
        else
        {
            // Wider screens keep full height: a 1920x1080 screen gives scaleWidth 0.375, centred
            // at x = 0.3125.
            float scaleWidth = 1f / scaleHeight;
            rect.x = (1f - scaleWidth) / 2.0f;
            rect.y = 0f;
            rect.width = scaleWidth;
            rect.height = 1f;
        }

		return rect;
	}
}
