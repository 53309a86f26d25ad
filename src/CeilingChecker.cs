/*
 * IsCling always returns false, so it never blocks Slime's jumps.
 */
using UnityEngine;

public class CeilingChecker : MonoBehaviour
{
    public ClingCollider CLING_COL_U;


    public bool IsCling()
    {
        return false;
    }
}
