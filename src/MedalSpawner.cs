/*
 * Spawns medals and UFOs above a climbing character. Each frame, Update compares the character's
 * height with two running thresholds and spawns at an offset above it. Each spawn method then
 * raises its own threshold by a random step. The mode chooses which objects appear and where on z.
 * SetUfosNextHeight sets the UFO offset from a speed and enables UFOSpawnB, and ResetSpawner
 * clears thresholds, the flag and the spawned children.
 */
using UnityEngine;

public class MedalSpawner : MonoBehaviour {
    float heightOffset = 1000;

    public GameObject chObj;
    public GameObject medalsParent;
    public GameObject medalObj;
    public GameObject ufoObj;

    GameObject medals;
    GameObject ufos;

    float nextHeight;
    float ufosNextHeight;

    float ufosHeightOffset;

	public bool canUfosSpawn = false;

	public MODE_SPAWN mode;
	public enum MODE_SPAWN {
		MEDAL,UFO,MIX
	}

	// Use this for initialization
	void Start () {
		// The spawner always begins in UFO mode, whatever the inspector holds.
		mode = MODE_SPAWN.UFO;
	}

	public string modeChange(){
		// Resetting first makes the new mode start with both thresholds at 0 and UFOSpawnB
		// disabled.
		ResetSpawner ();

		switch (mode) {
		case MODE_SPAWN.MEDAL:
			mode = MODE_SPAWN.UFO;
			return "UFO";
		case MODE_SPAWN.UFO:
			mode = MODE_SPAWN.MIX;
			return "MIX";
		case MODE_SPAWN.MIX:
			mode = MODE_SPAWN.MEDAL;
			return "MEDAL";
		default:
			break;
		}
		return "";
	}

	public void ResetSpawner () {

		canUfosSpawn = false;

		nextHeight = 0;
		ufosNextHeight = 0;
		foreach (Transform t in medalsParent.transform) {
			GameObject.Destroy (t.gameObject);
		}
		GameObject.Destroy (ufos);
	}

	void Update () {
		switch (mode) {
		case MODE_SPAWN.MEDAL:
			if (nextHeight < chObj.transform.position.y) {
				MedalSpawn (Random.Range (-80, 80), heightOffset + chObj.transform.position.y);
			}
			break;
		case MODE_SPAWN.UFO:
			{
				// Until canUfosSpawn is set, this branch is still taken whenever the character is
				// above ufosNextHeight, so UFOSpawnA does not run either.
				if (ufosNextHeight < chObj.transform.position.y) {
					UFOSpawnB (Random.Range (-40, 40), ufosHeightOffset + chObj.transform.position.y);
				}
				else
				if (nextHeight < chObj.transform.position.y) {
					if (Random.Range (0, 2) == 1) {
						UFOSpawnA (Random.Range (-40, -8), heightOffset + chObj.transform.position.y);
					} else {
						UFOSpawnA (Random.Range (8, 40), heightOffset + chObj.transform.position.y);
					}
				}
			}
			break;
		case MODE_SPAWN.MIX:
			{
				if (ufosNextHeight < chObj.transform.position.y) {
					if (Random.Range (0, 2) == 1) {
						UFOSpawnB (Random.Range (-10, -5), ufosHeightOffset + chObj.transform.position.y);
					} else {
						UFOSpawnB (Random.Range (5, 10), ufosHeightOffset + chObj.transform.position.y);
					}
				}
				if (nextHeight < chObj.transform.position.y) {
					// In this mode, medals appear only while the UFO offset exceeds the 1000-unit
					// medal offset.
					if (ufosHeightOffset > heightOffset) {
						MedalSpawn (Random.Range (-80, 80), heightOffset + chObj.transform.position.y);
					}
				}
			}
			break;
		default:
			break;
		}
	}

	void MedalSpawn(float z,float y) {
		medals = Instantiate (medalObj, new Vector3 (0, y, z),Quaternion.identity);
		medals.transform.SetParent (medalsParent.transform);
        // Thresholds grow by steps that do not depend on the character, so a character far above
        // them gets one spawn per frame until they catch up.
        nextHeight += Random.Range(100, 200);
    }

	void UFOSpawnA(float z,float y) {
		ufos = Instantiate (ufoObj, new Vector3 (0, y,z), Quaternion.identity);
		ufos.transform.SetParent (medalsParent.transform);
		nextHeight += Random.Range (200, 5000);
	}

	public void UFOSpawnB(float z,float y) {
		if (!canUfosSpawn) {
			return;
		}
		ufos = Instantiate (ufoObj, new Vector3 (0,y,z), Quaternion.identity);
		ufos.transform.SetParent (medalsParent.transform);
		ufosNextHeight += Random.Range (200, 1000);
	}

	public void SetUfosNextHeight (float s) {
		ufosHeightOffset = CalculateHeight (s) * 0.9f;
		if (ufosHeightOffset < 500) {
			ufosHeightOffset = 500;
		}
		if (mode != MODE_SPAWN.MEDAL) {
			canUfosSpawn = true;
		}
	}
	/// <summary>
	/// With k = 29.43, this reduces to s²/(2k), the top of a rise at speed s under constant
	/// deceleration k. For example, s = 300 gives about 1529, which is stored as about 1376, and s
	/// = 100 gives about 153, which is raised to 500.
	/// </summary>
	float CalculateHeight(float s){
		return s * s / (9.81f * 3) - (9.81f * 3) * (s / (9.81f * 3)) * (s / (9.81f * 3)) / 2;
	}
}
