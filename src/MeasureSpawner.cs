/*
 * Places height labels for the climb. During the third jump it keeps a column of markers every 100
 * units up to 1000 above the given height. Otherwise it moves one shared label beside the player.
 * It also owns a wall that ResetMeasure recreates, createWall shows or hides, and breakWall
 * animates once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeasureSpawner : MonoBehaviour {
    int createdMaxHeight = 0;

	public GameObject measureParent;
	GameObject measure;
	public GameObject measureChild;
    public GameObject memori;

	GameObject wall;
	public GameObject WallObj;
	Animator wallAnim;
	bool isPlayAnim;

	public Sprite [] imgs;

	Dictionary <int,int> back_img = new Dictionary <int,int> {
		{300,0},
		{600,1},
		{900,2},
		{1400,3},
		{3300,4},
		{6000,5},
		{10000,6},
		{33700,7},
		{500,8},
		{88500,9}
	};

	Dictionary <int,int> back_scale = new Dictionary <int,int> {
		{0,20},
		{1,30},
		{2,25},
		{3,70},
		{4,50},
		{5,50},
		{6,50},
		{7,500},
		{8,40},
		{9,500}
	};



	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	}

	public void SetHeight (float x, int h,float z,GameMaster.GAME_STATUS gs) {

		if (gs == GameMaster.GAME_STATUS.THIRD_JUMP) {
            // Starting from 0 with h = 250, markers are added at 100 through 1300, and the loop
            // stops when createdMaxHeight - 1000 reaches 300.
            while (createdMaxHeight - 1000 < h) {
				createdMaxHeight += 100;
				measure = Instantiate (memori, new Vector3 (0, createdMaxHeight, -7), Quaternion.Euler(0,90,0));
                // Labels divide by 10, so the marker at 1500 reads "150m".
                measure.transform.GetComponent<TextMesh>().text = createdMaxHeight/10f + "m";
                measure.transform.SetParent(measureParent.transform);
				foreach(KeyValuePair<int, int> pair in back_img){
					if (pair.Key == createdMaxHeight) {
					}
				}
            }
		} else {
			measureChild.transform.position = new Vector3 (x, h - 10, z);
			measureChild.transform.GetComponent<TextMesh> ().text = h / 10f + "m";
		}
	}

	void CreateMasureChild () {
		var child = Instantiate(measureChild);
		child.GetComponent<TextMesh> ().text = "";
	}

	public void ResetMeasure () {
        createdMaxHeight = 0;
        foreach (Transform t in measureParent.transform) {
            GameObject.Destroy(t.gameObject);
        }
		// The wall is created only here, so ResetMeasure must run before createWall or breakWall.
		Destroy(wall);
		wall = Instantiate (WallObj);
		createWall (false);
	}

	public void createWall(bool t,float mh=0) {
		// A height of 0 hides the wall even when t is true. Showing the wall re-arms the breakWall
		// animation.
		if (t && mh != 0) {
			isPlayAnim = false;
			wall.SetActive (true);
			wall.transform.position = new Vector3 (wall.transform.position.x, mh, wall.transform.position.z);
		} else {
			wall.SetActive (false);
		}
	}

	public void breakWall(Vector3 pos){
		wall.transform.position = new Vector3 (wall.transform.position.x, pos.y, wall.transform.position.z);
		// The trigger fires once, and later calls only move the wall until createWall shows it
		// again.
		if (!isPlayAnim) {
			isPlayAnim = true;
			wallAnim = wall.GetComponent<Animator> ();
			wallAnim.SetTrigger ("Play");
		}

	}
}
