using UnityEngine;

/// <summary>
/// 文字里的链接: "[url= 类型_ID_参数]文字[-]". URL_TYPE 为链接的类型: 0 角色(角色ID_角色名), 1 物品(物品ID_角色ID).
/// </summary>
public class OpenURLOnClick : MonoBehaviour
{
    public static readonly string[] URL_TYPE = new string[] { "role", "goods" };
}
