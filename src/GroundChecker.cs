/*
 * A foot trigger: touching a BLOCK tells CHECK_TARGET it has landed, and touching a SPRING
 * launches it. Other tags are ignored.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour
{
    public Slime CHECK_TARGET;

	void OnTriggerEnter2D( Collider2D collision )
    {
        string tag = collision.transform.gameObject.tag;
        if( tag == "BLOCK" )
        {
            CHECK_TARGET.DoLanding();
        }
        else if( tag == "SPRING" )
        {
            CHECK_TARGET.DoSpringJump();
        }
    }
}
