using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial button: shows its on sprite while the tutorial mode is on, else its off sprite.
/// </summary>
public class ButtonBehavior : MonoBehaviour
{
    public Sprite onSprite, offSprite;

    public void SwitchImage(bool isOn)
    {
        GetComponent<Image>().sprite = isOn ? onSprite : offSprite;
    }
}
