/*
 * Makes the Text on the same object blink for as long as the object runs, flipping its enabled
 * state every INTERVAL seconds from a coroutine started in Start.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class TextBlinker : MonoBehaviour
{
    public float INTERVAL = 1.0f;


    private Text TEXT;

    void Awake()
    {
        TEXT = GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine( "Blink" );
    }

    IEnumerator Blink()
    {
        while( true )
        {
            yield return new WaitForSeconds( INTERVAL );
            TEXT.enabled = !TEXT.enabled;
        }
    }

}
