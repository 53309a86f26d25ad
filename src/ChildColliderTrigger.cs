/* ---------------------------------------------------------
 * @title   子オブジェクトのコライダーから親オブジェクトへOnTrigger系関数を飛ばすコード
 ------------------------------------------------------------*/
using UnityEngine;

/// <summary>
/// Passes a child collider's trigger events up to the parent object, which must define the matching
/// Redirected method taking the Collider2D.
/// </summary>
public class ChildColliderTrigger : MonoBehaviour {

	private GameObject parent;

	private void Awake() {
		// Needs a parent transform. The parent is looked up once here, so later reparenting is not
		// followed.
		parent = transform.parent.gameObject;
	}

	private void OnTriggerEnter2D(Collider2D collider) {
		// Events are dropped while the parent is inactive in the hierarchy.
		if ( parent.activeInHierarchy ) {
			parent.SendMessage( "RedirectedOnTriggerEnter2D", collider );
		}
	}

	private void OnTriggerStay2D(Collider2D collider) {
		if ( parent.activeInHierarchy ) {
			parent.SendMessage( "RedirectedOnTriggerStay2D", collider );
		}
	}

	private void OnTriggerExit2D(Collider2D collider) {
		if ( parent.activeInHierarchy ) {
			parent.SendMessage( "RedirectedOnTriggerExit2D", collider );
		}
	}
}
