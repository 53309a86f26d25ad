/*
 * Pairs the left and right wall sensors: IsCling reads the side the slime faces, and ResetCling
 * clears both, as InitData does.
 */
using UnityEngine;

public class ClingChecker : MonoBehaviour
{
    public ClingCollider CLING_COL_L;
    public ClingCollider CLING_COL_R;


    public void ResetCling()
    {
        CLING_COL_L.ClingFlg = false;
        CLING_COL_R.ClingFlg = false;
    }

    public bool IsCling(bool left)
    {
        if( left )
        {
            return CLING_COL_L.ClingFlg;
        }
        else
        {
            return CLING_COL_R.ClingFlg;
        }
    }
}
