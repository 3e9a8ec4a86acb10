/*
 * Picks a ground-level colour from the inspector time setting. SetSpaceFog blends both the fog and
 * the main camera background from that colour toward the space colour.
 */
using UnityEngine;

public class FogController : MonoBehaviour
{
    public enum Time
    {
        DEFAULT,
        DAY,
        EVENING,
        NIGHT
    }
    public Time time;
    public Color dayColor;
    public Color eveningColor;
    public Color nightColor;
    public Color spaceColor;
    public Camera cam;
    public Camera subcam;
    private int nowHour;
    private Color lowColor;
    private Color hightColor;
    private int borderHeight;

    void Start()
    {
        switch (time)
        {
            case Time.DAY:
                lowColor = dayColor;
                break;
            case Time.EVENING:
                lowColor = eveningColor;
                break;
            case Time.NIGHT:
                lowColor = nightColor;
                break;
            default:
                nowHour = System.DateTime.Now.Hour;
                // Hours 5 and 18 are checked first and give evening even though 5 lies in the 4–17
                // day range. Every other hour is night.
                if (nowHour == 5 || nowHour == 18)
                {
                    lowColor = eveningColor;
                }
                else if (4 <= nowHour && nowHour <= 17)
                {
                    lowColor = dayColor;
                }
                else
                {
                    lowColor = nightColor;
                }
                break;
        }
        hightColor = spaceColor;
    }
    public void SetSpaceFog(float a)
    {
        // a = 0 gives the ground colour, 1 the space colour, and 0.5 halfway.
        RenderSettings.fogColor = Color.Lerp(lowColor, hightColor, a);
        cam.backgroundColor = Color.Lerp(lowColor, hightColor, a);
    }
}
