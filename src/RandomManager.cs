/*
 * Lazily created singleton wrapping Unity's global random generator: seeded calls fix the seed for
 * reproducible values and set a flag, and the next unseeded call reseeds from the clock first.
 */
using System;
using UnityEngine;

public class RandomManager {

	private static RandomManager mInstance;

	/// <summary>
	/// Set after a seeded call; CheckSeed clears it once the generator is reseeded.
	/// </summary>
	private bool mSeedResetFlg;

	private RandomManager() {
		this.mSeedResetFlg = false;
	}

	public static RandomManager Instance {
		get {
			if (RandomManager.mInstance == null) {
				RandomManager.mInstance = new RandomManager();
			}
			return RandomManager.mInstance;
		}
	}
	public float GetRand() {
		CheckSeed();
		return UnityEngine.Random.value;
	}
	public int GetIntRand(int min, int max) {
		CheckSeed();
		return UnityEngine.Random.Range(min, max);
	}
	public float GetFloatRand(float min, float max) {
		CheckSeed();
		return UnityEngine.Random.Range(min, max);
	}
	public float GetRandBySeed(int seed) {
		UnityEngine.Random.seed = seed;
		mSeedResetFlg = true;
		return UnityEngine.Random.value;
	}
	public int GetIntRandBySeed(int min, int max, int seed) {
		UnityEngine.Random.seed = seed;
		mSeedResetFlg = true;
		return UnityEngine.Random.Range(min, max);
	}
	private void CheckSeed() {
		if (mSeedResetFlg) {
			// 引き続き乱数が必要な場合はシードをリセットする必要があるだろう
			int time = System.DateTime.Now.DayOfYear * 24 * 60 * 60 + System.DateTime.Now.Hour * 60 * 60 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
			// Seconds elapsed in the year from day of year, hour, minute and second; day 2 at
			// 01:00:05 gives 2*86400+3600+5 = 176405.
			UnityEngine.Random.seed = time;
			mSeedResetFlg = false;
		}
	}
}
