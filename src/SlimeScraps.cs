/*
 * A pool of 16 scrap pieces created once in Awake as inactive children. DoBurst reactivates every
 * piece at this object's origin and throws each one, so later deaths reuse the same objects and
 * restart any piece that is still fading.
 */
using System.Collections.Generic;
using UnityEngine;


public class SlimeScraps : MonoBehaviour
{
    public GameObject PREFAB_SCRAP;

    List<SlimeScrap> mScrapList;


    // Use this for initialization
    void Awake()
    {
        mScrapList = new List<SlimeScrap>();
        for( int i = 0 ; i < 16 ; ++i )
        {
            GameObject obj = Instantiate( PREFAB_SCRAP, Vector3.zero, Quaternion.identity ) as GameObject;
            obj.SetActive( false );
            // Parenting each piece here makes local zero the burst point.
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector2.zero;

            SlimeScrap scrap = obj.GetComponent<SlimeScrap>();
            mScrapList.Add( scrap );
        }
    }

    public void DoBurst()
    {
        foreach( SlimeScrap scrap in mScrapList )
        {
            scrap.gameObject.SetActive( true );
            scrap.gameObject.transform.localPosition = Vector2.zero;
            scrap.DoBurst();
        }
    }
}
