/*
 * Puts a single timed text line under a given UI root. The text comes from
 * ISystemBroadCast.GetText and is shown on a UILabel inside a child object named ObjName. The
 * color depends on the message type. The child is found by that name, so only one such line can
 * exist under a root. A delayed Destroy removes it after ShowSeconds.
 */
using UnityEngine;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 战场里的杀敌广播: 屏幕上方的一条文字, 显示 ShowSeconds 秒; 新的一条换掉还在显示的.
    /// </summary>
    public static class BattleBroadCast
    {
        public const float ShowSeconds = 3f;
        private const string ObjName = "BattleBroadCast";

        public static void ShowBattleBroadCast(GameObject root, MsgWithGoodsType msgType, string param)
        {
            if (null == root)
            {
                // Without a root there is nowhere to attach the label, so nothing is shown.
                return;
            }
            string text = ISystemBroadCast.GetText(param);
            if (string.IsNullOrEmpty(text))
            {
                // An empty text shows nothing and leaves any line already on screen untouched.
                return;
            }
            Transform old = root.transform.Find(ObjName);
            if (null != old)
            {
                // Unity destroys objects only at the end of the frame. Detaching first keeps a
                // second call in the same frame from finding the dying object by name again.
                old.parent = null;
                Object.Destroy(old.gameObject);
            }
            GameObject go = new GameObject(ObjName);
            go.transform.parent = root.transform;
            // The line sits 250 units above the root's origin in local space. A scale of one keeps
            // it at the root's scale.
            go.transform.localPosition = new Vector3(0f, 250f, 0f);
            go.transform.localScale = Vector3.one;
            UILabel label = go.AddComponent<UILabel>();
            label.text = text;
            label.fontSize = FontSizeMgr.SystemHintTextBigFontSize;
            // OverBattleKilling is drawn orange (1, 0.65, 0), and every other msgType is red.
            label.color = (msgType == MsgWithGoodsType.OverBattleKilling) ? new Color(1f, 0.65f, 0f) : Color.red;
            // The object removes itself after 3 seconds unless a newer broadcast destroys it
            // first.
            Object.Destroy(go, ShowSeconds);
        }
    }
}
