/*
 * Moves and turns the camera this component sits on, using only calls from other scripts, since
 * Start, Update and FixedUpdate do nothing. Callers pass a progress value, usually a speed ratio,
 * and each method blends between stored pose offsets or eases the current pose toward one.
 * SetStartSpeed fills farOffset, thirdFarOffset and startSpeed, which the blend methods read
 * later. Several methods turn the camera toward chGB. PanCamera detaches the camera, while
 * PanRevive and RestratCamera attach it to a given transform, so local offsets mean different
 * places depending on which ran last.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour
{
    public GameObject chGB;
    /// <summary>
    /// menuOffset and menuQuaternion are the fixed menu pose, and StartGameCamera blends from them.
    /// </summary>
    private Vector3 menuOffset = new Vector3(3, 9, 1.5f);            //card mode 1
    private Quaternion menuQuaternion = Quaternion.Euler(100, 205, 120); //card mode 1
    private Vector3 defaultOffset = new Vector3(2.1f, 7.1f, 0);
    private Vector3 farOffset = new Vector3(-21, 0, 0);
    private Vector3 thirdFarOffset = new Vector3(-21, 0, 0);
    private Vector3 beginThirdFarOffset = new Vector3(-20, -20, 0);
    private Vector3 panOffset = new Vector3(-20, 0, 0);
    private Vector3 nearOffset = new Vector3(8.5f, 3, 0);
    private Vector3 endNearOffset = new Vector3(5, 5, 0);
    private Quaternion defaultQuaternion = Quaternion.Euler(90, 90, 0);
    private Quaternion farQuaternion = Quaternion.Euler(20, 90, 0);
    private Quaternion thirdFarQuartenion = Quaternion.Euler(-60, 90, 0);
    private Quaternion nearQuartenion = Quaternion.Euler(180, 90, 180);
    /// <summary>
    /// Divisor in SetCameraPosYUp2 and SetCameraPosYUp3, so SetStartSpeed must run first with a
    /// nonzero speed.
    /// </summary>
    private float startSpeed;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
    }

    /// <summary>
    /// farOffset.x is half the speed, clamped to 10.5 to 50. For example, s=60 gives 30, and s=21
    /// or s=100 match the clamped branches. thirdFarOffset is the same in every branch.
    /// </summary>
    public void SetStartSpeed(float s, float posZ)
    {
        startSpeed = s;

        if (s > 100)
        {
            Debug.Log("OVERSPEED");
            farOffset = new Vector3(50, 0, 0);
            thirdFarOffset = new Vector3(10, -10, 0);
        }
        else if (s < 21)
        {
            farOffset = new Vector3(10.5f, 0, 0);
            thirdFarOffset = new Vector3(10, -10, 0);
        }
        else
        {
            farOffset = new Vector3(s / 2, 0, 0);
            thirdFarOffset = new Vector3(10, -10, 0);
        }
    }


    //doing lerp to farOffset
    public void FirstSecondCamera(float v, float mv, Transform tr)
    {
        // Above 90% of mv, t=(1-r)/0.1. So r=0.95 gives 0.5, r=1 gives nearOffset and r=0.9 gives
        // farOffset. Below that, t=(0.9-r)/0.9 starts again at farOffset, so the path stays
        // continuous at 0.9.
        if (v / mv > 0.9f)
        {
            StartCamera((1 - (v / mv)) / 0.1f);
            SetStartSpeed(v, tr.position.z);
        }
        else
        {
            SetCameraLookDown((0.9f - (v / mv)) / 0.9f);
        }
    }

    /// <summary>
    /// Uses the same thresholds as SuccessCamera but eases twice as fast per call.
    /// </summary>
    public void DefaultCamera(float v, float mv, Transform tr)
    {
        if (v / mv > 0.97f)
        {
            PanCamera(0.04f);
        }
        else if (v / mv > 0.8f)
        {
            PanRevive(tr, 0.04f);
            SetStartSpeed(v, 0);
        }
        else
        {
            CameraSystemUp(0.04f);
            thirdFarOffset = new Vector3(thirdFarOffset.x, thirdFarOffset.y, 0);
        }
    }

    public void SuccessCamera(float v, float mv, Transform tr)
    {
        if (v / mv > 0.97f)
        {
            Debug.Log("PAN");
            PanCamera(0.02f);
        }
        else if (v / mv > 0.8f)
        {
            Debug.Log("PANRevive");
            PanRevive(tr, 0.02f);
            SetStartSpeed(v, 0);
        }
        else
        {
            Debug.Log("FollowUp");
            CameraSystemUp(0.02f);
            thirdFarOffset = new Vector3(thirdFarOffset.x, thirdFarOffset.y, 0);
        }
    }

    public void StartCamera(float t)
    {
        transform.localPosition = Vector3.Slerp(nearOffset, farOffset, t);
        // A slerp factor of 1 snaps the rotation straight to looking at chGB.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(chGB.transform.position - transform.position), 1);
    }

    public void PanCamera(float n)
    {
        // Detaching makes the position below world-space. Each call then covers the fraction n of
        // the remaining distance, so it only approaches the target.
        RemoveParent();
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(chGB.transform.position - transform.position), 1);
        transform.position = Vector3.Slerp(transform.position, chGB.transform.position + beginThirdFarOffset, n);
    }

    public void PanRevive(Transform tr, float n)
    {
        // SetParent keeps the world position, so localPosition is recomputed before easing from
        // there.
        transform.SetParent(tr);

        transform.localPosition = Vector3.Slerp(transform.localPosition, thirdFarOffset, n);
        transform.rotation = Quaternion.Slerp(transform.rotation, thirdFarQuartenion, 0.05f);
    }

    public void CameraSystemUp(float n)
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, thirdFarOffset, n);
        transform.rotation = Quaternion.Slerp(transform.rotation, thirdFarQuartenion, 0.05f);
    }

    public void SetCameraLookDown(float t)
    {
        // Both endpoints are fixed, so the position depends only on t, not on earlier frames.
        transform.localPosition = Vector3.Slerp(farOffset, defaultOffset, t);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(chGB.transform.position - transform.position), 1);
    }

    public void SetCameraGameFinished(float t)
    {
        // Each call closes 10% of the angle toward looking at chGB.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(chGB.transform.position - transform.position), 0.1f);
    }

    public void SetCameraPosYDown()
    {
        transform.localPosition = Vector3.Slerp(transform.localPosition, defaultOffset, 0.4f);
    }


    //同时进行两件事情
    //从正后方看到
    //由远到近
    public void SetCameraPosYLand()
    {
        // Works in local rotation, unlike the other methods, which set world rotation.
        transform.localPosition = Vector3.Lerp(transform.localPosition, nearOffset, 0.4f);
        transform.localRotation = Quaternion.Slerp(transform.localRotation, nearQuartenion, 0.4f);
    }

    public void RemoveParent()
    {
        transform.SetParent(null);
    }

    public void RestratCamera(Transform tr)
    {
        transform.SetParent(tr);
        // Resets only the position. The rotation is left as it was.
        transform.localPosition = defaultOffset;
    }

    public void SetCameraGameEnded(Transform tr)
    {
        // Keeps x and y and takes z from tr.
        transform.position = new Vector3(transform.position.x, transform.position.y, tr.position.z);
    }

    public void SetMenuCamera()
    {
        transform.localPosition = menuOffset;
        transform.rotation = menuQuaternion;
    }

    public void StartGameCamera(float t)
    {
        // t=0 gives the menu pose and t=1 the default pose.
        transform.localPosition = Vector3.Lerp(menuOffset, defaultOffset, t);
        transform.rotation = Quaternion.Slerp(menuQuaternion, defaultQuaternion, t);
    }


    public void downFarOffset(float t)
    {
        // Pulls farOffset.y toward -30 by t on every call. The next SetStartSpeed call overwrites
        // this.
        farOffset = Vector3.Lerp(farOffset, new Vector3(farOffset.x, -30, farOffset.z), t);
    }
    //通过farOffset、nearOffset去实现lerp变化
    public void SetCameraPosYUp1(float t)
    {
        // The position follows t absolutely, but the rotation eases from the current one, so
        // repeated calls turn it faster than t alone.
        transform.localPosition = Vector3.Lerp(nearOffset, farOffset, t);
        transform.rotation = Quaternion.Slerp(transform.rotation, farQuaternion, t);
    }


    public void SetCameraPosYUp1_5()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, farOffset, 0.05f);
    }

    //从defaultOffset通过startSpeed到farOffset
    public void SetCameraPosYUp2(float s)
    {
        // With startSpeed=40, s=20 gives 0.5, halfway from the default pose to the far pose.
        transform.localPosition = Vector3.Slerp(defaultOffset, farOffset, s / (startSpeed));
        transform.rotation = Quaternion.Slerp(defaultQuaternion, farQuaternion, s / (startSpeed));
    }


    public void SetCameraPosYUp3(float s)
    {
        transform.localPosition = Vector3.Slerp(defaultOffset, farOffset, s / (startSpeed));
        // The rotation uses the squared ratio, so s=20 with startSpeed=40 turns only 0.25 while
        // the position is at 0.5.
        transform.rotation = Quaternion.Slerp(defaultQuaternion, farQuaternion, (s * s) / (startSpeed * startSpeed));
    }
}
