/*
 * Maps mode and tower to a course name in English or Japanese; STORY with any other tower, and
 * modes besides STORY and ENDRESS, return an empty string.
 */
using UnityEngine;

public static class CourseNameMaster {

	// ゲームモードによってコースの名前を表示を変更する
	public static string GetCourseName(GameMode mode, TowerId tower) {
		bool isEng = Global.Instance.IsEnglish();
		switch (mode) {
		case GameMode.STORY:
			if (tower == TowerId.EASY) {
				return (isEng ? "EASY COURSE" : "ふつうのコース");
			} else if (tower == TowerId.NORMAL) {
				return (isEng ? "NORMAL COURSE" : "けわしいコース");
			}
			break;
		case GameMode.ENDRESS:
			return (isEng ? "ENDRESS COURSE" : "むげんのコース");
		}
		return string.Empty;
	}
}
