/*
 * Moves a GameObject along its forward axis for a limited time after an optional delay, then
 * returns it to its starting position and disables itself. Forward mode advances mSpeed per frame
 * until the object is mDistance from the start. Reverse mode first places the object mDistance
 * ahead and moves it back while it is within mDistance of that point. Stop puts it back at once.
 */
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.Drawing;
public class LeaderMoveUI : MonoBehaviour
{
    /// <summary>
    /// 自己定义的路径点
    /// </summary>
    GameObject MoveObj;
    float mDistance;
    float mTime;
    float mSpeed;
    float mdelay;

    Vector3 initPos;
    Vector3 InversePos;

    bool mForward = true;//前进

    public void Init(GameObject go,float length,float speed,float duration,bool forward,float delay=0)
    {
        MoveObj = go;
        mDistance = length;      
        mTime = duration;
        mSpeed = speed;
        mdelay = delay;
        // The position is saved before the reverse offset, so Stop and expiry both return the
        // object there.
        initPos =new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z);
        if (forward == false)
        {  
            //检察玩家朝向
            InversePos = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z);
            InversePos += go.transform.forward * length;
            MoveObj.transform.position = InversePos;
        }
        mForward = forward;
    }

    public void Stop()
    {
        MoveObj.transform.position = initPos;
        // Zeroing the timer makes the first Update after any remaining delay disable the
        // component.
        mTime = 0;
    }


    void Update()
    {
        // mdelay keeps decreasing past zero; only its sign matters.
        mdelay -= Time.deltaTime;
        if (mdelay > 0)
        {
            return;
        }
        mTime -= Time.deltaTime;
        if (mTime <= 0)
        {
            enabled = false;
            MoveObj.transform.position = initPos;
            return;
        }
        if (mForward == true)
        {
            // If one more step would reach or pass mDistance, the object is placed exactly at the
            // end point. Speed is applied per frame, not per second.
            if (Vector3.Distance(initPos, MoveObj.transform.position + transform.forward * mSpeed) >= mDistance)
            {
                MoveObj.transform.position = initPos + transform.forward * mDistance;
            }
            else
            {
                MoveObj.transform.Translate(MoveObj.transform.forward * mSpeed, Space.World);
            }
        }
        else
        {
            // InversePos lies mDistance from the start, so backward steps continue while the
            // object is closer than that to InversePos and stop once the distance reaches
            // mDistance, near the start.
            if (Vector3.Distance(InversePos, MoveObj.transform.position) < mDistance)
            {
                MoveObj.transform.Translate(-MoveObj.transform.forward * mSpeed, Space.World);
            }
        }
    }
}
