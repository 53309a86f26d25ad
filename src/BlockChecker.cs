/*
 * Keeps HitFlg true while this trigger touches any collider tagged BLOCK.
 */
using UnityEngine;

public class BlockChecker : MonoBehaviour
{
    bool mHitFlg;

    public bool HitFlg
    {
        get{ return mHitFlg; }
        set{ mHitFlg = value; }
    }

    void Awake()
    {
        mHitFlg = false;
    }

    void OnTriggerEnter2D( Collider2D collision )
    {
        if( collision.transform.gameObject.tag == "BLOCK" )
        {
            mHitFlg = true;
        }
    }

    void OnTriggerExit2D( Collider2D collision )
    {
        if( collision.transform.gameObject.tag == "BLOCK" )
        {
            // Leaving one block clears the flag even if another block still overlaps; Stay sets it
            // again on the next physics step.
            mHitFlg = false;
        }
    }

    void OnTriggerStay2D( Collider2D collision )
    {
        if( collision.transform.gameObject.tag == "BLOCK" )
        {
            mHitFlg = true;
        }
    }
}
