/*
 * Animates one of a group of three linked UI items between two local positions, and slides its
 * NGUI panel's clip region between two centers. OnClickItem sets a numeric move state on this item
 * and on its two siblings, item1 and item2, and resets their panels' scroll offsets. The state
 * picks which position and which clip center each item heads for. Update then eases every item
 * with a nonzero state toward its goal over 0.3 seconds, snaps to the exact goal, and clears the
 * state. The clip width depends on whether the current language is "zh".
 */
using UnityEngine;

public class AreaMoveItem : MonoBehaviour
{
    /// <summary>
    /// Duration of one move in seconds, and the limit the timer in Update is checked against.
    /// </summary>
    private const float TIME_TOTAL = 0.3f;
    public Transform thisTrans;
    public UIPanel thisPanel;

    /// <summary>
    /// The other two items of the group. OnClickItem writes their isClicked and reverts their
    /// panels, so both must be assigned.
    /// </summary>
    public AreaMoveItem item1;
    public AreaMoveItem item2;

    public Vector3 origionPanelPos;

    /// <summary>
    /// Index of this item within its group. OnClickItem only changes states for 0, 1 and 2.
    /// </summary>
    public int pos;

    public Vector3 origionPos = Vector3.zero;
    public Vector3 targetPos = Vector3.zero;
    public Vector2 origionPanelCenter = Vector2.zero;
    public Vector2 targetPanelCenter = Vector2.zero;
    /// <summary>
    /// Move state read by Update: 0 idle, -1 origionPos with clip on origionPanelCenter, 1
    /// targetPos with targetPanelCenter, 2 targetPos with origionPanelCenter, 3 origionPos with
    /// targetPanelCenter.
    /// </summary>
    public int isClicked = 0;
    /// <summary>
    /// Time elapsed in the current move; endTime below holds the time left.
    /// </summary>
    private float timeDis;
    private float endTime;
    void Start()
    {
        
    }

