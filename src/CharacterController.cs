/*
 * Turns mouse button 0 into calls on CharacterBehavior. A press while falling or landing locks the
 * gauge pivot, and a release while charging decides the jump. A release while rising converts the
 * press-to-release drag into an air-steering force.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    [SerializeField] public CharacterBehavior cb;
    public enum PLAYER_INPUT
    {
        WAIT = 0 /* 待機する */,
        JUMPING = 1 /* とぶ */,
        LANDING = 2,
    }
    Vector3 touchStartPos, touchEndPos;
    private void Start()
    {
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            touchStartPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            if (cb.playerStatus == CharacterBehavior.PLAYER_STATUS.LANDING)
            {
            }
            // Locking the pivot here fixes the value that checkTarget later scores.
            if (cb.playerStatus == CharacterBehavior.PLAYER_STATUS.FALLING || cb.playerStatus == CharacterBehavior.PLAYER_STATUS.LANDING)
            {
                cb.DefinePivotParam();
            }
        }
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            touchEndPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z);
            if (cb.playerStatus == CharacterBehavior.PLAYER_STATUS.JUMPING)
            {
                GetDirection();
            }
            if (cb.playerStatus == CharacterBehavior.PLAYER_STATUS.CHARGING)
            {
                cb.DecideJump();
            }
        }
    }
    private void GetDirection()
    {
        // Upward drag is divided by 5 for y, and leftward drag becomes positive z. Dragging from
        // (200,100) to (100,350) gives (0, 50, 100).
        cb.AddForce(new Vector3(0f, (touchEndPos.y - touchStartPos.y) / 5, -touchEndPos.x + touchStartPos.x));
    }
}
