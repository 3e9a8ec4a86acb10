/*
 * Moves a trampoline between preset points, with each pos entry's y used as world z. ChangePosNum
 * picks a random target and starts a timed move, and Update advances the move while in MOVE.
 * CheckTramplinePos tests whether a position lies over the trampoline.
 */
using UnityEngine;

public class TrampolineBehavior : MonoBehaviour {
	public enum TRAMPOLINE_STATUS {
		WAIT,MOVE
	}

	public TRAMPOLINE_STATUS objStatus;

	//移動パターン
	public Vector2 [] pos;

	//現状の位置
	int posNum = 0;

	//現在の時間
	float seconds = 0;

	//位置指定してる変数
	Vector3 postPos = new Vector3 ();

	//移動のスピード
	float speed = 0.2f;

	//ポジション判断の親のギリギリちょい手前の値
	float width = 10f;

	// Use this for initialization
	void Start () {
		objStatus = TRAMPOLINE_STATUS.WAIT;
	}

	// Update is called once per frame
	void Update () {
		switch (objStatus) {
		case TRAMPOLINE_STATUS.MOVE:
			Moving ();
			break;
		case TRAMPOLINE_STATUS.WAIT:
			break;
		default:
			break;
		}
	}

	void Moving () {
		// A speed of 0.1 to 0.2 makes a move last 5 to 10 seconds. Lerp clamps values past 1, so
		// the final frame lands exactly on the target.
		seconds += Time.deltaTime * speed;

		if (seconds > 1) {
			objStatus = TRAMPOLINE_STATUS.WAIT;
		}
			
		transform.position = Vector3.Lerp (postPos,new Vector3(pos [posNum].x,transform.position.y,pos [posNum].y),seconds);
	}

	//次のポジションにする
	public void ChangePosNum () {
		posNum = Random.Range (0,pos.Length);
		postPos = transform.position;
		seconds = 0f;
		speed = Random.Range (0.1f,0.2f);
		objStatus = TRAMPOLINE_STATUS.MOVE;
	}

	//ポジション設定とその結果
	public bool CheckTramplinePos (Vector3 pos) {
		// The bounds are strict: with the trampoline at x 0, a pos.x of 4.9 is inside and 5 is
		// not.
		if (transform.position.x-(width/2f) < pos.x) {
			if (pos.x < transform.position.x + (width/2f)) {
				if (transform.position.z-(width/2f) < pos.z) {
					if (pos.z < transform.position.z + (width/2f)) {
						return true;
					}
				}
			}
		}
		return false;
	}
}