    void Update()
    {
        if (isClicked != 0)
        {          
            // The panel's scroll view is switched off on every frame of a move, so dragging cannot
            // shift the panel while the animation writes to it.
            thisPanel.GetComponent<UIScrollView>().enabled = false;
            timeDis += Time.deltaTime;
            
            // Once the full duration has passed, the item snaps exactly onto its goal, so no gap
            // left by easing remains.
            if (timeDis >= TIME_TOTAL)
            {
                if (isClicked == -1)
                {
                    thisTrans.localPosition = origionPos;
                    // Clip size is 168 by 400. The next statement overwrites the width with 310
                    // for every language except "zh".
                    thisPanel.clipRange = new Vector4(origionPanelCenter.x,origionPanelCenter.y,168f,400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(origionPanelCenter.x,origionPanelCenter.y,310f,400f);
                }
                else if (isClicked == 1)
                {
                    thisTrans.localPosition = targetPos;
                    thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y, 168f, 400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y,310f,400f);
                }
                else if(isClicked == 2)
                {
                    thisTrans.localPosition = targetPos;
                    thisPanel.clipRange = new Vector4(origionPanelCenter.x, origionPanelCenter.y, 168f, 400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(origionPanelCenter.x, origionPanelCenter.y,310f,400f);
                }
                else if(isClicked == 3)
                {
                    thisTrans.localPosition = origionPos;
                    thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y, 168f, 400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y,310f,400f);
                }
                // With the state cleared here, the easing branches below do nothing this frame.
                // The idle branch turns the scroll view back on in the next frame.
                isClicked = 0;
                timeDis = 0f;
            }
            // Time left in the move, used as the divisor for the easing factor.
            endTime = TIME_TOTAL-timeDis;
            if(endTime > 0)
            {
                if (isClicked == -1)
                {
                    // Lerping by deltaTime over the time left closes that fraction of the
                    // remaining gap, so the item reaches its goal as time runs out. For example,
                    // with 0.2 s left and a 0.02 s frame, t is 0.1 and the item covers a tenth of
                    // the remaining distance.
                    thisTrans.localPosition = Vector3.Lerp(thisTrans.localPosition, origionPos, Time.deltaTime / endTime);
                    // The slide starts from the panel's current clip center, so it continues from
                    // wherever the previous frame left it.
                    Vector2 posPanel = new Vector2(thisPanel.baseClipRegion.x, thisPanel.baseClipRegion.y);
                    posPanel = Vector2.Lerp(posPanel, origionPanelCenter, Time.deltaTime / endTime);
                    thisPanel.clipRange = new Vector4(posPanel.x,posPanel.y,168f,400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(posPanel.x, posPanel.y,310f,400f);
                }
                else if (isClicked == 1)
                {
                    thisTrans.localPosition = Vector3.Lerp(thisTrans.localPosition, targetPos, Time.deltaTime / endTime);
                    Vector2 posPanel = new Vector2(thisPanel.baseClipRegion.x, thisPanel.baseClipRegion.y);
                    posPanel = Vector2.Lerp(posPanel, targetPanelCenter, Time.deltaTime / endTime);
                    thisPanel.clipRange = new Vector4(posPanel.x,posPanel.y,168f,400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(posPanel.x,posPanel.y,310f,400f);
                }
                else if(isClicked == 2)
                {
                    thisTrans.localPosition = Vector3.Lerp(thisTrans.localPosition,targetPos,Time.deltaTime/endTime);
                    Vector2 posPanel = new Vector2(thisPanel.baseClipRegion.x, thisPanel.baseClipRegion.y);
                    posPanel = Vector2.Lerp(posPanel, origionPanelCenter, Time.deltaTime / endTime);
                    thisPanel.clipRange = new Vector4(posPanel.x,posPanel.y,168f,400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(posPanel.x, posPanel.y,310f,400f);
                }
                else if(isClicked == 3)
                {
                    thisTrans.localPosition = Vector3.Lerp(thisTrans.localPosition, origionPos, Time.deltaTime / endTime);
                    Vector2 posPanel = new Vector2(thisPanel.baseClipRegion.x, thisPanel.baseClipRegion.y);
                    posPanel = Vector2.Lerp(posPanel, targetPanelCenter, Time.deltaTime / endTime);
                    thisPanel.clipRange = new Vector4(posPanel.x,posPanel.y,168f,400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(posPanel.x, posPanel.y,310f,400f);
                }
            }
            else
            {
                if (isClicked == -1)
                {
                    thisTrans.localPosition = origionPos;
                    thisPanel.clipRange = new Vector4(origionPanelCenter.x,origionPanelCenter.y,168f,400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(origionPanelCenter.x,origionPanelCenter.y,310f,400f);
                }
                else if (isClicked == 1)
                {
                    thisTrans.localPosition = targetPos;
                    thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y, 168f, 400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y,310f,400f);
                }
                else if(isClicked == 2)
                {
                    thisTrans.localPosition = targetPos;
                    thisPanel.clipRange = new Vector4(origionPanelCenter.x, origionPanelCenter.y, 168f, 400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(origionPanelCenter.x, origionPanelCenter.y,310f,400f);
                }
                else if(isClicked == 3)
                {
                    thisTrans.localPosition = origionPos;
                    thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y, 168f, 400f);
					
					if(TMLocalization.CurLanguage != "zh")
						thisPanel.clipRange = new Vector4(targetPanelCenter.x, targetPanelCenter.y,310f,400f);
                }
                thisPanel.GetComponent<UIScrollView>().enabled = true;
                thisPanel.clipOffset = Vector2.zero;
                isClicked = 0;
                timeDis = 0f;
                endTime = 0f;
            }
        }
        else
        {
            // While idle, scrolling is handed back and the timers are zeroed, so the next move
            // starts from a fresh 0.3 s.
            thisPanel.GetComponent<UIScrollView>().enabled = true;
            endTime = 0f;
            timeDis = 0f;
        }
    }

    /// <summary>
    /// Puts the panel back at its stored position and zeroes its clip offset, undoing any scroll
    /// the scroll view applied.
    /// </summary>
    public void RevertPanel()
    {
        thisPanel.transform.localPosition = origionPanelPos;
        thisPanel.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// tag -1 sends this item back to origionPos, and tag 1 starts a move toward the target side.
    /// Any other tag sets no state but still reverts both siblings' panels.
    /// </summary>
    public void OnClickItem(int tag)
    {
        if(tag == -1)
        {
            // At pos 0 and 1, both siblings go to targetPos with the target clip center. At pos 2,
            // item2 gets state 3 instead, so it returns to origionPos while its clip slides to
            // targetPanelCenter.
            if(pos == 0)
            {
                item1.isClicked = 1;
                item2.isClicked = 1;
                isClicked = tag;
            } 
            else if(pos == 1)
            {
                item1.isClicked = 1;
                item2.isClicked = 1;
                isClicked = tag;
            }
            else if(pos == 2)
            {
                item1.isClicked = 1;
                item2.isClicked = 3;
                isClicked = tag;
            }
            RevertPanel();
        } 
        else if(tag == 1)
        {
            // At pos 0, both siblings take state 3 and this item takes 1. At pos 1 and 2, this
            // item takes 3 rather than 1, so it stays at origionPos and only its clip center moves
            // to targetPanelCenter.
            if(pos == 0)
            {
                item1.isClicked = 3;
                item2.isClicked = 3;
                isClicked = tag;
            }
            else if(pos == 1)
            {
                item1.isClicked = 1;
                item2.isClicked = 3;
                isClicked = 3;
            }
            else if(pos == 2)
            {
                item1.isClicked = 1;
                item2.isClicked = 3;
                isClicked = 3;
            }
            RevertPanel();
        }

        // Runs for every tag, including values other than -1 and 1, and also when pos is outside 0
        // to 2.
        item1.RevertPanel();
        item2.RevertPanel();
    }
}
