/*
 * Collects per-round result values and role attributes in static fields and reports them as keyed
 * events through SafeTool.SetEvent. Each event key carries a type tag before the bar, such as
 * "int|", "biguint|" or "string|", followed by the field name. ClearData resets most of the round
 * state before reuse. ReportData_1 reads the current role directly from Global. ReportData_2
 * reports only the values passed to it and uses CreateString to flatten the four drop-item lists
 * into comma-separated strings.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// Every member is static, so the fields act as one shared record for the whole process; any
    /// caller can read or overwrite them between ClearData and a report.
    /// </summary>
    class DataStatistics
    {
        /// <summary>
        /// None of these fields is read by the methods in this class; ReportData_2 reports its
        /// parameters, so callers must pass these values in themselves.
        /// </summary>
        public static bool g_IsSowJiSua = false;
        public static bool g_IsWin = false;
        /// <summary>
        /// Starts at 2 rather than 0, and ClearData restores that same 2.
        /// </summary>
        public static int g_RoundEndType = 2;
        public static float g_startTime = 0f;
        public static int g_allTime = 0;
        public static int g_RoundRate = 0;
        public static int g_GetExp = 0;
        public static int g_GetExpDrop = 0;
        public static int g_GetMoney = 0;
        public static int g_GetMoney2 = 0;
        public static int g_GetZhanGong = 0;
        public static int g_GetShengWang = 0;
        public static int g_GetYongZheBi = 0;
        /// <summary>
        /// These four lists are meant to be handed to ReportData_2, which joins each one
        /// separately, so entries with the same index in different lists are not combined here.
        /// </summary>
        public static List<string> ListDropItemType1 = new List<string> ();
        public static List<string> ListDropItemUuid1 = new List<string>();
        public static List<string> ListDropItemType2 = new List<string>();
        public static List<string> ListDropItemTypeCount = new List<string>();
        /// <summary>
        /// ClearData leaves g_RoundRank, g_WanMoTa and g_ShengTianTa untouched, so their values
        /// carry over from one round to the next.
        /// </summary>
        public static int g_RoundRank = 0;
        public static int g_WanMoTa = 0;
        public static int g_ShengTianTa = 0;

        /// <summary>
        /// Writes back the same initial values the field declarations use, and clears the lists in
        /// place so that any other holder of these list references sees them empty.
        /// </summary>
        public static void ClearData()
        {
            g_IsSowJiSua = false;
            g_IsWin = false;
            g_RoundEndType = 2;
            g_startTime = 0f;
            g_allTime = 0;
            g_RoundRate = 0;
            g_GetExp = 0;
            g_GetExpDrop = 0;
            g_GetMoney = 0;
            g_GetMoney2 = 0;
            g_GetZhanGong = 0;
            g_GetShengWang = 0;
            g_GetYongZheBi = 0;
            ListDropItemType1.Clear();
            ListDropItemUuid1.Clear();
            ListDropItemType2.Clear();
            ListDropItemTypeCount.Clear();
        }

        /// <summary>
        /// Sends one event per role attribute. Most values come from Global.GetCurrentRoleProp and
        /// go through Convert.ToInt32, which rounds to the nearest integer and throws if a value is
        /// out of int range.
        /// </summary>
        public static void ReportData_1()
        {
            // The role ID is passed without conversion and tagged "biguint" instead of "int".
            SafeTool.SetEvent(2, "biguint|RoleID", Global.Data.roleData.RoleID);
            SafeTool.SetEvent(2, "int|RoleStr", Convert.ToInt32(Global.GetCurrentRoleProp(1, 0)));
            SafeTool.SetEvent(2, "int|RoleDex", Convert.ToInt32(Global.GetCurrentRoleProp(1, 2)));
            SafeTool.SetEvent(2, "int|RoleInt", Convert.ToInt32(Global.GetCurrentRoleProp(1, 1)));
            SafeTool.SetEvent(2, "int|RoleCon", Convert.ToInt32(Global.GetCurrentRoleProp(1, 3)));
            SafeTool.SetEvent(2, "int|RoleAtkMin", Convert.ToInt32(Global.GetCurrentRoleProp(2, 7)));
            SafeTool.SetEvent(2, "int|RoleAtkMax", Convert.ToInt32(Global.GetCurrentRoleProp(2, 8)));
            SafeTool.SetEvent(2, "int|RoleMAtkMin", Convert.ToInt32(Global.GetCurrentRoleProp(2, 9)));
            SafeTool.SetEvent(2, "int|RoleMAtkMax", Convert.ToInt32(Global.GetCurrentRoleProp(2, 10)));
            // HP and MP are read straight from roleData, not through GetCurrentRoleProp, so they
            // are not converted.
            SafeTool.SetEvent(2, "int|RoleHP", Global.Data.roleData.LifeV);
            SafeTool.SetEvent(2, "int|RoleMP", Global.Data.roleData.MagicV);
            SafeTool.SetEvent(2, "int|RoleDefMin", Convert.ToInt32(Global.GetCurrentRoleProp(2, 3)));
            SafeTool.SetEvent(2, "int|RoleDefMax", Convert.ToInt32(Global.GetCurrentRoleProp(2, 4)));
            SafeTool.SetEvent(2, "int|RoleMDefMin", Convert.ToInt32(Global.GetCurrentRoleProp(2, 5)));
            SafeTool.SetEvent(2, "int|RoleMDefMax", Convert.ToInt32(Global.GetCurrentRoleProp(2, 6)));
            // Joins the leader's move speed and five further role properties into one
            // comma-separated string, each in its default text form; it needs GameScene.Leader to
            // be non-null.
            SafeTool.SetEvent(2, "string|Roleinf", string.Format("{0},{1},{2},{3},{4},{5}", 
                Global.Data.GameScene.Leader.MoveSpeed,
                Global.GetCurrentRoleProp(2, 18),
                Global.GetCurrentRoleProp(2, 19),
                Global.GetCurrentRoleProp(2, 24),
                Global.GetCurrentRoleProp(2, 26),
                Global.GetCurrentRoleProp(2, 37)));
        }

        /// <summary>
        /// Forwards each scalar argument as an "int" event and each list as a "string" event.
        /// Values are sent exactly as given, with no range checks.
        /// </summary>
        public static void ReportData_2(
            int RoundEndType, 
            int RoundTimeUse, 
            int RoundRate, 
            int EndLessFloor, 
            int RoundExp, 
            int Roundmoney, 
            int RoundZG, 
            int RoundSW, 
            int RoundYZB, 
            int UserMoney1, 
            int UserMoney2, 
            int UserMoney3, 
            int UserMoney4, 
            int UserMoney5, 
            int UserMoney6, 
            int UserMoney7, 
            int RoundRank,
            List<string> DropItemType1,//掉落的物品
            List<string> DropItemUuid1,//掉落的物品
            List<string> ListDropItemType2,
            List<string> DropItemTypeCount)//掉落的物品
        {
            SafeTool.SetEvent(2, "int|RoundEndType", RoundEndType);
            SafeTool.SetEvent(2, "int|RoundRate", RoundRate);
            SafeTool.SetEvent(2, "int|EndLessFloor", EndLessFloor);
            SafeTool.SetEvent(2, "int|RoundExp", RoundExp);
            SafeTool.SetEvent(2, "int|Roundmoney", Roundmoney);
            SafeTool.SetEvent(2, "int|RoundZG", RoundZG);
            SafeTool.SetEvent(2, "int|RoundSW", RoundSW);
            SafeTool.SetEvent(2, "int|RoundYZB", RoundYZB);
            SafeTool.SetEvent(2, "int|UserMoney1", UserMoney1);
            SafeTool.SetEvent(2, "int|UserMoney2", UserMoney2);
            SafeTool.SetEvent(2, "int|UserMoney3", UserMoney3);
            SafeTool.SetEvent(2, "int|UserMoney4", UserMoney4);
            SafeTool.SetEvent(2, "int|UserMoney5", UserMoney5);
            SafeTool.SetEvent(2, "int|UserMoney6", UserMoney6);
            SafeTool.SetEvent(2, "int|UserMoney7", UserMoney7);
            SafeTool.SetEvent(2, "int|RoundRank", RoundRank);
            // An empty list becomes null through CreateString, so a string event can be sent with
            // a null value.
            SafeTool.SetEvent(2, "string|DropItemType1", CreateString(DropItemType1));
            SafeTool.SetEvent(2, "string|DropItemUuid1", CreateString(DropItemUuid1));
            SafeTool.SetEvent(2, "string|DropItemType2", CreateString(ListDropItemType2));
            SafeTool.SetEvent(2, "string|DropItemTypeCount", CreateString(DropItemTypeCount));
        }

        /// <summary>
        /// Joins the list items with commas and no spaces, for example ["a","b","c"] gives "a,b,c".
        /// A null list throws on list.Count.
        /// </summary>
        private static string CreateString(List<string> list)
        {
            // Starting from null means an empty list returns null, not "". Concatenating onto null
            // treats it as empty, so the first item is not prefixed with anything.
            string result = null;
            for (int i = 0; i < list.Count; i++ )
            {
                // The comma is added after every item except the last, so the result never ends
                // with a separator.
                if (i < list.Count - 1)
                {
                    result = result + list[i] + ",";
                }
                else
                {
                    result = result + list[i];
                }
            }

            return result;
        }
    }
}
