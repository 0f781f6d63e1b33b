/*
 * Same forward and reverse movement as LeaderMoveUI without a start delay, except that the moved
 * object is destroyed when the duration runs out instead of being returned to its start.
 */
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.Drawing;
public class OtherMoveUI : MonoBehaviour
{
    /// <summary>
    /// 自己定义的路径点
    /// </summary>
    GameObject MoveObj;
    float mDistance;
    float mTime;
    float mSpeed;

    Vector3 initPos;
    Vector3 InversePos;

    bool mForward = true;//前进

    public void Init(GameObject go, float length, float speed, float duration, bool forward)
    {
        MoveObj = go;
        mDistance = length;
        mTime = duration;
        mSpeed = speed;
        initPos = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z);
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
        // Zeroing the timer makes the next Update destroy the object.
        mTime = 0;
    }


    void Update()
    {
        mTime -= Time.deltaTime;
        if (mTime <= 0)
        {
            // Unity destroys the object at the end of the frame. The component is not disabled
            // here.
            GameObject.Destroy(MoveObj);
            return;
        }
        if (mForward == true)
        {
            // If one more per-frame step would reach or pass mDistance, the object is placed
            // exactly at the end point.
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
            // Backward steps continue only while the object is closer than mDistance to the
            // reverse start point.
            if (Vector3.Distance(InversePos, MoveObj.transform.position) < mDistance)
            {
                MoveObj.transform.Translate(-MoveObj.transform.forward * mSpeed, Space.World);
            }
        }
    }
}
