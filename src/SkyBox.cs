using System;
using UnityEngine;

/// <summary>
/// 天空盒: 挂在主摄像机下的天空盒对象上, 换场景时找到它去掉
/// </summary>
public class SkyBox : MonoBehaviour
{
    /// <summary>
    /// 天空盒的资源名
    /// </summary>
    public string SkyName = string.Empty;
}
