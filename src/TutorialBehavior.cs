using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the finger hint for the move the player should make next during a tutorial round.
/// </summary>
public class TutorialBehavior : MonoBehaviour
{
    public enum TUTORIAL_STATUS
    {
        NONE,
        TOUCH,
        RELEASE,
        SWIPE
    }
    public GameObject touchFinger, releaseFinger, swipeFinger;
    public Image sideFinger;

    /// <summary>
    /// Shows the hint of the given status and hides the others; NONE hides all.
    /// </summary>
    public void SetTutorial(TUTORIAL_STATUS status)
    {
        touchFinger.SetActive(status == TUTORIAL_STATUS.TOUCH);
        releaseFinger.SetActive(status == TUTORIAL_STATUS.RELEASE);
        swipeFinger.SetActive(status == TUTORIAL_STATUS.SWIPE);
    }

    /// <summary>
    /// Sets the side finger's alpha: 0 hides it, 1 shows it fully.
    /// </summary>
    public void SetTutorialSideFinger(float a)
    {
        Color c = sideFinger.color;
        sideFinger.color = new Color(c.r, c.g, c.b, Mathf.Clamp(a, 0f, 1f));
    }
}
