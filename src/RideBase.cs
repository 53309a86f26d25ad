/*
 * Base for platforms that track the PLAYER-tagged objects inside their trigger; subclasses
 * override the virtual hooks and read mRideObjectList.
 */
using UnityEngine;
using System.Collections.Generic;

public class RideBase : MonoBehaviour {
    protected List<GameObject> mRideObjectList = new List<GameObject>();

    protected virtual void Awake() {
        
    }

    protected virtual void Start() {
        
    }

    protected virtual void Update() {
        // Walks backwards so removals do not skip entries, and drops objects that became inactive
        // while on board.
        for (int i = this.mRideObjectList.Count - 1; i >= 0; --i) {
            GameObject obj = this.mRideObjectList[i];
            if (!obj.activeInHierarchy) {
                this.mRideObjectList.Remove(obj);
            }
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "PLAYER") {
            // There is no duplicate check, so two player colliders add the object twice and one
            // exit removes only one copy.
            this.mRideObjectList.Add(other.gameObject);
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.tag == "PLAYER") {
            this.mRideObjectList.Remove(other.gameObject);
        }
    }
}
