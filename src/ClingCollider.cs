/*
 * A wall sensor whose ClingFlg follows contact with triggers tagged BLOCK; ClingChecker reads and
 * resets it.
 */
using UnityEngine;

public class ClingCollider : MonoBehaviour
{
    bool mClingFlg;

    public bool ClingFlg
    {
        get{ return mClingFlg; }
        set{ mClingFlg = value; }
    }

    void Awake()
    {
        mClingFlg = false;
    }

    void OnTriggerEnter2D( Collider2D collision )
    {
        if( collision.transform.gameObject.tag == "BLOCK" )
        {
            mClingFlg = true;
        }
    }

    void OnTriggerExit2D( Collider2D collision )
    {
        if( collision.transform.gameObject.tag == "BLOCK" )
        {
            mClingFlg = false;
        }
    }

    /// <summary>
    /// Setting the flag again on each physics step restores it after ResetCling, or after leaving
    /// one of two overlapping blocks.
    /// </summary>
    void OnTriggerStay2D( Collider2D collision )
    {
        if( collision.transform.gameObject.tag == "BLOCK" )
        {
            mClingFlg = true;
        }
    }
}
