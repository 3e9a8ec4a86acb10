/*
 * Keeps stars generated from 30000 up to 10000 above the given height, with random size, colour
 * and z. Each star is placed 2000 to 2999 above the previous one.
 */
using UnityEngine;

public class StarSpawner : MonoBehaviour {

	public GameObject star;
	GameObject tempStar;
	int createdMaxHeight = 30000;

	void Start() {
		createdMaxHeight = 30000;
    }

    void Update () {
	}

	public void InstantiateStars(float h) {
		// With h = 25000, stars are added until createdMaxHeight reaches at least 35000. Reset
		// returns it to 30000 and removes the stars.
		while (createdMaxHeight < h + 10000) {
			createdMaxHeight += Random.Range (2000, 3000);
			tempStar = Instantiate<GameObject> (star, new Vector3 (star.transform.position.x, createdMaxHeight, Random.Range (-2000, 2000)), Quaternion.identity);
			int scale = Random.Range (1000,2000);
			tempStar.transform.localScale = new Vector3 (scale,scale,scale);
			tempStar.transform.SetParent (gameObject.transform);
			tempStar.GetComponent<Renderer> ().material.color = new Color(Random.Range (0,0.8f),Random.Range (0f,0.8f),Random.Range (0f,0.8f));
		}
	}

	public void Reset () {
		createdMaxHeight = 30000;
		foreach (Transform t in gameObject.transform) {
			Destroy (t.gameObject);
		}
	}
}
