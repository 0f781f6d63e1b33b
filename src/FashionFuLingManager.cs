/*
 * Formats a fashion item's FuLing properties as label text and handles the server's FuLing result.
 * On success, the handler refreshes the open fashion window through FashionBaseInstance.
 */
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class FashionFuLingManager
{

    /// <summary>
    /// 时装附灵属性的文字, 每条一行 (属性名 +值); withColor 时属性名着色
    /// </summary>
    public static string GetFuLingPropertyStr(List<RandomOutProp> props, bool withColor)
    {
        if (props == null || props.Count <= 0)
        {
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < props.Count; i++)
        {
            RandomOutProp prop = props[i];
            if (prop == null)
            {
                continue;
            }
            // Lines are joined with "\n" only between entries, and null entries are skipped
            // without leaving a blank line, so two props read "A +5\nB +3".
            if (sb.Length > 0)
            {
                sb.Append("\n");
            }
            string name = MingWenLogic.GetPropertyName(prop.PropID);
            if (withColor)
            {
                // With colour on, the name and the value are wrapped in separate colour tags, each
                // closed by "[-]".
                sb.Append("[8DACC8]").Append(name).Append("[-] [ffffff]+").Append(prop.PropValue).Append("[-]");
            }
            else
            {
                sb.Append(name).Append(" +").Append(prop.PropValue);
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// 附灵结果 (15144): "结果:物品DbID"; 成功时刷新打开中的时装界面
    /// </summary>
    public static void RespondFashionFuLing(MUSocketConnectEventArgs e)
    {
        if (e.fields == null || e.fields.Length < 1)
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // A negative result is appended to the failure text as its code. Only field 0 is read.
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        // Nothing is refreshed when no fashion window is open.
        if (FashionBaseUILogic.FashionBaseInstance != null)
        {
            FashionBaseUILogic.FashionBaseInstance.ShowPosData();
        }
    }
}
