/*
 * Swaps a UI Image between its starting sprite and a highlight sprite; highlighting also tells
 * LogicManager which icon was chosen and calls OnClickJianTou.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighLightIcon : MonoBehaviour
{
    [HideInInspector]
    public Sprite OldSprite;
    public Sprite HighLightSprite;
    public bool IsIcon1 = false;
    void Start()
    {
        // Captured in Start, so DimmyIcon restores the sprite the Image had when the scene began.
        OldSprite = GetComponent<Image>().sprite;
    }

    void Update()
    {
        
    }
    public void HighlightmyIcon()
    {
        Debug.Log("IsIcon1:" + IsIcon1);
        // ShowIcon1 is set to the opposite of IsIcon1 before OnClickJianTou runs, so that call
        // sees the updated flag.
        if (IsIcon1)
        {
            LogicManager._instance.ShowIcon1 = false;
            LogicManager._instance.OnClickJianTou();
        }
        else
        {
            LogicManager._instance.ShowIcon1 = true;
            LogicManager._instance.OnClickJianTou();
        }
       
        GetComponent<Image>().sprite = HighLightSprite;
    }
    public void DimmyIcon()
    {
        // Highlighting is not reversed automatically; this must be called to restore the starting
        // sprite.
        GetComponent<Image>().sprite = OldSprite;
    }
}
