using UnityEngine;

public class CheckShadow : MonoBehaviour
{
    private int cameraNum;
    public FukidashiBehavior Fukidashi;
    /// <summary>
    /// Adds 1 when SubCamera renders and 2 when Main Camera renders, and hands the count to Fukidashi.
    /// </summary>
    void OnWillRenderObject()
    {
        if (Camera.current.name == "SubCamera")
        {
            cameraNum += 1;
        }
        if (Camera.current.name == "Main Camera")
        {
            cameraNum += 2;
        }
        Fukidashi.SetCameraNum(cameraNum);
        cameraNum = 0;
    }
}
