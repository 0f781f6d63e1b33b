using UnityEngine;

/// <summary>
/// 特效中抓取屏幕(GrabPass)的部分: 界面里显示特效时把带这个组件的对象去掉.
/// </summary>
public class FxGrabPass : MonoBehaviour
{
}
