/*
 * Switches between four child monster models under one scene object, and feeds wave, timer and
 * damage data to the ZuDuiDamageBox window. MiJiMonster finds its models in Start, registers
 * itself in ZuduiFuBen_MiJiShouHu.mijiMonster and clears that reference on destroy. The static
 * class reads model names from a system parameter and lazily builds a wave table from
 * LangHunYaoSaiVO rows. On each score message it stores the end time and wave, then refreshes the
 * box and the countdown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Server;
using Server.Data;
using ProtoBuf;
using AldaRix.Common;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Global = AldaRix.GameEngine.Logic.Global;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

public class MiJiMonster : MonoBehaviour {

    public GameObject effect;

    /// <summary>
    /// Last id passed to SetMonsterModel. It starts at 0, matching the model Start shows, so a
    /// first call with 0 does nothing.
    /// </summary>
    int monsterId;
    public List<GameObject> monsters = new List<GameObject>();
    // Use this for initialization
    void Start () {

        // MonsterNames must already be filled by SetMijiSourceName. The configured names are used
        // only when there are exactly four; otherwise the four fixed child names are used.
        var monster01 = transform.FindChild(ZuduiFuBen_MiJiShouHu.MonsterNames.Length != 4 ? "Monster_142" : ZuduiFuBen_MiJiShouHu.MonsterNames[0]);
        var monster02 = transform.FindChild(ZuduiFuBen_MiJiShouHu.MonsterNames.Length != 4 ? "Monster_143" : ZuduiFuBen_MiJiShouHu.MonsterNames[1]);
        var monster03 = transform.FindChild(ZuduiFuBen_MiJiShouHu.MonsterNames.Length != 4 ? "Monster_144" : ZuduiFuBen_MiJiShouHu.MonsterNames[2]);
        var monster04 = transform.FindChild(ZuduiFuBen_MiJiShouHu.MonsterNames.Length != 4 ? "Monster_145" : ZuduiFuBen_MiJiShouHu.MonsterNames[3]);
        var monsterTransforms = new Transform[] { monster01, monster02, monster03, monster04 };
        var model2Transform = transform.FindChild("Monster_143_HuiChen_01");
        monsters.Clear();
        for (int i = 0; i < 4; ++i )
        {
            if(monsterTransforms[i] != null)
            {
                monsters.Add(monsterTransforms[i].gameObject);
            }
        }
        if(model2Transform != null)
        {
            effect = model2Transform.gameObject;
        }
        // With fewer than four models found, Start stops here. There is no rotation, the collider
        // stays enabled, mijiMonster stays unset, and SetMonsterModel will never switch.
        if(monsters.Count != 4)
        {
            return;
        }
        // Keeps each model's world x and z euler angles but sets a local yaw of 47 degrees.
        monsters[0].transform.localRotation = Quaternion.Euler(new Vector3(monsters[0].transform.eulerAngles.x, 47, monsters[0].transform.eulerAngles.z));
        monsters[1].transform.localRotation = Quaternion.Euler(new Vector3(monsters[1].transform.eulerAngles.x, 47, monsters[1].transform.eulerAngles.z));
        monsters[2].transform.localRotation = Quaternion.Euler(new Vector3(monsters[2].transform.eulerAngles.x, 47, monsters[2].transform.eulerAngles.z));
        monsters[3].transform.localRotation = Quaternion.Euler(new Vector3(monsters[3].transform.eulerAngles.x, 47, monsters[3].transform.eulerAngles.z));

        SetGameObjectActive(0);

        var boxcollider = GetComponent<BoxCollider>();
        if(boxcollider != null)
        {
            boxcollider.enabled = false;
        }
        ZuduiFuBen_MiJiShouHu.mijiMonster = this;
    }

    public void SetMonsterModel(int id)
    {
        if (  monsterId == id)
        {
            return;
        }
        if (monsters.Count != 4)
        {
            return;
        }
        monsterId = id;
        SetGameObjectActive(id);
    }

    /// <summary>
    /// Exactly one model is active for index 0–3. Any other index hides all four. The effect is
    /// switched on for every non-zero index and never off here, so it stays visible after the first
    /// switch.
    /// </summary>
    private void SetGameObjectActive(int index)
    {
        if (index != 0 && effect != null)
        {
            effect.SetActive(true);
        }
        monsters[0].gameObject.SetActive(index == 0);
        monsters[1].gameObject.SetActive(index == 1);
        monsters[2].gameObject.SetActive(index == 2);
        monsters[3].gameObject.SetActive(index == 3);
    }

    void OnDestroy()
    {
        ZuduiFuBen_MiJiShouHu.mijiMonster = null;
    }
}
public static class ZuduiFuBen_MiJiShouHu
{
    public static string MonsterName = string.Empty;
    public static string[] MonsterNames;
    public static MiJiMonster mijiMonster;

    /// <summary>
    /// Runs only while MonsterName is empty, so the comma split happens once. If the first entry is
    /// empty, the guard stays open and later calls read the config again.
    /// </summary>
    public static void SetMijiSourceName()
    {
        if (MonsterName == string.Empty)
        {
            MonsterNames = ConfigSystemParam.GetSystemParamByName("LangHunYaoSaiMonstersMod", true).Split(',');
            MonsterName = MonsterNames[0];
        }
    }
    /// <summary>
    /// Forces the lazy table load before counting.
    /// </summary>
    public static int WaveAmount { get { InitMiJiShouHuMonsterXmlDataDict(); return MiJiShouHuMonsterXmlDataDict.Count; } }

    /// <summary>
    /// Returns null both when the table is empty and when nWaveID has no row.
    /// </summary>
    public static MiJiShouHuMonsterXmlData GetWaveData(int nWaveID)
    {
        InitMiJiShouHuMonsterXmlDataDict();

        if (MiJiShouHuMonsterXmlDataDict.Count <= 0)
        {
            return null;
        }

        MiJiShouHuMonsterXmlData itemData = null;

        if (MiJiShouHuMonsterXmlDataDict.TryGetValue(nWaveID, out itemData))
        {
            return itemData;
        }
        else
        {
            return null;
        }
    }

    private static long endTime;

    public static long EndTime
    {
        get { return endTime; }
    }

    /// <summary>
    /// Wave of the last score message. It starts at 0, so the first message for any other wave
    /// shows that wave's intro.
    /// </summary>
    private static int thisWave = 0;

    public static void RecvCMD_MiJiShouHuScoreInfo(CopyWolfScoreData result)
    {
        if (result != null)
        {
            MiJiShouHuMonsterXmlData temdata = GetWaveData(result.Wave);

            if (thisWave != result.Wave)
            {
                if (temdata != null)
                {
                    SystemHelpPart.ShowHintTextNoTarget(true, temdata.Intro, 3);
                }
            }

            int amout = WaveAmount;
            int damageValue = 0;
            // damageValue stays 0 when the player's role has no entry.
            if (result.RoleMonsterScore.ContainsKey(Global.Data.roleData.RoleID))
            {
                result.RoleMonsterScore.TryGetValue(Global.Data.roleData.RoleID, out damageValue);
            }
            // Stored before UpdateUI so the countdown uses this message's end time. The box gets
            // empty drops and zero awards when the wave has no row.
            ZuduiFuBen_MiJiShouHu.endTime = result.EndTime;
            thisWave = result.Wave;
            ZuduiFubenDamageBox box = GameUIFrameLogic.GetInstance().GetUIInstanceByType(
        E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox) as ZuduiFubenDamageBox;

            if (box != null && box.isOpen())
            {
                string dropIds = string.Empty;
                int lingJingAward = 0;
                int yuanSuAddAmount = 0;

                if (temdata != null)
                {
                    dropIds = temdata.DropId;
                    lingJingAward = temdata.LingJingAward;
                    yuanSuAddAmount = temdata.YuanSuFenMo;
                }


                box.refreshDamageValue(result.FortLifeMax, result.FortLifeNow, amout, result.Wave, damageValue, dropIds, lingJingAward, yuanSuAddAmount);
            }

       
            UpdateUI();
        }
    }


    public static void UpdateUI()
    {
        // Treats EndTime as milliseconds; times 10000 gives DateTime ticks. Nothing is shown when
        // EndTime is 0 or already passed. Example: 95 000 ms left gives M = 1 and S = 35, shown as
        // minutes, a localized unit, seconds and another unit. Under one minute, only the seconds
        // part is built.
        System.DateTime endTime = new System.DateTime(ZuduiFuBen_MiJiShouHu.EndTime * 10000);
        System.DateTime now = new System.DateTime(Global.GetCorrectLocalTime() * 10000);
        if (ZuduiFuBen_MiJiShouHu.EndTime > 0 && endTime > now)
        {
            TimeSpan sp = endTime - now;
            int M = sp.Minutes;
            int S = (endTime - now).Seconds;
            ZuduiFubenDamageBox box = GameUIFrameLogic.GetInstance().GetUIInstanceByType(
                E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox) as ZuduiFubenDamageBox;
            if (box != null && box.isOpen())
            {
                if (M > 0)
                {
                    box.refreshNextTime(M.ToString() + TMLocalization.Get("STR_FEN300") + S.ToString() + TMLocalization.Get("STR_MIAO5489"));
                }
                else
                {
                    box.refreshNextTime(S.ToString() + TMLocalization.Get("STR_MIAO5489"));
                }

            }
        }
    }

    public class MiJiShouHuMonsterXmlData
    {
        public int ID;
        public string MonstersID;
        public int NextTime;
        public string Site;
        public string Intro;

        public string DropId;

        public int LingJingAward;
        public int YuanSuFenMo;
    }

    static DictionaryView<int, MiJiShouHuMonsterXmlData> MiJiShouHuMonsterXmlDataDict;
    /// <summary>
    /// An existing but empty table is refilled on the next call, so an empty config read is
    /// retried. Rows whose ID is already present are skipped, so the first one is kept.
    /// </summary>
    private static void InitMiJiShouHuMonsterXmlDataDict()
    {
        if (MiJiShouHuMonsterXmlDataDict == null)
        {
            MiJiShouHuMonsterXmlDataDict = new DictionaryView<int, MiJiShouHuMonsterXmlData>();
        }
        else if (MiJiShouHuMonsterXmlDataDict.Count > 0)
        {
            return;
        }

        ListView<LangHunYaoSaiVO> list = ConfigVO<LangHunYaoSaiVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            LangHunYaoSaiVO vo = list[i];

            var v = new MiJiShouHuMonsterXmlData();
            v.ID = vo.ID;
            v.MonstersID = vo.MonstersID;
            v.NextTime = Global.SafeConvertToInt32(vo.NextTime);
            v.Site = vo.Site;
            v.Intro = vo.Intro;

            v.DropId = vo.DropId;
            v.LingJingAward = vo.LingJingAward;
            v.YuanSuFenMo = vo.YuanSuFenMo;

            int id = v.ID;
            if (!MiJiShouHuMonsterXmlDataDict.ContainsKey(id))
            {
                MiJiShouHuMonsterXmlDataDict.Add(id, v);
            }
        }
    }
}
