/*
 * Shows a speech-bubble UI with an arrow at the character's screen position seen by the sub
 * camera. It hides the bubble in frames where the sub camera rendered the tracked object. Counts
 * arrive through SetCameraNum and are cleared after every Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class FukidashiBehavior : MonoBehaviour
{
    private bool isVisibleFukidashi;
    private Image[] imgs;
    private RectTransform fukidashiTransform, yajirushiTransform;
    public Transform characterTransform;
    public Camera subCamera;
    private int cameraNum;
    // Start is called before the first frame update
    void Start()
    {
        // Children are looked up by name; if one is missing, accessing .gameObject on the null
        // result throws in Start.
        imgs = new Image[3];
        imgs[0] = transform.Find("Fukidashi_img").gameObject.GetComponent<Image>();
        imgs[1] = transform.Find("Shadow_img").gameObject.GetComponent<Image>();
        imgs[2] = transform.Find("Yajirushi_img").gameObject.GetComponent<Image>();
        fukidashiTransform = GetComponent<RectTransform>();
        yajirushiTransform = transform.Find("Yajirushi_img").gameObject.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(cameraNum);
        // Totals 1 and 3 include the sub camera's 1, so the bubble hides; 0 or 2 shows it and
        // moves it.
        switch (cameraNum)
        {
            case 1:
                SwitchVisible(false);
                break;
            case 3:
                SwitchVisible(false);
                break;
            default:
                SwitchVisible(true);
                MoveFukidashi();
                break;
        }
        // Cleared so each frame's render counts start from zero.
        cameraNum = 0;
    }
    public void SetCameraNum(int n)
    {
        cameraNum += n;
    }
    private void MoveFukidashi()
    {
        // The sub camera's screen point is assigned directly as the bubble's local position.
        fukidashiTransform.localPosition = RectTransformUtility
            .WorldToScreenPoint(subCamera, characterTransform.position);
    }
    private void SwitchVisible(bool b)
    {
        foreach (var img in imgs)
        {
            img.gameObject.SetActive(b);
        }
    }
}
