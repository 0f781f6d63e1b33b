// Stand-in for the NGUI UIRect: the base of widgets and panels (alpha and the edge anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>
    /// One edge anchor; only its pixel offset is kept (nothing is laid out against a target).
    /// </summary>
    public class AnchorPoint
    {
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }
}
