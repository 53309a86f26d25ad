/*
 * Base scene controller: on pause it runs the subclass pause hook then saves data; on resume it
 * runs only the resume hook.
 */
using UnityEngine;

public class SceneManagerBase : MonoBehaviour {
	public SceneManagerBase() {

	}

	protected virtual void SubOnPauseAction() {

	}

	protected virtual void SubOnResumeAction() {
	}

	protected virtual void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus) {
			// Playing to Pause
			SubOnPauseAction();
			Global.Instance.SaveSaveData();
		} else {
			// Pause to Playing
			SubOnResumeAction();
		}
	}
}
