/*
 * One fragment of the death burst. DoBurst makes it solid and dynamic, sets opacity to 2 and
 * throws it with a random force. Update lowers the opacity by 1 per second and hides the fragment
 * at zero. Because the sprite alpha is clamped to 1, it stays fully visible for the first second
 * and fades over the next.
 */
using UnityEngine;

public class SlimeScrap: MonoBehaviour
{
    SpriteRenderer SPRITE;
    Rigidbody2D RB2D;
    CircleCollider2D COLLIDER;

    float mOpacity;


    void Awake()
    {
		SPRITE = GetComponent<SpriteRenderer>();
        RB2D = GetComponent<Rigidbody2D>();
        COLLIDER = GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        mOpacity -= 1.0f * Time.deltaTime;
        if( mOpacity <= 0 )
        {
            gameObject.SetActive( false );
        }
        else
        {
            SetOpacity( mOpacity );
        }
    }

    void OnCollisionEnter2D( Collision2D col )
    {
        if( ( col.gameObject.tag != "PLAYER" ) &&
            ( col.gameObject.tag != "SCRAP" ) )
        {
            // Hitting anything but the player or another scrap while falling freezes the piece
            // where it lands.
            if( RB2D.velocity.y < 0 )
            {
                COLLIDER.isTrigger = true;
                RB2D.isKinematic = true;
            }
        }
    }

    public void DoBurst()
    {
        COLLIDER.isTrigger = false;
        RB2D.isKinematic = false;

        mOpacity = 2.0f;
        SetOpacity( mOpacity );

        if( RB2D )
        {
            float forceX = Random.Range( -100f, 100f );
            float forceY = Random.Range( 150f, 350f );

            RB2D.AddForce( new Vector2( forceX, forceY ) );
        }
    }

    void SetOpacity( float opacity )
    {
        if( opacity > 1.0f ) opacity = 1.0f;

        Color color = SPRITE.color;
        color.a = opacity;
        SPRITE.color = color;
    }
}
