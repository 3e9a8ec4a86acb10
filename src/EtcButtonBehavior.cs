/*
 * Shows or hides the skin and menu panels. Opening the skin panel sets GameMaster to CAMERA render
 * mode and opening the menu sets OVERLAY. Hiding either leaves the mode unchanged.
 */
using UnityEngine;

public class EtcButtonBehavior : MonoBehaviour
{
    public GameObject SkinUI;
    public GameObject MenuUI;
    GameMaster gm;
    void Start()
    {
        gm = FindObjectOfType<GameMaster>();
    }
    public void SetActiveSkinUI(bool t)
    {
        SkinUI.SetActive(t);
        if (t) gm.ChangeRenderMode(GameMaster.RenderModeStates.CAMERA);
    }
    public void SetActiveMenuUI(bool t)
    {
        MenuUI.SetActive(t);
        if (t) gm.ChangeRenderMode(GameMaster.RenderModeStates.OVERLAY);
    }
}
