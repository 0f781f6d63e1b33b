/*
 * Static helpers on the shared Global class that read the player's role data, cached config arrays
 * and UI panels: level-based meditation rewards, bit packing, collection diffs, server-driven
 * feature locks, second-password replies, emoji detection and web view insets. Several methods
 * fill static caches lazily on first use: the inheritance cost arrays, the monster ID array, the
 * pet collection list and the forbidden-function map. ClearData, ClearTuJian and SetTujian reset
 * or rebuild some of these. The named control lookups (GetLabel through GetGameObject) search a
 * TMUIModulePanel's prebuilt arrays, with fallbacks that differ per control type.
 * GetCanUseGoogleTransByServerId reads a string that InitGoogleTranslateConfig loads
 * asynchronously, so its answer depends on whether that download has finished.
 */
namespace AldaRix.GameEngine.Logic
{
    using AldaRix.Common;
    using AldaRix.JavaPlugins;
    using AldaRix.GameEngine.Network;
    using AldaRix.GameFramework.Logic;
    using Msdk;
    using Server.Data;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using UnityEngine;

    public static partial class Global
    {
        /// <summary>
        /// Returns the experience of the first meditation config row whose inclusive [MinLevel,
        /// MaxLevel] range contains the role's level, and passes that row's BindJinBi out. For
        /// example, with rows 1–49 and 50–99, a level-50 role takes the second row. If no row
        /// matches, both results stay 0. If ranges overlap, the winner is whichever row the
        /// dictionary enumerator yields first.
        /// </summary>
        public static long GetMingXiangExpr(out int BindJinBi)
        {
            // The out value must be set on every path, including the no-match return at the end.
            BindJinBi = 0;
            long num = 0L;
            DictionaryView<int, MeditateData>.Enumerator enumerator = ConfigVO<MeditateData>.Instance.GetData().GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, MeditateData> current = enumerator.Current;
                if (current.Value.MinLevel <= Data.roleData.Level)
                {
                    current = enumerator.Current;
                    if (current.Value.MaxLevel >= Data.roleData.Level)
                    {
                        current = enumerator.Current;
                        num = current.Value.Experience;
                        BindJinBi = enumerator.Current.Value.BindJinBi;
                        return num;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Reads one bit with a zero-based index given by the second argument. For example,
        /// resource 6 (binary 110) with mask 1 gives (6 &gt;&gt; 1) &amp; 1 = 1, and mask 0 gives
        /// 0. C# masks an int shift count to its low five bits, so indices 32 and up wrap around to
        /// 0–31.
        /// </summary>
        public static int GetIntSomeBit(int resource, int mask)
        {
            return ((resource >> mask) & 1);
        }

        /// <summary>
        /// Note the argument order: the bit index comes first and the value second. This is the
        /// reverse of GetIntSomeBit.
        /// </summary>
        public static int SetIntSomeBit(int mask, int resource, bool flag)
        {
            if (flag)
            {
                // The & 0x1f keeps the shift within 0–31. For example, mask 2 on resource 1 with
                // flag true gives 1 | 4 = 5.
                resource |= 1 << (mask & 0x1f);
            }
            else
            {
                // Clearing ANDs with the inverted single-bit mask. For example, mask 0 on resource
                // 5 gives 5 & ~1 = 4, and every other bit is untouched.
                resource &= ~(1 << (mask & 0x1f));
            }
            return resource;
        }

        /// <summary>
        /// Returns how many items were submitted for collection entry nID, or 0 when the role has
        /// no submission map yet or the ID is absent. TryGetValue writes 0 to num on a miss, so
        /// both returns give the same value.
        /// </summary>
        public static int GetTiJiaoTuJianNum(int nID)
        {
            int num = 0;
            if ((Data.roleData.PictureJudgeReferInfo != null) && Data.roleData.PictureJudgeReferInfo.TryGetValue(nID, out num))
            {
                return num;
            }
            return num;
        }

        /// <summary>
        /// Builds the per-key gains between two count maps. A key that is new to newDict keeps its
        /// full count; a key present in both keeps only a positive increase. For example, new {1:5,
        /// 2:3, 3:1} against old {1:2, 2:3} gives {1:3, 3:1}. Keys that exist only in oldDict are
        /// ignored.
        /// </summary>
        public static Dictionary<int, int> GetComparedTujianDict(Dictionary<int, int> newDict, Dictionary<int, int> oldDict)
        {
            if (oldDict == null)
            {
                // With no previous snapshot the same newDict instance is returned, not a copy. Any
                // change the caller makes to the result also changes newDict.
                return newDict;
            }
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            Dictionary<int, int>.Enumerator enumerator = newDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int key = enumerator.Current.Key;
                if (!oldDict.ContainsKey(key))
                {
                    dictionary.Add(key, newDict[key]);
                }
                else
                {
                    int num2 = newDict[key] - oldDict[key];
                    if (num2 > 0)
                    {
                        dictionary.Add(key, num2);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Wraps one ID/name pair into a one-entry dictionary and reports it under strEventName
        /// through the platform SDK's event call, with the final flag set to true.
        /// </summary>
        public static void SendEvent(string strEventID, string strEventName)
        {
            Dictionary<string, string> customDict = new Dictionary<string, string>();
            customDict.Add(strEventID, strEventName);
            WGPlatform.Instance.WGReportEvent(strEventName, customDict, true);
        }

        public static int GetLuolanFashionWingID(int id)
        {
            return 0;
        }

        /// <summary>
        /// Adds the zone to a role name only while the current map's scene UI class is
        /// HuanYingSiYuan. Names that already contain the localized STR_QU2006 text are returned
        /// unchanged, so a name is not formatted twice. The scene check passes -1 to
        /// GetMapSceneUIClass.
        /// </summary>
        public static string ChangeChatboxRoleName(string roleName, int ZoneID)
        {
            if ((GetMapSceneUIClass(-1) == SceneUIClasses.HuanYingSiYuan) && !roleName.Contains(TMLocalization.Get("STR_QU2006")))
            {
                return FormatRoleNameZoneid(ZoneID, roleName);
            }
            return roleName;
        }

        /// <summary>
        /// Returns false.
        /// </summary>
        public static bool IsSupportThread()
        {
            bool supportsExecuteInEditor = true;
            supportsExecuteInEditor = false;
            return supportsExecuteInEditor;
        }

        /// <summary>
        /// Maps a server reply code for second-password operations to UI feedback. Code 0 completes
        /// a pending verification. Codes 1 to 8 show a localized notice, and codes 5 and 6 share
        /// one message. Any other code does nothing.
        /// </summary>
        public static void HandleSecondPasswordErrorCode(int errorCode)
        {
            // Code 7 behaves differently depending on which window is open. If the role has a
            // second password and is setting one, the set window closes and the flag is cleared.
            // If it has one and is not setting one, the change window closes. If HasSecondPassword
            // is not 1, nothing is shown.
            if (errorCode == 7)
            {
                if ((HasSecondPassword == 1) && IsSetSecondPassword)
                {
                    IsSetSecondPassword = false;
                    Super.GData.PlayZoneRoot.CloseSetSecondPasswordWindow();
                    Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_ERJIMIMASHEZHI2007"), -1, -1, -1, -1, false);
                }
                else if ((HasSecondPassword == 1) && !IsSetSecondPassword)
                {
                    Super.GData.PlayZoneRoot.CloseChangeSecondPasswordWindow();
                    Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_ERJIMIMAXIUGAI2008"), -1, -1, -1, -1, false);
                }
            }
            else if (errorCode == 4)
            {
                Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_XINERJIMIMAWEI2009"), -1, -1, -1, -1, false);
            }
            else if (errorCode == 3)
            {
                Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_ERJIMIMAZHINENG74"), -1, -1, -1, -1, false);
            }
            else if (errorCode == 2)
            {
                Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_NINWEISHEZHIERJI2011"), -1, -1, -1, -1, false);
            }
            else if (errorCode == 0)
            {
                // VerifySuccess is the action waiting on a successful check. It is invoked once
                // and then set to null, so a repeated success reply cannot run it again.
                if (VerifySuccess != null)
                {
                    Super.CloseVerifySecondPasswordWindow();
                    VerifySuccess();
                    VerifySuccess = null;
                }
            }
            else if (errorCode == 1)
            {
                Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_ERJIMIMASHURU2012"), -1, -1, -1, -1, false);
            }
            else if ((errorCode == 6) || (errorCode == 5))
            {
                Super.ShowMessageBoxEx(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_ERJIMIMAXUYAO2013"), -1, -1, -1, -1, false);
            }
            else if (errorCode == 8)
            {
                // This branch uses ShowMessageBox rather than ShowMessageBoxEx, passing an extra
                // 0.7 and a zero Vector3.
                Super.ShowMessageBox(Super.MainWindowRoot, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_FUWUQINEIBUCUO2014"), -1, -1, -1, -1, 0.7, new Vector3());
            }
        }

        /// <summary>
        /// Drops the three lazily loaded config arrays, so the next GetChuanchengMoney or
        /// IsLangHunYaoSai call rereads them from the system parameters.
        /// </summary>
        public static void ClearData()
        {
            ChuanchengMoney = null;
            ChuanchengYuanbao = null;
            LangHunYaoSaiMonsters = null;
        }

        /// <summary>
        /// Returns an inheritance cost for an equipment level. moneyIndex 0 selects the gold array
        /// and 1 selects the diamond array; any other index returns 0. equipLevel is used directly
        /// as an array index, so it must lie within the configured list or the lookup throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int GetChuanchengMoney(int equipLevel, int moneyIndex)
        {
            if (moneyIndex == 0)
            {
                if (ChuanchengMoney == null)
                {
                    // Loaded once from the comma-separated system parameter and kept until
                    // ClearData.
                    ChuanchengMoney = ConfigSystemParam.GetSystemParamIntArrayByName("ChuanChengXiaoHaoJinBi", ',');
                }
                return ChuanchengMoney[equipLevel];
            }
            if (moneyIndex == 1)
            {
                if (ChuanchengYuanbao == null)
                {
                    ChuanchengYuanbao = ConfigSystemParam.GetSystemParamIntArrayByName("ChuanChengXiaoHaoZhuanShi", ',');
                }
                return ChuanchengYuanbao[equipLevel];
            }
            return 0;
        }

        /// <summary>
        /// Reports whether the daily entry limit of the copy looked up with type 100 has been
        /// reached. When the config object nd is null, the limit stays 0, so any existing entry
        /// record (EnterNum &gt;= 0) counts as complete. When there is no entry record at all, the
        /// result is false.
        /// </summary>
        public static bool IsExpFuBenComplete()
        {
            FuBenVO nd;
            FuBenData fuBenDataByType = GetFuBenDataByType(100, out nd);
            int dayMaxCount = 0;
            int fuBenMaxNumOfDay = 0;
            if (nd != null)
            {
                fuBenMaxNumOfDay = nd.GetFuBenMaxNumOfDay(out dayMaxCount);
            }
            if (fuBenDataByType != null)
            {
                if (fuBenDataByType.EnterNum >= fuBenMaxNumOfDay)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the first ID in the configured comma list is compared. For example, with a
        /// parameter of 5001,5002, monster 5002 returns false.
        /// </summary>
        public static bool IsLangHunYaoSai(int monsterID)
        {
            if (LangHunYaoSaiMonsters == null)
            {
                LangHunYaoSaiMonsters = ConfigSystemParam.GetSystemParamIntArrayByName("LangHunYaoSaiMonsters", ',');
                if (LangHunYaoSaiMonsters == null)
                {
                    // A missing parameter leaves a one-element array holding 0, so the lookup
                    // never throws here and only monster ID 0 matches.
                    LangHunYaoSaiMonsters = new int[1];
                }
            }
            if (monsterID == LangHunYaoSaiMonsters[0])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts whole days between now and the fixed epoch parsed from the literal. The
        /// millisecond total is divided down to days and cast to int, which truncates toward zero:
        /// 36 hours after the epoch gives 1.5 and then 1.
        /// </summary>
        public static int GetOffsetDay(DateTime now)
        {
            TimeSpan span = now - DateTime.Parse("2011-11-11");
            double totalMilliseconds = span.TotalMilliseconds;
            return (int)(((((totalMilliseconds / 1000.0) / 60.0) / 60.0) / 24.0));
        }

        /// <summary>
        /// Inverse of GetOffsetDay: returns midnight of the epoch plus day days. For example, day 1
        /// gives the day after the epoch, at 00:00.
        /// </summary>
        public static DateTime GetRealDate(int day)
        {
            DateTime dt = DateTime.Parse("2011-11-11");
            return GetAddDaysDataTime(dt, day, true);
        }

        /// <summary>
        /// With roundDay, the time of day is dropped first, so the result is always midnight. The
        /// multiplier is ticks per day: 10000 ticks per ms × 1000 × 24 × 60 × 60 = 864,000,000,000.
        /// The arithmetic is done in long, and addDays may be negative.
        /// </summary>
        public static DateTime GetAddDaysDataTime(DateTime dateTime, int addDays, bool roundDay = true)
        {
            if (roundDay)
            {
                dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0);
            }
            return new DateTime(dateTime.Ticks + ((((( 10000L * 1000L) * 0x18L) * 60L) * 60) * addDays));
        }

        public static string AdServerUrl
        {
            get
            {
                return m_AdServerUrl;
            }
            set
            {
                // The setter adds the scheme prefix when it is missing, so a bare host such as
                // ads.example is stored with the prefix and a full URL is stored as given. The
                // value must not be null, because StartsWith is called on it.
                if (value.StartsWith("http://"))
                {
                    m_AdServerUrl = value;
                }
                else
                {
                    m_AdServerUrl = "http://" + value;
                }
            }
        }

        /// <summary>
        /// Returns the height from the object's pivot to the top of its rendered bounds, for
        /// placing things above it. A skinned mesh result is clamped to 2–4. For example, a bounds
        /// top of 5.3 with the pivot at 1 gives 4.3, which becomes 4. A plain MeshRenderer result
        /// is not clamped. A missing object, or one without renderers, gets 2.2.
        /// </summary>
        public static float GetYOffset(GameObject g)
        {
            if (!g)
            {
                return 2.2f;
            }
            SkinnedMeshRenderer componentInChildren = g.GetComponentInChildren<SkinnedMeshRenderer>();
            if (componentInChildren)
            {
                return Mathf.Clamp((float) (componentInChildren.bounds.max.y - g.transform.position.y), (float) 2f, (float) 4f);
            }
            MeshRenderer renderer2 = g.GetComponentInChildren<MeshRenderer>();
            if (renderer2)
            {
                return (renderer2.bounds.max.y - g.transform.position.y);
            }
            return 2.2f;
        }
        /// <summary>
        /// 判断两个list是否相等（不考虑顺序）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static bool IsListValueEqual<T>(List<T> a, List<T> b) where T:IEquatable<T>
        {
            // Equal when both lists are non-null, have the same count, and every element of a is
            // found in b. Order is ignored. Either list being null gives false, even when both are
            // null.
            if (a == null || b == null)
            {
                return false;
            }
            if (a.Count == b.Count)
            {
                for (int i = 0; i < a.Count; i++)
                {
                    if (!b.Contains(a[i]))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public static void GameDebugError(object message)
        {
        }

        public static void GameDebugError(string format, params object[] args)
        {
        }

        /// <summary>
        /// Attaches an arbitrary value to the object's UIEventListener.parameter and adds the
        /// listener if it is absent. This pairs with GetParamOb, which reads the value back.
        /// </summary>
        public static void SetParamOb<T>(this GameObject go, T paramOb)
        {
            if (go == null)
            {
                return;
            }
            UIEventListener listener = go.GetComponent<UIEventListener>();
            if (listener == null)
            {
                listener = go.AddComponent<UIEventListener>();
            }
            listener.parameter = paramOb;
        }

        /// <summary>
        /// Returns default(T) when the object, listener or stored value is missing. The unboxing
        /// cast throws InvalidCastException if the stored value is not of type T.
        /// </summary>
        public static T GetParamOb<T>(this GameObject go)
        {
            if (go == null)
            {
                return default(T);
            }
            UIEventListener component = go.GetComponent<UIEventListener>();
            if (component != null)
            {
                object obj2 = component.parameter;
                if (obj2 == null)
                {
                    return default(T);
                }
                return (T)obj2;
            }
            return default(T);
        }

        /// <summary>
        /// 对浮点类型保留小数处理
        /// </summary>
        /// <param name="num">浮点数</param>
        /// <param name="count">保留小数位数</param>
        /// <param name="isgiveUp">是否向上取整</param>
        /// <returns></returns>
        public static double CalcuateDouble(double num, int count = 2, bool isgiveUp = false)
        {
            // Traced for num 3.14159 with count 2: Multiplier and DoubleKeep are both 100, the int
            // cast truncates 314.159 to 314, and the result is 3.14. With isgiveUp, the value is
            // first truncated to three places (3141 / 1000 = 3.141), and Math.Round then rounds it
            // to two places using to-even midpoints, giving 3.14. The int cast limits num ×
            // Multiplier to the int range.
            double Multiplier = Math.Pow(10, count);
            // Formatting the power of ten and parsing it back yields the same power of ten;
            // DoubleKeep is the divisor that undoes the scaling.
            double DoubleKeep = double.Parse(Multiplier.ToString("f" + count));
            if (isgiveUp)
            {
                Multiplier = Math.Pow(10, count + 1);
                DoubleKeep = double.Parse(Multiplier.ToString("f" + (count + 1)));
            }
            double value = (int)(num* Multiplier) / DoubleKeep;
            value = Math.Round(value, count);
            return value;
        }

        /// <summary>
        /// 对浮点类型保留小数处理
        /// </summary>
        /// <param name="num">浮点数</param>
        /// <param name="count">保留小数位数</param>
        /// <param name="isgiveUp">是否向上取整</param>
        /// <returns></returns>
        public static float CalcuateFloat(float num, int count = 2, bool isgiveUp = false)
        {
            // The value is converted to decimal so rounding works on decimal digits rather than on
            // binary float error. With isgiveUp, a midpoint rounds away from zero: 2.125 becomes
            // 2.13. Without it, decimal rounding uses the to-even default: 2.125 becomes 2.12.
            if (isgiveUp)
            {
                return (float)Math.Round((decimal)num, count, MidpointRounding.AwayFromZero);
            }
            return (float)Math.Round((decimal)num, count);
        }

        /// <summary>
        /// Empties and drops the cached pet collection list, so the next GetPetTuJianJiaCheng call
        /// parses the role string again.
        /// </summary>
        public static void ClearTuJian()
        {
            if (tuJianList != null)
            {
                tuJianList.Clear();
                tuJianList = null;
            }
        }

        /// <summary>
        /// Lazily parses the first '|' segment of FairyQualityTuJian into a list of distinct ints.
        /// For example, "3,5,3|7" gives [3, 5], and the part after the bar is ignored. The result
        /// stays cached until ClearTuJian or SetTujian. It is null when the string is empty, and a
        /// non-numeric entry makes int.Parse throw FormatException.
        /// </summary>
        public static List<int> GetPetTuJianJiaCheng()
        {
            if ((tuJianList == null) && !string.IsNullOrEmpty(Data.roleData.FairyQualityTuJian))
            {
                string[] strArray = Data.roleData.FairyQualityTuJian.Split(new char[] { '|' });
                string str = string.Empty;
                if ((strArray != null) && (strArray.Length >= 1))
                {
                    str = strArray[0];
                }
                if (!string.IsNullOrEmpty(str))
                {
                    string[] strArray2 = str.Split(new char[] { ',' });
                    if ((strArray2 != null) && (strArray2.Length > 0))
                    {
                        tuJianList = new List<int>();
                        for (int i = 0; i < strArray2.Length; i++)
                        {
                            if (!tuJianList.Contains(int.Parse(strArray2[i])))
                            {
                                tuJianList.Add(int.Parse(strArray2[i]));
                            }
                        }
                    }
                }
            }
            return tuJianList;
        }

        /// <summary>
        /// Reparses the role string into the cached list. Unlike GetPetTuJianJiaCheng, it runs even
        /// when the list already exists, so it picks up a changed FairyQualityTuJian. The existing
        /// list instance is cleared and reused, so callers holding it see the new contents. An
        /// empty string leaves the list as it was.
        /// </summary>
        public static void SetTujian()
        {
            if (!string.IsNullOrEmpty(Data.roleData.FairyQualityTuJian))
            {
                string[] strArray = Data.roleData.FairyQualityTuJian.Split(new char[] { '|' });
                string str = string.Empty;
                if ((strArray != null) && (strArray.Length >= 1))
                {
                    str = strArray[0];
                }
                if (!string.IsNullOrEmpty(str))
                {
                    string[] strArray2 = str.Split(new char[] { ',' });
                    if ((strArray2 != null) && (strArray2.Length > 0))
                    {
                        if (tuJianList != null)
                        {
                            tuJianList.Clear();
                        }
                        else
                        {
                            tuJianList = new List<int>();
                        }
                        for (int i = 0; i < strArray2.Length; i++)
                        {
                            if (!tuJianList.Contains(int.Parse(strArray2[i])))
                            {
                                tuJianList.Add(int.Parse(strArray2[i]));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gate for entering a map. Maps that isKuaFuMap does not flag pass at once. Otherwise the
        /// checks run in order, and the first one that fails shows a hint and returns false. When
        /// the condition data has not arrived, a request is sent and false is returned without a
        /// hint, so the caller must try again after the reply.
        /// </summary>
        public static bool KuaFuEnter(int mapCode)
        {
            if (!isKuaFuMap(mapCode, true))
            {
                return true;
            }
            if (KuaFuMainUILogic.kuaFuCondition == null)
            {
                GameInstance.Game.SendRequestKuaFuCondition();
                return false;
            }
            if (!KuaFuMainUILogic.kuaFuCondition.OperationsKuaFuIsOpen)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIMIANPENGZHUANGTIAOJIAN2015"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return false;
            }
            if (!KuaFuMainUILogic.kuaFuCondition.ConditionRoleCountEnough)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANFUWUQIWEI2016"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return false;
            }
            if (KuaFuMainUILogic.kuaFuCondition.MyZhiXianTaskFinish == 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIMIANRENWUWEIWAN2017"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return false;
            }
            if (!KuaFuMainUILogic.IsKuaFuOpen())
            {
                Super.HintMainText(TMLocalization.Get("STR_SHENYUANWEIMIANWEIKAI2018"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reports whether a function ID is currently on the server's forbidden list and, if isHint
        /// is set, shows how long remains. Data.CacherFunInfoItems remembers each answer: a hit
        /// stores the list entry, and a miss stores null. Later calls for the same ID then skip the
        /// scan. When the forbidden list itself is null, nothing is cached and the result is false.
        /// </summary>
        public static bool IsForbidFun(int funID, bool isHint = true)
        {
            if (((Data != null) && (Data.forbidFunInfoList != null)) && (Data.forbidFunInfoList.funList != null))
            {
                if (Data.CacherFunInfoItems.ContainsKey(funID))
                {
                    // A cached null means an earlier scan found this ID allowed.
                    if (Data.CacherFunInfoItems[funID] == null)
                    {
                        return false;
                    }
                    if (isHint)
                    {
                        long correctLocalTime = GetCorrectLocalTime();
                        // The remaining time is EndTime minus the corrected local time, in
                        // milliseconds, divided by 1000 to give seconds for the formatter.
                        string timeStr = UIHelper.FormatSecs3((Data.CacherFunInfoItems[funID].EndTime - correctLocalTime) / 1000L, "-");
                        string str2 = GetLang(Data.CacherFunInfoItems[funID].Res + TMLocalization.Get("STR_SHENGYUKAIQISHIJIAN2019") + timeStr);
                        MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                        style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                        DalbeNo.MessageBox(str2, null, null, style, string.Empty, string.Empty, true, -1, null, null, true);
                    }
                    return true;
                }
                for (int i = 0; i < Data.forbidFunInfoList.funList.Count; i++)
                {
                    if (funID == Data.forbidFunInfoList.funList[i].FunID)
                    {
                        if (isHint)
                        {
                            long time = GetCorrectLocalTime();
                            string str3 = UIHelper.FormatSecs3((Data.forbidFunInfoList.funList[i].EndTime - time) / 1000L, "-");
                            string content = GetLang(Data.forbidFunInfoList.funList[i].Res + TMLocalization.Get("STR_SHENGYUKAIQISHIJIAN2019") + str3);
                            MsgBoxUILogic.MsgBoxStyle style2 = new MsgBoxUILogic.MsgBoxStyle();
                            style2.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                            DalbeNo.MessageBox(content, null, null, style2, string.Empty, string.Empty, true, -1, null, null, true);
                        }
                        if (!Data.CacherFunInfoItems.ContainsKey(funID))
                        {
                            Data.CacherFunInfoItems.Add(funID, Data.forbidFunInfoList.funList[i]);
                        }
                        return true;
                    }
                }
                // The null marker records that this ID was checked and not found.
                if (!Data.CacherFunInfoItems.ContainsKey(funID))
                {
                    Data.CacherFunInfoItems.Add(funID, null);
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes the main UI's control for a function whose forbidden state changed, but only
        /// while that window is open. For function 0x1edc it also refreshes the holy shield display
        /// on the leader and on every other role's sprite. Other roles with null data are skipped.
        /// </summary>
        private static void RefreshChangFun(int fun)
        {
            MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if ((mainUILogic != null) && mainUILogic.isOpen())
            {
                mainUILogic.SetIDIPControl(fun);
            }
            if (fun == 0x1edc)
            {
                RoleInfoManager.Instance.UpdateRoleHolyShield(PlayZone.GetInstance().scene.Leader, false);
                Dictionary<int, RoleData>.Enumerator enumerator = Data.OtherRoles.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    RoleData data = enumerator.Current.Value;
                    if (data != null)
                    {
                        RoleInfoManager.Instance.UpdateRoleHolyShield(ObjectsManager.FindSprite(data.RoleID), false);
                    }
                }
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// 获得是否屏蔽功能的index
        /// </summary>
        /// <param name="infoList"></param>
        /// <returns></returns>
        private static Dictionary<int, bool> GetIndexList(ForbidFunInfoList infoList)
        {
            // Builds a FunID → active map in which a function is active when the corrected local
            // time lies within its inclusive [StartTime, EndTime]. For example, with start 100,
            // end 200 and now 200, the value is true. A repeated FunID is overwritten, so the last
            // entry in the list decides. A null list gives an empty map.
            long correctLocalTime = GetCorrectLocalTime();
            Dictionary<int, bool> dictionary = new Dictionary<int, bool>();
            if ((infoList == null) || (infoList.funList == null))
            {
                return dictionary;
            }
            for (int i = 0; i < infoList.funList.Count; i++)
            {
                ForbidFunInfo info = infoList.funList[i];
                if (info != null)
                {
                    bool flag = (correctLocalTime >= info.StartTime) && (correctLocalTime <= info.EndTime);
                    if (!dictionary.ContainsKey(info.FunID))
                    {
                        dictionary.Add(info.FunID, flag);
                    }
                    else
                    {
                        dictionary[info.FunID] = flag;
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// One-based bit value: whichOne 1 gives 1 and whichOne 3 gives 4. The power is computed as
        /// a double and cast to int, which limits whichOne to the int bit range.
        /// </summary>
        public static int GetBitValue(int whichOne)
        {
            int num = 0;
            num = (int)Math.Pow(2, (whichOne - 1));
            return num;
        }

        /// <summary>
        /// ORs the one-based bit into tmp. For example, tmp 1 with whichOne 3 gives 1 | 4 = 5;
        /// setting an already set bit leaves tmp unchanged.
        /// </summary>
        public static int SetBitValue(int whichOne, int tmp)
        {
            int num = 0;
            num = tmp | (int)Math.Pow(2, (whichOne - 1));
            return num;
        }

        /// <summary>
        /// Returns an empty string when there is no server data or the ID is not known, so callers
        /// can display the result without a null check.
        /// </summary>
        public static string GetServerName(int serverID)
        {
            string str = string.Empty;
            if (Data.ServerData != null)
            {
                BuffServerInfo serverInfo = Data.ServerData.GetServerInfo(serverID);
                if (serverInfo != null)
                {
                    str = serverInfo.strServerName;
                }
            }
            return str;
        }

        /// <summary>
        /// Finds a label by name in the panel's prebuilt label array, returning the first non-null
        /// entry whose name matches, or null. An object without a TMUIModulePanel returns the
        /// UILabel on the object itself, and LabName is then ignored.
        /// </summary>
        public static UILabel GetLabel(this GameObject eObj, string LabName)
        {
            TMUIModulePanel component = eObj.gameObject.GetComponent<TMUIModulePanel>();
            if ((null == component) && (null != eObj))
            {
                return eObj.gameObject.GetComponent<UILabel>();
            }
            if ((null == component) || (component.m_allUILabel == null))
            {
                // A panel that lists no controls (added at run time, not loaded with its prefab): the named child.
                Transform child = (null == component) ? null : eObj.transform.Find(LabName);
                return (null == child) ? null : child.GetComponent<UILabel>();
            }
            for (int i = 0; i < component.m_allUILabel.Length; i++)
            {
                if ((null != component.m_allUILabel[i]) && (component.m_allUILabel[i].name == LabName))
                {
                    return component.m_allUILabel[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike GetLabel, this has no fallback: a missing panel or a missing button array gives
        /// null.
        /// </summary>
        public static UIButton GetButton(this GameObject eObj, string strBtnName)
        {
            TMUIModulePanel component = eObj.gameObject.GetComponent<TMUIModulePanel>();
            if ((null == component) || (component.m_allUIButton == null))
            {
                return null;
            }
            for (int i = 0; i < component.m_allUIButton.Length; i++)
            {
                if ((null != component.m_allUIButton[i]) && (component.m_allUIButton[i].name == strBtnName))
                {
                    return component.m_allUIButton[i];
                }
            }
            return null;
        }

        /// <summary>
        /// As with GetButton, there is no fallback, and any failed lookup returns null.
        /// </summary>
        public static UIToggle GetToggle(this GameObject eObj, string strName)
        {
            TMUIModulePanel component = eObj.gameObject.GetComponent<TMUIModulePanel>();
            if ((null == component) || (component.m_allUIToggle == null))
            {
                return null;
            }
            for (int i = 0; i < component.m_allUIToggle.Length; i++)
            {
                if ((null != component.m_allUIToggle[i]) && (component.m_allUIToggle[i].name == strName))
                {
                    return component.m_allUIToggle[i];
                }
            }
            return null;
        }

        /// <summary>
        /// As with GetLabel, an object without a panel returns its own UIProgressBar, regardless of
        /// barName.
        /// </summary>
        public static UIProgressBar GetUIProgressBar(this GameObject eObj, string barName)
        {
            TMUIModulePanel component = eObj.gameObject.GetComponent<TMUIModulePanel>();
            if ((null == component) && (null != eObj))
            {
                return eObj.gameObject.GetComponent<UIProgressBar>();
            }
            if ((null == component) || (component.m_allUIProgressBar == null))
            {
                return null;
            }
            for (int i = 0; i < component.m_allUIProgressBar.Length; i++)
            {
                if ((null != component.m_allUIProgressBar[i]) && (component.m_allUIProgressBar[i].name == barName))
                {
                    return component.m_allUIProgressBar[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Searches the panel's TMButton array by name. Transform.Find in the fallback matches a
        /// direct child name, or a slash-separated path.
        /// </summary>
        public static TMButton GetTMButton(this GameObject eObj, string strBtnName)
        {
            TMUIModulePanel component = eObj.gameObject.GetComponent<TMUIModulePanel>();
            if ((null == component) || (component.m_allTMButton == null))
            {
                // A panel that lists no controls (added at run time, not loaded with its prefab): the named child.
                Transform child = (null == component) ? null : eObj.transform.Find(strBtnName);
                return (null == child) ? null : child.GetComponent<TMButton>();
            }
            for (int i = 0; i < component.m_allTMButton.Length; i++)
            {
                if ((null != component.m_allTMButton[i]) && (component.m_allTMButton[i].name == strBtnName))
                {
                    return component.m_allTMButton[i];
                }
            }
            return null;
        }

        /// <summary>
        /// This has the same search and named-child fallback as GetTMButton, applied to the panel's
        /// UISprite array.
        /// </summary>
        public static UISprite GetSprite(this GameObject eObj, string strSpriteName)
        {
            TMUIModulePanel component = eObj.gameObject.GetComponent<TMUIModulePanel>();
            if ((null == component) || (component.m_allUISprite == null))
            {
                // A panel that lists no controls (added at run time, not loaded with its prefab): the named child.
                Transform child = (null == component) ? null : eObj.transform.Find(strSpriteName);
                return (null == child) ? null : child.GetComponent<UISprite>();
            }
            for (int i = 0; i < component.m_allUISprite.Length; i++)
            {
                if ((null != component.m_allUISprite[i]) && (component.m_allUISprite[i].name == strSpriteName))
                {
                    return component.m_allUISprite[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The fallback returns the child's GameObject itself rather than a component on it.
        /// </summary>
        public static GameObject GetGameObject(this GameObject eObj, string strObjectName)
        {
            TMUIModulePanel component = eObj.gameObject.GetComponent<TMUIModulePanel>();
            if ((null == component) || (component.m_allGameObject == null))
            {
                // A panel that lists no controls (added at run time, not loaded with its prefab): the named child.
                Transform child = (null == component) ? null : eObj.transform.Find(strObjectName);
                return (null == child) ? null : child.gameObject;
            }
            for (int i = 0; i < component.m_allGameObject.Length; i++)
            {
                if ((null != component.m_allGameObject[i]) && (component.m_allGameObject[i].name == strObjectName))
                {
                    return component.m_allGameObject[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Gives every Renderer under the effect object a TMUIRendererWidget tied to the same
        /// queue. NGUITools.AddMissingComponent reuses an existing widget, so calling this twice
        /// does not add duplicates. GetComponentsInChildren without arguments skips inactive
        /// objects.
        /// </summary>
        public static void AddTMUIRenderWidgets(this GameObject goEffect, TMUIRendererQueue queue)
        {
            if (goEffect == null)
            {
                return;
            }
            Renderer[] componentsInChildren = goEffect.GetComponentsInChildren<Renderer>();
            if (componentsInChildren != null)
            {
                for (int i = 0; i < componentsInChildren.Length; i++)
                {
                    if (componentsInChildren[i] != null)
                    {
                        TMUIRendererWidget widget = NGUITools.AddMissingComponent<TMUIRendererWidget>(componentsInChildren[i].gameObject);
                        widget.queue = queue;
                    }
                }
            }
        }

        /// <summary>
        /// type 0 returns the Title parameter and type 1 the Body parameter of the notice config.
        /// Other types return an empty string. A missing config file logs an error and also returns
        /// empty.
        /// </summary>
        public static string GetTencentGongGao(int type)
        {
            XmlNodeData data = XmlDataManager.GetXmlData("Config/TencentStipulation.Xml");
            string str = string.Empty;
            if (data != null)
            {
                if (type == 0)
                {
                    str = data.GetSystemParamStr("Title");
                }
                else if (type == 1)
                {
                    str = data.GetSystemParamStr("Body");
                }
                return str;
            }
            MUDebug.LogError(new string[] { "请检查是否有这张表 Config/TencentStipulation.Xml ，以及表的内容是否正确填写！" });
            return str;
        }

        /// <summary>
        /// Scales inset values designed for a 1334-pixel-wide screen to the device's width. For
        /// example, on a 2668-wide screen the factor is 2, so a top inset of 10 becomes 20. The
        /// values go into UniWebViewEdgeInsets in the order top, left, bottom, right.
        /// </summary>
        public static UniWebViewEdgeInsets InsetsForScreenOreitation(int basic_topY, int basic_leftX, int basic_bottomY, int basic_rightX)
        {
            bool isLandscape = true;
            int baseWidth = 900;
            int baseHeight = 0x175;
            int nCurrentScrrenWidth = 0;
            int nCurrentScrrenHeight = 0;
            int nAdapterHeight = 0;
            int nAdapterWidth = 0;
            nCurrentScrrenWidth = QMQJJava.GetMobileScreenWidth();
            nCurrentScrrenHeight = QMQJJava.GetScreenHeight();
            nAdapterHeight = 0;
            nAdapterWidth = 0;
            nAdapterHeight = (int)(baseHeight * (nCurrentScrrenWidth / 1334f));
            int num7 = (int)(basic_topY * (nCurrentScrrenWidth / 1334f));
            int num8 = (int)(basic_leftX * (nCurrentScrrenWidth / 1334f));
            int num9 = (int)(basic_bottomY * (nCurrentScrrenWidth / 1334f));
            int num10 = (int)(basic_rightX * (nCurrentScrrenWidth / 1334f));
            string path = "debug";
            string str3 = string.Format("{0}/{1}", Application.persistentDataPath, path);
            // A "debug" file in the persistent data folder may hold two comma-separated numbers.
            // They are subtracted from the left and right insets after scaling, and the screen
            // metrics are logged. Any other content is ignored.
            bool flag2 = File.Exists(str3);
            if (flag2)
            {
                string str4 = File.ReadAllText(str3);
                if (!string.IsNullOrEmpty(str4))
                {
                    string[] strArray = str4.Split(new char[] { ',' });
                    if ((strArray != null) && (strArray.Length == 2))
                    {
                        float num11 = SafeConvertToFloat(strArray[0]);
                        float num12 = SafeConvertToFloat(strArray[1]);
                        num8 -= (int)num11;
                        num10 -= (int)num12;
                        Debug.LogError(string.Format("ScreenInfor:[{0},{1}]  currentScrrenScale:{2}   MobileWidth/1334={3}  leftOff={4}  rightOff={5}", new object[] { nCurrentScrrenWidth, nCurrentScrrenHeight, nCurrentScrrenWidth / ((float)nCurrentScrrenHeight), nCurrentScrrenWidth / 1334f, num11, num12 }));
                    }
                }
            }
            nAdapterWidth = (int)(baseWidth * (nCurrentScrrenWidth / 1334f));
            if (isLandscape)
            {
                return new UniWebViewEdgeInsets(num7, num8, num9, num10);
            }
            return new UniWebViewEdgeInsets((nCurrentScrrenHeight - nAdapterHeight) / 2, (nCurrentScrrenWidth - nAdapterWidth) / 2, (nCurrentScrrenHeight - nAdapterHeight) / 2, (nCurrentScrrenWidth - nAdapterWidth) / 2);
        }

        /// <summary>
        /// Scans each UTF-16 char and returns true at the first one that counts as an emoji. A high
        /// surrogate is combined with the following char into a code point and tested against
        /// 0x1D000–0x1F907. Single chars in the listed BMP ranges, or equal to one of the listed
        /// code points, match directly. Any other char matches only when the next char is 0x20E3.
        /// With checkInVO, chars accepted by PlayerNameVO.HasFuHao are skipped.
        /// </summary>
        public static bool ContainsEmoji(string source, bool checkInVO)
        {
            int length = source.Length;
            bool flag = false;
            for (int i = 0; i < length; i++)
            {
                char c = AS3Ext.charAt(source, i);
                if (checkInVO && PlayerNameVO.HasFuHao(c.ToString()))
                {
                    continue;
                }
                if ((0xd800 <= c) && (c <= 0xdbff))
                {
                    if (source.Length > 1)
                    {
                        char ch2 = AS3Ext.charAt(source, i + 1);
                        // Standard UTF-16 decoding. For example, 0xD83D with 0xDE00 gives (0x3D ×
                        // 0x400) + 0x200 + 0x10000 = 0x1F600, which is in range. A pair outside
                        // the range moves on to the next char.
                        int num3 = ((c - 0xd800) * 0x400) + (ch2 - 0xdc00);
                        num3 += 0x10000;
                        if ((0x1d000 <= num3) && (num3 <= 0x1f907))
                        {
                            return true;
                        }
                    }
                    continue;
                }
                if ((0x2100 <= c) && (c <= 0x27ff) && (c != 0x263b))
                {
                    return true;
                }
                else if ((0x2b05 <= c) && (c <= 0x2b07))
                {
                    return true;
                }
                else if ((0x2934 <= c) && (c <= 0x2935))
                {
                    return true;
                }
                else if ((0x3297 <= c) && (c <= 0x3299))
                {
                    return true;
                }
                else if (((((c != 0xa9) && (c != 0xae)) && ((c != 0x303d) && (c != 0x3030))) && (((c != 0x2b55) && (c != 0x2b1c)) && ((c != 0x2b1b) && (c != 0x2b50)))) && (c != 0x231a))
                {
                    if (!flag && ((source.Length > 1) && (i < (source.Length - 1))))
                    {
                        char ch3 = AS3Ext.charAt(source, i + 1);
                        if (ch3 == 0x20e3)
                        {
                            return true;
                        }
                    }
                    continue;
                }
                return true;
            }
            return flag;
        }

        /// <summary>
        /// Same check without skipping any characters as name symbols.
        /// </summary>
        public static bool ContainsEmoji(string source)
        {
            return ContainsEmoji(source, false);
        }

        /// <summary>
        /// 初始化google翻译接口 配置
        /// </summary>
        public static void InitGoogleTranslateConfig()
        {
            // Builds the config URL from the base URL in the version XML plus the file name. A
            // timestamp query is appended so each request URL is distinct and a cached copy is not
            // reused.
            string url = ReadXmlConfigStr(LogicResDownload.NetVersionXML, "", "URL");
            url = PathUtils.GetWWWPath(url + "translateConfig.txt") + "?v=" + Global.GetTimeStamp();
            MUDebug.Log("url",url);
            // The request is asynchronous. GoogleTranslateConfig keeps its previous value until a
            // successful response arrives, and on an error only the error and the URL are logged.
            SimpleHttpTask.HttpGet(url, null, null, delegate(WWW www)
            {
                if (!string.IsNullOrEmpty(www.error))
                {
                    MUDebug.LogError(www.error);
                    MUDebug.LogError("加载失败  " + url);
                }
                else
                {
                    GoogleTranslateConfig = www.text;
                    MUDebug.Log("GoogleTranslateConfig",GoogleTranslateConfig);
                }
            }, 10f);
        }
        /// <summary>
        /// 是否可以使用google翻译接口(根据serverid判断)
        /// </summary>
        /// <returns></returns>
        public static bool GetCanUseGoogleTransByServerId(int serverId)
        {
            // The exact text "open" enables every server. Otherwise the config is treated as a
            // comma-separated list of server IDs compared as exact strings: "12,15" enables server
            // 15, but "12, 15" does not, because of the space. An empty config, or one that has
            // not loaded yet, gives false.
            if (GoogleTranslateConfig == "open")
            {
                return true;
            }
            if (!string.IsNullOrEmpty(GoogleTranslateConfig))
            {
                string[] array = GoogleTranslateConfig.Split(',');
                foreach (string serverid in array)
                {
                    if (serverid == serverId.ToString())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
