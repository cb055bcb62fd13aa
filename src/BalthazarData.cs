/*
 * A serializable save record: difficulty, player position, scene number, the position held in dx,
 * dy and dz, and the boss flags.
 */
using UnityEngine;

[System.Serializable]	
public class BalthazarData {
	public int difficulty;
	public float bposx;
	public float bposy;
	public float bposz;
	public int sceneNum;

	public float dx;
	public float dy;
	public float dz;

	public bool bossDefeated;
	public bool bossInitialized;
}
