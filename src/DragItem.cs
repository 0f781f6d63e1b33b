/*
 * Forwards drag events on its GameObject to optional callbacks, scaling drag deltas by 1.7.
 */
using UnityEngine;

public class DragItem : MonoBehaviour {

    public System.Action<Vector2> OnDragBack;
    public System.Action OnDragEndBack;
    public System.Action OnDragStartBack;
    public bool autoFit;
                                 
    void Update()
    {
        // Resets world rotation every frame, cancelling any rotation inherited from parents.
        if (autoFit)
        transform.eulerAngles = Vector3.zero;
    }

    void OnDrag(Vector2 delta)
    {
        if (OnDragBack != null)
	        OnDragBack(delta*1.7f);
    }
    void OnDragEnd()
    {
        if (OnDragEndBack != null)
            OnDragEndBack();
    }
    void OnDragStart()
    {
        if (OnDragStartBack != null)
            OnDragStartBack();
    }
}
