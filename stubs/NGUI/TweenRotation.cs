// Stand-in for the NGUI TweenRotation: tweens the local rotation of its object between two sets of
// Euler angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor),
            Mathf.Lerp(from.y, to.y, factor),
            Mathf.Lerp(from.z, to.z, factor)));
    }

    protected override void SetStartToCurrentValue()
    {
        from = value.eulerAngles;
    }

    protected override void SetEndToCurrentValue()
    {
        to = value.eulerAngles;
    }
}
