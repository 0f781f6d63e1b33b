/*
 * Client-side helpers on the shared static Global class. A sensitive-word filter is built once
 * from the "filterwords" text resource into an index keyed by first character, then used to mask
 * or detect words. Per-role system and auto-fight settings are saved to and loaded from
 * LocalStorage as '|'-joined strings. Checks decide whether the next WuXue or JingMai level can be
 * activated, using requirements cached from XML. Each settings Save/Load pair shares a fixed field
 * order and a key built from the role ID, so the two must change together. Both filter methods
 * return early until InitFilterFieldsForTencent has created FilterFieldsDict.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Server.Protocol;
using Server.Tools;
using Server.Data;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine;
using Mellalia.Contract;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 全局参数类
    /// </summary>
    public static partial class Global
    {
        
        #region 更改屏蔽字
        /// <summary>
        /// Builds Global.FilterFieldsDict from the "filterwords" game text resource, mapping each
        /// first character to the list of words that start with it. Does nothing if the dictionary
        /// already exists.
        /// </summary>
        public static void InitFilterFieldsForTencent() {
            try {
                if (null == Global.FilterFieldsDict) {
                    //文件中已经排序,并过滤掉多个屏蔽字在一行的情况
                    HashSet<string> filterFieldsSet = new HashSet<string>();    //先用Hashset,初步加入过滤掉相同的屏蔽字
                    // The dictionary is assigned before parsing. A missing resource leaves it
                    // empty, and an exception leaves the partly filled dictionary in place; either
                    // way it is non-null, so later calls will not rebuild it.
                    Global.FilterFieldsDict = new Dictionary<string, List<string>>();
                    string tmpTextGameTxt = TextManager.GetGameResTxt(string.Format("filterwords"));
                    if (null != tmpTextGameTxt) {
                        // Lines are split on '\n' only, so a trailing '\r' stays on the last
                        // field. Only the middle field is used, so the words themselves are
                        // unaffected.
                        string[] tmpLinesArray = tmpTextGameTxt.Split('\n');
                        foreach (string tmpLine in tmpLinesArray) {
                            string[] tmpWords = tmpLine.Split('\t');
                            // Only lines with exactly three tab-separated fields count. For
                            // "1\tabc\tx" the word is "abc"; lines with two or four fields are
                            // skipped silently.
                            if (3 == tmpWords.Length) { //3个字段,屏蔽字只取中间的,后面的不用考虑为空的情况(可能产生空引用异常.)
                                string tmprepStr = tmpWords[1];
                                if (tmprepStr.Contains("&")) {
                                    // Every '&' is stripped from the word, e.g. "a&b" is stored as
                                    // "ab".
                                    tmprepStr = tmprepStr.Replace("&", string.Empty);
                                }
                                // The HashSet drops duplicate words, so each word appears once in
                                // its first-character list.
                                filterFieldsSet.Add(tmprepStr);
                            }
                        }
                        //把HashSet中的屏蔽字放进
                        string tmpFirstWord = string.Empty;
                        List<string> tmpWordsValueList = null;
                        // Second pass groups the distinct words by their first character; e.g.
                        // "abc" and "axe" both go under key "a".
                        foreach (string tmpWord in filterFieldsSet) {
                            tmpFirstWord = tmpWord.Substring(0, 1);
                            if (string.IsNullOrEmpty(tmpFirstWord)) {
                                tmpFirstWord = tmpWord.Trim().Substring(0, 1);
                            }
                            tmpWordsValueList = null;
                            // On a TryGetValue hit the word is appended to the existing list; on a
                            // miss a new list holding the word is added under that key.
                            if (Global.FilterFieldsDict.TryGetValue(tmpFirstWord, out tmpWordsValueList) && null != tmpWordsValueList) {
                                //已经存在,追加
                                tmpWordsValueList.Add(tmpWord);
                            } else {
                                //第一次出现,新建
                                List<string> tmplist = new List<string>();
                                tmplist.Add(tmpWord);
                                tmpWordsValueList = tmplist;
                                Global.FilterFieldsDict.Add(tmpFirstWord, tmpWordsValueList);
                            }
                        }
                    }
                }
            } catch (Exception ex) { Server.Tools.LogManager.WriteException(string.Format("初始化屏蔽字库异常: {0}", ex.ToString())); }

        }

        /// <summary>
        /// Masks every filtered word found in text with "***" and returns the new string. Returns
        /// text unchanged when the filter has not been initialised.
        /// </summary>
        public static string ReplaceFilterFileds(string text)
        {
            if (null == Global.FilterFieldsDict)
                return text;
            string tmpRetText = text;
            // Candidate characters come from the original text, while replacements are applied to
            // tmpRetText. Each character of the input selects a word list even after earlier
            // replacements have changed the text.
            var chars = tmpRetText.ToCharArray();
            // hadKey records characters already handled, so a repeated character, like the two
            // 'a's in "aba", triggers only one pass over its word list.
            List<string> hadKey = new List<string>();
            for (int i = 0; i < chars.Length; i++)
            {
                string tmpChar = chars[i].ToString();
                if (!string.IsNullOrEmpty(tmpChar) && !hadKey.Contains(tmpChar))
                {
                    hadKey.Add(tmpChar);
                    List<string> tmpWordsValueList = null;
                    if (Global.FilterFieldsDict.TryGetValue(tmpChar, out tmpWordsValueList) && null != tmpWordsValueList)
                    {
                        int tmpWordsCount = tmpWordsValueList.Count;
                        for (int j = 0; j < tmpWordsCount; j++)
                        {
                            // Each word in the list is replaced everywhere in the current text;
                            // e.g. "abc" with the list for 'b' holding "bc" becomes "a***". The
                            // mask is three asterisks whatever the word length.
                            tmpRetText = StringReplaceAll(tmpRetText, tmpWordsValueList[j], "***");
                        }
                    }
                }
            }
            return tmpRetText;
        }

        /// <summary>
        /// Returns true as soon as any filtered word occurs in text. Only words whose first
        /// character appears in the text are checked; returns false when the filter is not
        /// initialised or nothing matches.
        /// </summary>
        public static bool IncludeReplaceFilterFileds(string text) {
            if (null == Global.FilterFieldsDict)
                return false;
            string tmpRetText = text;
            var chars = tmpRetText.ToCharArray();
            // Unlike ReplaceFilterFileds, this loop keeps no set of handled characters, so a
            // character repeated in text rescans its word list each time.
            for (int i = 0; i < chars.Length; i++)
            {
                string tmpChar = chars[i].ToString();
                if (!string.IsNullOrEmpty(tmpChar))
                {
                    List<string> tmpWordsValueList = null;
                    if (Global.FilterFieldsDict.TryGetValue(tmpChar, out tmpWordsValueList) && null != tmpWordsValueList)
                    {
                        int tmpWordsCount = tmpWordsValueList.Count;
                        for (int j = 0; j < tmpWordsCount; j++)
                        {
                            // The search runs over the whole original text, so a word counts
                            // wherever it appears, not only at the current character's position.
                            if (text.IndexOf(tmpWordsValueList[j]) != -1)
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Reads Config/SystemTips.Xml and returns the Description attribute of the Tip element
        /// whose ID attribute equals id. Returns null if the file or the element is missing.
        /// </summary>
        public static string GetSystemTipByID(string id)
        {
            var xml = XmlManager.GetGameResXml("Config/SystemTips.Xml");
            if (xml == null)
                return null;
            var step = XmlManager.GetXElement(xml, "Tip", "ID", id);
            if (step == null)
                return null;
            return XmlManager.GetXElementAttributeStr(step, "Description");
        }
        /// <summary>
        /// Linear scan of Data.ViewGoodsPackDataList that returns the first item whose Id equals
        /// goodsDbID. Returns null if the list is null or nothing matches.
        /// </summary>
        public static GoodsData GetPackGoodsDataByDbID(long goodsDbID)
        {
            if (null == Data.ViewGoodsPackDataList)
                return null;
            int count = Data.ViewGoodsPackDataList.Count;
            for (int i = 0; i < count; i++)
            {
                if (Data.ViewGoodsPackDataList[i].Id == goodsDbID)
                    return Data.ViewGoodsPackDataList[i];
            }
            return null;
        }
        /// <summary>
        /// Joins Data.SysSetting, CloseGameAudio and the quality setting into one '|'-separated
        /// string stored under "MstSettings_" plus the role ID. Skipped when Data or roleData is
        /// null.
        /// </summary>
        public static void SaveSystemSettings()
        {
            if (Data != null && Data.roleData != null)
            {
                StringBuilder data = new StringBuilder();
                // The order here is the index order LoadSystemSettings reads: HideOtherRoles is 0,
                // CloseGameAudio 9, quality 15, PlayerNum 22, RefuseShowFlowerEffect 29. New
                // fields belong at the end of both methods.
                data.Append(StringUtil.substitute("{0}", Data.SysSetting.HideOtherRoles));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.HideOtherRolesBloodBar));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.HideChatPopupWin));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.HideGameEffect));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.HideTeamMembersFace));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.RefuseTeamRequest));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.RefusePrivateChat));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.RefuseExchangeRequest));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.CloseGameMusic));
                // CloseGameAudio is written from its own member rather than from SysSetting, and
                // LoadSystemSettings restores it the same way.
                data.Append(StringUtil.substitute("|{0}", CloseGameAudio));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.AutoAcceptTeamApply));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.AutoAcceptTeamInvite));

                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.ShowMonsterName));
                #region 排行里的头像
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.HidePaiHangHeaderPics));
                #endregion
                #region 真彩模式
                data.Append(StringUtil.substitute("|{0}",Data.SysSetting.ShowGoodsPackName));
                // The quality enum is stored as its integer value and cast back on load.
                data.Append(StringUtil.substitute("|{0}", (int)LGQualityManager.QualitySetting));
                #endregion
                #region 聊天语音设置
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.BangHuiJoin));                
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.SiLiaoYuYin));                
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.HaoYouYuYin));                
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.DuiWuYuYin));                
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.BangHuiYuYin));
                #endregion
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.TeamFreePick));
                data.Append(StringUtil.substitute("|{0}",Data.SysSetting.PlayerNum));
				data.Append(StringUtil.substitute("|{0}",Data.SysSetting.eatBai));
				data.Append(StringUtil.substitute("|{0}",Data.SysSetting.eatlv));
				data.Append(StringUtil.substitute("|{0}",Data.SysSetting.eatLan));
				data.Append(StringUtil.substitute("|{0}",Data.SysSetting.eatZi));
                data.Append(StringUtil.substitute("|{0}",Data.SysSetting.eatCheng));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.eatHong));
                data.Append(StringUtil.substitute("|{0}", Data.SysSetting.RefuseShowFlowerEffect));
                // Thirty fields are written in total, which matches the highest index
                // LoadSystemSettings reads.
                LocalStorage.SetString(StringUtil.substitute("MstSettings_{0}", Data.roleData.RoleID), data.ToString());
            }
        }

        /// <summary>
        /// Restores the settings SaveSystemSettings wrote for the current role. Data.roleData must
        /// be set, because the key is built from its RoleID.
        /// </summary>
        public static void LoadSystemSettings()
        {
            String data = LocalStorage.GetString(StringUtil.substitute("MstSettings_{0}", Data.roleData.RoleID));
            // With nothing stored, quality goes to Auto and SysSetting is replaced by a fresh
            // default object. CloseGameAudio copies that object's default, and the method returns
            // without parsing.
            if (string.IsNullOrEmpty(data))
            {
                LGQualityManager.QualitySetting = TMQualitySetting.Auto;
                Data.SysSetting = new SystemSettingData();

                CloseGameAudio = Data.SysSetting.mCloseGameAudio;


                return;
            }
            // When a string exists, values are written into the existing Data.SysSetting, which
            // must already be non-null. Fields absent from a shorter string keep whatever values
            // that object held.
            string[] param = data.Split('|');
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
            // FormatException on other text. Indices 0 to 20 are read with no length check, so a
            // stored string needs at least 21 fields.
            Data.SysSetting.HideOtherRoles = Convert.ToBoolean(param[0]);
            Data.SysSetting.HideOtherRolesBloodBar = Convert.ToBoolean(param[1]);
            Data.SysSetting.HideChatPopupWin = Convert.ToBoolean(param[2]);
            Data.SysSetting.HideGameEffect = Convert.ToBoolean(param[3]);
            Data.SysSetting.HideTeamMembersFace = Convert.ToBoolean(param[4]);
            Data.SysSetting.RefuseTeamRequest = Convert.ToBoolean(param[5]);
            Data.SysSetting.RefusePrivateChat = Convert.ToBoolean(param[6]);
            Data.SysSetting.RefuseExchangeRequest = Convert.ToBoolean(param[7]);
            Data.SysSetting.CloseGameMusic = Convert.ToBoolean(param[8]);
            CloseGameAudio = Convert.ToBoolean(param[9]);
            Data.SysSetting.AutoAcceptTeamApply = Convert.ToBoolean(param[10]);
            Data.SysSetting.AutoAcceptTeamInvite = Convert.ToBoolean(param[11]);
            Data.SysSetting.ShowMonsterName = Convert.ToBoolean(param[12]);
            #region 排行里的头像
            Data.SysSetting.HidePaiHangHeaderPics = Convert.ToBoolean(param[13]);
            #endregion
            #region 真彩模式
            Data.SysSetting.ShowGoodsPackName = Convert.ToBoolean(param[14]);
            // SafeConvertToInt32 turns the stored number back into a TMQualitySetting value.
            LGQualityManager.QualitySetting = (TMQualitySetting)SafeConvertToInt32(param[15]);
            #endregion
            #region 聊天语音设置
            Data.SysSetting.BangHuiJoin = Convert.ToBoolean(param[16]);            
            Data.SysSetting.SiLiaoYuYin = Convert.ToBoolean(param[17]);            
            Data.SysSetting.HaoYouYuYin = Convert.ToBoolean(param[18]);            
            Data.SysSetting.DuiWuYuYin = Convert.ToBoolean(param[19]);            
            Data.SysSetting.BangHuiYuYin = Convert.ToBoolean(param[20]);
            #endregion
            // Fields from index 21 on are read only when present, so strings saved before those
            // fields existed still load.
            if (param.Length > 21)
            {
                Data.SysSetting.TeamFreePick = Convert.ToBoolean(param[21]);
            }
            if (param.Length > 22)
            {
                // MaxVisiblePlayer is one less than the player count, e.g. PlayerNum 10 gives 9.
                Data.SysSetting.PlayerNum = Convert.ToInt32(param[22]);                
                LGQualityManager.MaxVisiblePlayer = Data.SysSetting.PlayerNum - 1;
            }
            else 
            {
                // Without a stored player count, the MinSeenPlayer system parameter is used, but
                // only when it is above zero. Otherwise PlayerNum and MaxVisiblePlayer keep their
                // current values.
                int minShow = ConfigSystemParam.GetSystemParamIntNumByName("MinSeenPlayer");
                if(minShow > 0)
                {
                    Data.SysSetting.PlayerNum = minShow;
                    LGQualityManager.MaxVisiblePlayer = Data.SysSetting.PlayerNum - 1;                
                }
            }
			// Each remaining field is checked on its own. A 25-field string sets eatBai and eatlv
			// and leaves the later fields as they were.
			if (param.Length > 23)
			{
				Data.SysSetting.eatBai = Convert.ToBoolean(param[23]);
			}
			if (param.Length > 24)
			{
				Data.SysSetting.eatlv = Convert.ToBoolean(param[24]);
			}
			if (param.Length > 25)
			{
				Data.SysSetting.eatLan = Convert.ToBoolean(param[25]);
			}
			if (param.Length > 26)
			{
				Data.SysSetting.eatZi = Convert.ToBoolean(param[26]);
			}
            if (param.Length > 27)
            {
                Data.SysSetting.eatCheng = Convert.ToBoolean(param[27]);
            }
            if (param.Length > 28)
            {
                Data.SysSetting.eatHong = Convert.ToBoolean(param[28]);
            }
            if (param.Length > 29)
            {
                Data.SysSetting.RefuseShowFlowerEffect = Convert.ToBoolean(param[29]);
            }
        }

        /// <summary>
        /// Joins Data.AutoFightData into a '|'-separated string stored under "MstFightSettings_"
        /// plus the role ID. Returns early when Data or roleData is null.
        /// </summary>
        public static void SaveAutoFightSettings()
        {
            if (Data == null || Data.roleData == null)
                return;

            StringBuilder data = new StringBuilder();
            // Positions match the indices LoadAutoFightSettings reads: FightRadius 0, SkillID 31,
            // the AutoCollect flags 32 to 35, AutoBuyDrug 36, QiTaDaoJu 37 and Color_Hong 49, 50
            // fields in all.
            data.Append(StringUtil.substitute("{0}", Data.AutoFightData.FightRadius));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.MaxFightSecs));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoGetEquips));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoGetThings));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoGoBack));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoGoBackWhenNoLifeDrugs));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoGoBackWhenNoMagicDrugs));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.DontAttackBigBoss));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoRealive));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoUseExpCard));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoUseLifeReserveDrugs));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoUseMagicReserveDrugs));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoGetMoney));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoGetDrugs));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoAntiAttack));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoOpenLieHuoJianQi));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoOpenFSHunDun));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoZhaohuanShenshou));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.LifeLessThanXDoByVIP));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.MagicLessThanXDoByVIP));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.LifeLessThanX));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.MagicLessThanX));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.LifeLessThanXAutoUse));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.MagicLessThanXAutoUse));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.IsOnlineGuaJi));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.Multi));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.TimeMax));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.YaoPin));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.JinBi));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.GoldUsed));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoPickThingFlags));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.SkillID));

            // Everything after SkillID is read in groups, each gated by a field-count check in the
            // loader, so this order must not change.
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoCollectWhite));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoCollectGreen));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoCollectBlue));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoCollectPurple));

            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoBuyDrug));

            #region 自动拾取
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.QiTaDaoJu));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.ZhuangBei));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.YuanBao));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.CaiLiao));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.RenWuDaoJu));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.TuJianSuiPian));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.Color_Bai));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.Color_Lv));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.Color_Lan));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.Color_Zi));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.Color_Cheng));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.AutoPickUp));
            data.Append(StringUtil.substitute("|{0}", Data.AutoFightData.Color_Hong));
            #endregion

            // The key includes the role ID, so each character on the device keeps its own
            // auto-fight settings.
            LocalStorage.SetString(StringUtil.substitute("MstFightSettings_{0}", Data.roleData.RoleID), data.ToString());
            // Logs the saved Color_Lan value and the storage key through GameDebugError.
            GameDebugError("不要害怕。。为了解决JIRA 特加日志跟踪  http://tracker.example:8080/browse/MUII-3137  保存全局数据到rms   SaveAutoFightSettings() Global.Data.AutoFightData.Color_Lan：{0}  rmsName:{1}", Data.AutoFightData.Color_Lan, StringUtil.substitute("MstFightSettings_{0}", Data.roleData.RoleID));
        }

        /// <summary>
        /// Rebuilds Data.AutoFightData from the string SaveAutoFightSettings stored for the current
        /// role. Each group of fields is read only when the string is long enough to hold it.
        /// </summary>
        public static void LoadAutoFightSettings()
        {
            String data = LocalStorage.GetString(StringUtil.substitute("MstFightSettings_{0}", Data.roleData.RoleID));
            // With no stored string, the defaults are used with AutoAntiAttack switched on.
            if (string.IsNullOrEmpty(data))
            {
                Data.AutoFightData = new LocalAutoFightData();
                Data.AutoFightData.AutoAntiAttack = true;
                return;
            }

            string[] param = data.Split('|');
            // A fresh object is created before any length check. A string with fewer than 32
            // fields therefore leaves every field at its default, including AutoAntiAttack, which
            // is not forced on as in the empty case.
            Data.AutoFightData = new LocalAutoFightData();
            if (param.Length < 32)
            {
                return;
            }
            Data.AutoFightData.FightRadius = SafeConvertToInt32(param[0]);
            Data.AutoFightData.MaxFightSecs = SafeConvertToInt32(param[1]);
            Data.AutoFightData.AutoGetEquips = Convert.ToBoolean(param[2]);
            Data.AutoFightData.AutoGetThings = Convert.ToBoolean(param[3]);
            Data.AutoFightData.AutoGoBack = Convert.ToBoolean(param[4]);
            Data.AutoFightData.AutoGoBackWhenNoLifeDrugs = Convert.ToBoolean(param[5]);
            Data.AutoFightData.AutoGoBackWhenNoMagicDrugs = Convert.ToBoolean(param[6]);
            Data.AutoFightData.DontAttackBigBoss = Convert.ToBoolean(param[7]);
            Data.AutoFightData.AutoRealive = Convert.ToBoolean(param[8]);
            Data.AutoFightData.AutoUseExpCard = Convert.ToBoolean(param[9]);
            Data.AutoFightData.AutoUseLifeReserveDrugs = Convert.ToBoolean(param[10]);
            Data.AutoFightData.AutoUseMagicReserveDrugs = Convert.ToBoolean(param[11]);
            Data.AutoFightData.AutoGetMoney = Convert.ToBoolean(param[12]);
            Data.AutoFightData.AutoGetDrugs = Convert.ToBoolean(param[13]);
            Data.AutoFightData.AutoAntiAttack = Convert.ToBoolean(param[14]);
            Data.AutoFightData.AutoOpenLieHuoJianQi = Convert.ToBoolean(param[15]);
            Data.AutoFightData.AutoOpenFSHunDun = Convert.ToBoolean(param[16]);
            Data.AutoFightData.AutoZhaohuanShenshou = Convert.ToBoolean(param[17]);
            Data.AutoFightData.LifeLessThanXDoByVIP = Convert.ToBoolean(param[18]);
            Data.AutoFightData.MagicLessThanXDoByVIP = Convert.ToBoolean(param[19]);
            Data.AutoFightData.LifeLessThanX = SafeConvertToInt32(param[20]);
            Data.AutoFightData.MagicLessThanX = SafeConvertToInt32(param[21]);
            // Auto-use thresholds are clamped to at least zero, so a stored -5 loads as 0.
            Data.AutoFightData.LifeLessThanXAutoUse = Math.Max(0, SafeConvertToInt32(param[22]));
            Data.AutoFightData.MagicLessThanXAutoUse = Math.Max(0, SafeConvertToInt32(param[23]));
            Data.AutoFightData.IsOnlineGuaJi = Convert.ToBoolean(param[24]);
            Data.AutoFightData.Multi = SafeConvertToInt32(param[25]);            
            // TimeMax uses Convert.ToSingle, which parses with the current culture and throws on
            // text it cannot read, unlike the Safe converters around it.
            Data.AutoFightData.TimeMax = Convert.ToSingle(param[26]);
            // YaoPin and JinBi go through SafeConvertToBoolean, whereas most flags here use
            // Convert.ToBoolean.
            Data.AutoFightData.YaoPin = SafeConvertToBoolean(param[27]);
            Data.AutoFightData.JinBi = SafeConvertToBoolean(param[28]);
            Data.AutoFightData.GoldUsed = SafeConvertToInt64(param[29]);
            Data.AutoFightData.AutoPickThingFlags = SafeConvertToInt32(param[30]);
            Data.AutoFightData.SkillID = SafeConvertToInt32(param[31]);
            //如果之前没有这个了，就直接return了
            if (param.Length < 33)
            {
                return;
            }
            Data.AutoFightData.AutoCollectWhite = Convert.ToBoolean(param[32]);
            Data.AutoFightData.AutoCollectGreen = Convert.ToBoolean(param[33]);
            Data.AutoFightData.AutoCollectBlue = Convert.ToBoolean(param[34]);
            Data.AutoFightData.AutoCollectPurple = Convert.ToBoolean(param[35]);

            Data.AutoFightData.AutoBuyDrug = Convert.ToBoolean(param[36]);
            //自动拾取设置
            if (param.Length < 38) {
                return;
            }
            Data.AutoFightData.QiTaDaoJu = Convert.ToBoolean(param[37]);
            Data.AutoFightData.ZhuangBei = Convert.ToBoolean(param[38]);
            Data.AutoFightData.YuanBao = Convert.ToBoolean(param[39]);
            Data.AutoFightData.CaiLiao = Convert.ToBoolean(param[40]);
            if(param.Length < 42) {
                return;
            }
            Data.AutoFightData.RenWuDaoJu = Convert.ToBoolean(param[41]);
            Data.AutoFightData.TuJianSuiPian = Convert.ToBoolean(param[42]);
            
            Data.AutoFightData.Color_Bai = Convert.ToBoolean(param[43]);
            Data.AutoFightData.Color_Lv = Convert.ToBoolean(param[44]);
            Data.AutoFightData.Color_Lan = Convert.ToBoolean(param[45]);
            Data.AutoFightData.Color_Zi = Convert.ToBoolean(param[46]);
            // Logs the loaded Color_Lan value and the storage key, mirroring the log written on
            // save.
            GameDebugError("不要害怕。。为了解决JIRA 特加日志跟踪  http://tracker.example:8080/browse/MUII-3137  从rms加载数据给Global数据赋值   LoadAutoFightSettings() Global.Data.AutoFightData.Color_Lan：{0}  rmsName:{1}", Data.AutoFightData.Color_Lan, StringUtil.substitute("MstFightSettings_{0}", Data.roleData.RoleID));
            if (param.Length < 48) {
                return;
            }
            Data.AutoFightData.Color_Cheng = Convert.ToBoolean(param[47]);
            Data.AutoFightData.AutoPickUp = Convert.ToBoolean(param[48]);
            // Color_Hong at index 49 is the 50th field, so only a full string as written by
            // SaveAutoFightSettings sets it.
            if (param.Length > 49) {
                Data.AutoFightData.Color_Hong = Convert.ToBoolean(param[49]);
            }
        }

        /// <summary>
        /// Returns the goods name of the PBKT_WUXUE buffer goods at index level - 1, so level 1
        /// uses index 0. When no positive goods ID comes back, returns the localized
        /// "STR_Common_None" text.
        /// </summary>
        public static string GetWuXueName(int level)
        {
            int tmpBufferGoodsID = EquipManager.GetBufferGoodsID((int)AldaRix.GameEngine.Data.PropBufferKindTypes.PBKT_WUXUE, (level - 1));
            if (tmpBufferGoodsID > 0)
                return GoodVOLogic.GetGoodsNameByID(tmpBufferGoodsID, false);
            else
                return TMLocalization.Get("STR_Common_None");
        }
        /// <summary>
        /// Decides whether the next WuXue level can be activated, where the next level is one more
        /// than common-use parameter 8. Levels of 10 or more are never allowed.
        /// </summary>
        public static bool CanActiveNextWuXueLevel()
        {
            int tmpNextLevel = 1 + Global.GetRoleCommonUseParamsValue(8);
            if (tmpNextLevel >= 10)
                return false;
            // Requirements are read from Config/WuXue.Xml only when the next level differs from
            // the cached one, so repeated calls for the same level skip the XML lookup.
            if (_CacheNextWuXueLevel != tmpNextLevel)
            {
                _CacheNextWuXueLevel = tmpNextLevel;
                // DayXiaoHao is preset to 1 before loading. If the file or the WuXue node is
                // missing, the cache keeps that 1, and every later call for the same level returns
                // false at the DayXiaoHao check without reloading.
                _CacheNextWuXueLevelDayXiaoHao = 1;
                Mellalia.Xml.XElement tmpGlodFile = XmlManager.GetGameResXml(@"Config/WuXue.Xml");
                if (tmpGlodFile == null) return false;
                Mellalia.Xml.XElement tmpGlodNode = XmlManager.GetXElement(tmpGlodFile, "WuXue", "ID", tmpNextLevel.ToString());
                if (tmpGlodNode == null) return false;
                _CacheNextWuXueLevelNeedRoleLevel = XmlManager.GetXElementAttributeInt(tmpGlodNode, "LevelLimit");
                _CacheNextWuXueLevelNeedWuXin = XmlManager.GetXElementAttributeInt(tmpGlodNode, "WuXing");
                _CacheNextWuXueLevelNeedYinLiang = XmlManager.GetXElementAttributeInt(tmpGlodNode, "NeedMoney");
                _CacheNextWuXueLevelDayXiaoHao = XmlManager.GetXElementAttributeDouble(tmpGlodNode, "DayXiaoHao");
            }
            // A positive DayXiaoHao from the config blocks activation outright. Otherwise the role
            // level must reach LevelLimit and common-use parameter 3 must reach WuXing.
            if (_CacheNextWuXueLevelDayXiaoHao > 0)
                return false;
            else if (Data.roleData.Level < _CacheNextWuXueLevelNeedRoleLevel)
                return false;
            else if (Global.GetRoleCommonUseParamsValue(3) < _CacheNextWuXueLevelNeedWuXin)
                return false;
            return true;
        }

        /// <summary>
        /// Same lookup as GetWuXueName but for PBKT_JINGMAI buffer goods: level n reads index n -
        /// 1, and a non-positive ID yields the localized "STR_Common_None" text.
        /// </summary>
        public static string GetJingMaiNameNew(int level)
        {
            int tmpBufferGoodsID = EquipManager.GetBufferGoodsID((int)AldaRix.GameEngine.Data.PropBufferKindTypes.PBKT_JINGMAI, (level - 1));
            if (tmpBufferGoodsID > 0)
                return GoodVOLogic.GetGoodsNameByID(tmpBufferGoodsID, false);
            else
                return TMLocalization.Get("STR_Common_None");
        }
        /// <summary>
        /// Decides whether the next JingMai level can be activated, where the next level is one
        /// more than common-use parameter 7.
        /// </summary>
        public static bool CanActiveNextJingMaiLevel()
        {
            int tmpNextLevel = 1 + Global.GetRoleCommonUseParamsValue(7);
            // The ceiling is the number of entries in the comma-separated JingMaiBufferGoodsIDs
            // parameter. With 12 entries, next level 13 returns false.
            if (tmpNextLevel > ConfigSystemParam.GetSystemParamIntArrayByName("JingMaiBufferGoodsIDs", ',').Length)
                return false;
            if (_CacheNextJingMaiLevel != tmpNextLevel)
            {
                _CacheNextJingMaiLevel = tmpNextLevel;
                // The level requirement is preset to 0xFFFFFF. If the file or JinMai node is
                // missing, later calls for the same cached level fail the role-level check instead
                // of reloading.
                _CacheNextJingMaiLevelNeedRoleLevel = 0xFFFFFF;
                Mellalia.Xml.XElement tmpGlodFile = XmlManager.GetGameResXml(@"Config/JingMai.Xml");
                if (tmpGlodFile == null) return false;
                Mellalia.Xml.XElement tmpGlodNode = XmlManager.GetXElement(tmpGlodFile, "JinMai", "ID", tmpNextLevel.ToString());
                if (tmpGlodNode == null) return false;
                _CacheNextJingMaiLevelNeedRoleLevel = XmlManager.GetXElementAttributeInt(tmpGlodNode, "LevelLimit");
                _CacheNextJingMaiLevelNeedZhenQi = XmlManager.GetXElementAttributeInt(tmpGlodNode, "ZhenQi");
                _CacheNextJingMaiLevelNeedTongQian = XmlManager.GetXElementAttributeInt(tmpGlodNode, "BindMoney");
                // NeedGoods holds "goodsID,count"; e.g. "5001,3" requires three of goods 5001. Any
                // other number of commas leaves both values at 0, which skips the goods check.
                string tmpNeedGoods = XmlManager.GetXElementAttributeStr(tmpGlodNode, "NeedGoods");
                _CacheNextJingMaiLevelNeedGoods = 0;
                _CacheNextJingMaiLevelNeedGoodsNum = 0;
                if (tmpNeedGoods.Split(',').Length == 2)
                {
                    _CacheNextJingMaiLevelNeedGoods = SafeConvertToInt32(tmpNeedGoods.Split(',')[0]);
                    _CacheNextJingMaiLevelNeedGoodsNum = SafeConvertToInt32(tmpNeedGoods.Split(',')[1]);
                }
            }
            // Checks run in order: Money1 against BindMoney, role level against LevelLimit,
            // common-use parameter 4 against ZhenQi, then the carried count of the required goods.
            // The first shortfall returns false.
            if (Data.roleData.Money1 < _CacheNextJingMaiLevelNeedTongQian)
                return false;
            else if (Data.roleData.Level < _CacheNextJingMaiLevelNeedRoleLevel)
                return false;
            else if (Global.GetRoleCommonUseParamsValue(4) < _CacheNextJingMaiLevelNeedZhenQi)
                return false;
            else if (_CacheNextJingMaiLevelNeedGoods > 0 && GoodsManager.GetTotalGoodsCountByID(_CacheNextJingMaiLevelNeedGoods) < _CacheNextJingMaiLevelNeedGoodsNum)
                return false;
            return true;
        }

        #region [field:n]果实显示在背包页面

        /// <summary>
        /// Appends goodsData to Data.JingLingGoodsDataList only when its Site is 账号灵晶仓库, creating
        /// the list on first use. Adding the same item twice stores it twice.
        /// </summary>
        public static void AddJingLingGoodsData(GoodsData goodsData)
        {
            if (goodsData.Site != (int)SaleGoodsSiteTypes.账号灵晶仓库) return;

            if (Data.JingLingGoodsDataList == null) Data.JingLingGoodsDataList = new List<GoodsData>();

            Data.JingLingGoodsDataList.Add(goodsData);
        }

        /// <summary>
        /// 移除灵晶果数据
        /// </summary>
        public static void RemoveJingLingGoodsData(GoodsData goodsData)
        {
            // A null list means nothing has been added yet, so there is nothing to remove.
            if (Data.JingLingGoodsDataList == null) return;

            // Only the first entry that IndexOf matches is removed. If goodsData is not in the
            // list, the call does nothing.
            int index = Data.JingLingGoodsDataList.IndexOf(goodsData);
            if (index >= 0)
            {
                Data.JingLingGoodsDataList.RemoveAt(index);
            }
        }

        #endregion

    }
}
