/*
 * Shows short on-screen text hints in four groups: system messages, role info, map names and task
 * targets. The public Add methods each fix a group name, a top Y, a font size and a show time,
 * then pass them to AddText. Each group keeps its own list in s_Hints, with the oldest first. That
 * list gives each hint's row, and it decides which hint is dropped when the group is full. Every
 * hint destroys itself after its time, and its dead entry is pruned the next time that group adds
 * a hint.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 屏幕上的系统提示: 中央的系统提示(显示一段时间后消失), 角色信息提示, 进入地图时的地图名, 任务目标提示.
/// 每条提示是 Root 下的一个文字, 同类的提示从上往下排, 最多 MaxHintCount 条, 新的挤掉最老的.
/// 颜色为 0xAARRGGBB (DalbeNo.HexToColorEx).
/// </summary>
public static class SystemHintWindow
{
    /// <summary>
    /// 系统向导的种类 (Super.CanShowSystemWizard 的编号)
    /// </summary>
    public enum WizardTypes
    {
        NewTask,
        TaskOk,
        Story_FirstNav,
        LifeDrugs,
        MagicDrugs,
    }

    /// <summary>
    /// This cap applies to each group separately, so up to four times this many hints can be on
    /// screen at once.
    /// </summary>
    public const int MaxHintCount = 5;

    /// <summary>
    /// 角色信息提示、任务目标提示显示的时长(毫秒)
    /// </summary>
    public const int DefaultShowMs = 3000;

    /// <summary>
    /// This is the vertical step between rows in a group. Row i sits at topY - i * LineHeight, so
    /// the newest hint is lowest.
    /// </summary>
    private const float LineHeight = 36f;

    /// <summary>
    /// 提示放在这里面 (PlayZone.Root)
    /// </summary>
    public static SpriteSL Root;

    /// <summary>
    /// Maps a group name to that group's live hint objects, oldest first. An entry is created on
    /// the group's first hint and is never removed.
    /// </summary>
    private static Dictionary<string, List<GameObject>> s_Hints = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// 屏幕中央的系统提示: 游戏信息的文字, 按它的种类着色
    /// </summary>
    public static void AddHintText(GameInfoTextItem item, int fontSize, int showMs)
    {
        // A null item is ignored, so no hint is shown and nothing is logged.
        if (null == item)
        {
            return;
        }
        uint color = AldaRix.GameFramework.Logic.Super.GetGameInfoTextItemColor(item);
        AddText("SystemHint", 100f, item.TextMsg, color, fontSize, showMs);
    }

    /// <summary>
    /// 角色信息的提示 (获得经验、升级、完成任务 …)
    /// </summary>
    public static void AddRoleInfoHintText(uint color, string text)
    {
        // The Y values differ per group (100, -100, 200, 0), so the groups stack in separate
        // screen bands.
        AddText("RoleInfoHint", -100f, text, color, FontSizeMgr.SystemHintTextSmallFontSize, DefaultShowMs);
    }

    /// <summary>
    /// 进入地图时显示的地图名
    /// </summary>
    public static void AddMapHintText(uint color, string text, int fontSize)
    {
        AddText("MapHint", 200f, text, color, fontSize, DefaultShowMs);
    }

    /// <summary>
    /// 任务目标的提示 (杀怪、采集的进度)
    /// </summary>
    public static void AddTaskTargetHintText(string text)
    {
        AddText("TaskTargetHint", 0f, text, 0xFFFFFF00, FontSizeMgr.SystemHintTextSmallFontSize, DefaultShowMs);
    }

    private static void AddText(string kind, float topY, string text, uint color, int fontSize, int showMs)
    {
        // With no Root the hint is dropped, not queued, so hints sent before Root is set never
        // appear.
        if (null == Root || string.IsNullOrEmpty(text))
        {
            return;
        }

        List<GameObject> hints;
        if (!s_Hints.TryGetValue(kind, out hints))
        {
            hints = new List<GameObject>();
            s_Hints.Add(kind, hints);
        }
        // Hints already gone (destroyed when their time ran out) are dropped first.
        for (int i = hints.Count - 1; i >= 0; i--)
        {
            // Unity's overloaded == makes a destroyed GameObject compare equal to null, so this
            // finds hints whose timed Destroy has already run.
            if (null == hints[i])
            {
                hints.RemoveAt(i);
            }
        }
        // The oldest hint is evicted first. After this loop there is room for exactly one more,
        // which keeps the count at or below MaxHintCount.
        while (hints.Count >= MaxHintCount)
        {
            Object.Destroy(hints[0]);
            hints.RemoveAt(0);
        }

        GameObject go = new GameObject(kind);
        Root.AddChild(go);
        go.transform.localScale = Vector3.one;
        UILabel label = go.AddComponent<UILabel>();
        label.text = text;
        label.fontSize = fontSize;
        label.color = DalbeNo.HexToColorEx(color);
        hints.Add(go);
        // All rows are repositioned, not just the new one, because evictions shift every index.
        // For example, with topY 100 and three hints, they sit at 100, 64 and 28.
        for (int i = 0; i < hints.Count; i++)
        {
            hints[i].transform.localPosition = new Vector3(0f, topY - i * LineHeight, 0f);
        }
        // The show time is converted from milliseconds to seconds as a float, so 3000 gives a 3 s
        // delay.
        Object.Destroy(go, showMs / 1000f);
    }
}
