/*
 * Holds one outfit row. CopyFrom reads attributes with -1 or empty fallbacks, localizes Name,
 * registers the row in the static Goods2OutFitVO map under NeedGoods, and derives OutFitScale and
 * OutFitRotate. ProPertyDir lazily turns the Property string into lists of values per property.
 * The static queries scan ConfigVO<OutFitVO>.Instance.GetDataList(). Some of them also drop rows
 * whose GoodVO, found via NeedGoods, is limited to an occupation other than the current role's.
 */
using System;
using Mellalia.Xml;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using AldaRix.Common;
using UnityEngine;
using Mellalia.Contract;


/// <summary>
/// 时装.坐骑.翅膀
/// </summary>
public class OutFitVO : TableVO
{
    public string Name;
    /// <summary>
    /// Filled only by CopyFrom, keyed by NeedGoods. A later row with the same NeedGoods replaces
    /// the earlier one, and rows without the attribute all share key -1.
    /// </summary>
    public static DictionaryView<int, OutFitVO> Goods2OutFitVO = new DictionaryView<int, OutFitVO>();
    /// <summary>
    /// 时装id
    /// </summary>
    public int FashionID;
    public FashionClothType Type
    {
        // Casts the raw _Type; a missing attribute leaves -1, which is cast as is.
        get { return (FashionClothType)this._Type; }
    }
    public int _Type;
    public string Occupation;
    /// <summary>
    /// 激活等级
    /// </summary>
    public int ActiveLevel;
    
    public int NeedGoods;
    public string ProPerty;
    public int Time;
    public int PingTai;
    public int Zhanli;
    // 坐骑预览缩放
    public UnityEngine.Vector3 OutFitScale = UnityEngine.Vector3.one;
    public string UIPos;
    // 坐骑预览朝向
    public UnityEngine.Vector3 OutFitRotate = UnityEngine.Vector3.zero;
    public string UIRotate;
    public float UIScale;
    public float ShowScale;
    /// <summary>
    /// 分类
    /// </summary>
    public OutFitTypeEnum OutFitType
    {
        // Casts the raw _OutFitType, which is -1 when the attribute is missing.
        get { return (OutFitTypeEnum)this._OutFitType;}
    }
    /// <summary>
    /// 分类名
    /// </summary>
    public int _OutFitType;
    public string WalkVoice;
    public string RunVoice;
    

    public int Categoriy;
    public string PropertyUp;//升星属性

    //熔炼返还部分
    public int HuoBiReturn;
    public string MaterialReturn;


    //属性加成
    private Dictionary<int, List<float>> proPertyDir = null;
    public Dictionary<int, List<float>> ProPertyDir
    {
        // Built on first access and then cached, so later changes to ProPerty are not seen. The
        // format is "key,value|key,value". Empty items and items without exactly two parts are
        // skipped, and int.Parse or float.Parse throw on bad numbers. For example,
        // "7,100|8,150|12,5" gives Attack → [100,150] and entry 12 → [5].
        get
        {
            if (proPertyDir == null)
            {
                proPertyDir = new Dictionary<int, List<float>>();
                if (!string.IsNullOrEmpty(this.ProPerty))
                {
                    string[] prolist = ProPerty.Split('|');
                    if (prolist != null && prolist.Length > 0)
                    {
                        for (int i = 0; i < prolist.Length; i++)
                        {
                            string levelProTmp = prolist[i];
                            if (string.IsNullOrEmpty(levelProTmp))
                            {
                                continue;
                            }
                            string[] proList = levelProTmp.Split(',');
                            if (proList != null && proList.Length == 2)
                            {
                                int key = int.Parse(proList[0]);
                                float value = float.Parse(proList[1]);

                                // Keys 7/8, 9/10, 3/4 and 5/6 are paired into one ExtProp each;
                                // any other key is cast straight to ExtProp.
                                if (key == 7 || key == 8)
                                {
                                    SetProperty(ExtProp.Attack, key, value);
                                }
                                else if (key == 9 || key == 10)
                                {
                                    SetProperty(ExtProp.Mattack, key, value);
                                }
                                else if (key == 3 || key == 4)
                                {
                                    SetProperty(ExtProp.PhDefense, key, value);
                                }
                                else if (key == 5 || key == 6)
                                {
                                    SetProperty(ExtProp.MaDefense, key, value);
                                }
                                else
                                {
                                    SetProperty((ExtProp)key, key, value);
                                }
                            }
                        }
                    }
                }
            }

            return proPertyDir;
        }
    }

    /// <summary>
    /// Appends value to the list stored under ext, creating and storing a new list the first time
    /// ext appears.
    /// </summary>
    private void SetProperty(ExtProp ext, int key, float value)
    {
        List<float> list = null;
        if (proPertyDir.TryGetValue((int)ext, out list))
        {
            if (list == null)
            {
                list = new List<float>();
            }
            // Keys 7, 9, 3 and 5 go to the front once the list has an entry, so each pair ends up
            // in key order whatever the string order. For example, "8,150|7,100" gives [150] and
            // then [100,150].
            if (list.Count > 0 && (key == 7 || key == 9 || key == 3 || key == 5))
            {
                list.Insert(0, value);
            }
            else
            {
                list.Add(value);
            }
        }
        else
        {

            list = new List<float>();
            list.Add(value);
            proPertyDir.Add((int)ext, list);
        }
    }




    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        // The attribute value is used as a localization key before being stored.
        this.Name = TMLocalization.Get(xml.GetAttributeStr("Name"));
        // The attribute is named "Property", and only its raw string is stored here; ProPertyDir
        // parses it on first access.
        this.ProPerty = xml.GetAttributeStr("Property");
        this._Type = xml.GetAttributeInt("Type", -1);
        this.Occupation = xml.GetAttributeStr("Occupation");
        this.ActiveLevel = xml.GetAttributeInt("ActiveLevel", -1);
        this.NeedGoods = xml.GetAttributeInt("NeedGoods", -1);
        this.Time = xml.GetAttributeInt("Time", -1);
        this.PingTai = xml.GetAttributeInt("PingTai", -1);
        this.Zhanli = xml.GetAttributeInt("ZhanLi", -1);
        this.UIPos = xml.GetAttributeStr("UIPos");
        this.UIRotate = xml.GetAttributeStr("UIRotate");
        this.RunVoice = xml.GetAttributeStr("RunVoice");
        this.WalkVoice = xml.GetAttributeStr("WalkVoice");
        this.UIScale = xml.GetAttributeFloat("UIScale", -1);
        this.ShowScale = xml.GetAttributeFloat("ShowScale", -1);
        this._OutFitType = xml.GetAttributeInt("OutFitType", -1);
        this.FashionID = xml.GetAttributeInt("FashionID", -1);
        this.Categoriy = xml.GetAttributeInt("Categoriy", -1);
        this.PropertyUp = xml.GetAttributeStr("PropertyUp");

        #region 熔炼数据
        this.HuoBiReturn = xml.GetAttributeInt("HuoBiReturn", -1);
        this.MaterialReturn = xml.GetAttributeStr("MaterialReturn");
        #endregion

        // Runs for every loaded row, so the map always holds the last row seen for each NeedGoods
        // value.
        Goods2OutFitVO[this.NeedGoods] = this;

        // OutFitScale starts at one. A UIScale of 1.5 gives (1.5,1.5,1.5), while 0 or the
        // missing-value -1 leaves it unchanged.
        if (this.UIScale > 0)
        {
            this.OutFitScale = new UnityEngine.Vector3(UIScale, UIScale, UIScale);
        }
        // OutFitRotate starts at zero and is replaced only when UIRotate is non-empty.
        if (!string.IsNullOrEmpty(this.UIRotate))
        {
            // Empty entries are dropped, so "0,,180" yields two parts rather than three and
            // OutFitRotate becomes (0,0,0). Any count other than three also gives the zero vector.
            string [] strList = this.UIRotate.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            float x = 0;
            float y = 0;
            float z = 0;
            if (strList != null && strList.Length == 3)
            {
                x = Global.SafeConvertToFloat(strList[0]);
                y = Global.SafeConvertToFloat(strList[1]);
                z = Global.SafeConvertToFloat(strList[2]);
            }
            this.OutFitRotate = new UnityEngine.Vector3(x, y, z);
        }
    }
    /// <summary>
    /// 位置信息
    /// </summary>
    public Vector3 vtUIPos
    {
        // Re-parsed on every read. Empty UIPos or a count other than three gives Vector3.zero.
        // Empty entries are not removed, so "1,,2" has three parts and float.Parse throws on the
        // empty one.
        get
        {
            Vector3 v = Vector3.zero;

            if (string.IsNullOrEmpty(UIPos))
            {
                return v;
            }

            string[] strArr = UIPos.Split(new char[] { ',' });
            if (strArr != null && strArr.Length == 3)
            {
                v = new Vector3(float.Parse(strArr[0]), float.Parse(strArr[1]), float.Parse(strArr[2]));
            }

            return v;

        }
    }

    public static OutFitVO GetOutFitVOByGoodID(int goodID)
    {
        OutFitVO data = null;

        // Goods2OutFitVO is filled only by CopyFrom, so when it is empty the table accessor is
        // called before the lookup. The result is null when no row uses goodID.
        if (Goods2OutFitVO.Count == 0)
        {
            ConfigVO<OutFitVO>.Instance.GetData();
        }

        if (Goods2OutFitVO.TryGetValue(goodID, out data))
        {
            return data;
        }
        return data;
    }

    /// <summary>
    /// 获得同类的穿载列表
    /// </summary>
    /// <param name="goodID"></param>
    /// <returns></returns>
    public static ListView<OutFitVO> GetFitListByGoodsId(int goodID)
    {
        // Keeps rows matching the given item's OutFitType, Type and FashionID. It skips rows whose
        // GoodVO is missing or has a _ToOccupation other than -1 and the current role's
        // occupation. Returns an empty list for an unknown goodID.
        ListView<OutFitVO> list = new ListView<OutFitVO>();
        OutFitVO vo = GetOutFitVOByGoodID(goodID);
        if (vo != null)
        {
            ListView<OutFitVO> fitList = ConfigVO<OutFitVO>.Instance.GetDataList();
            if (fitList != null && fitList.Count > 0)
            {
                foreach (OutFitVO v in fitList)
                {
                    if (v.OutFitType != vo.OutFitType || v.Type != vo.Type||v.FashionID!=vo.FashionID) continue;
                    GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(v.NeedGoods);
                    if (goodVo == null) continue;
                    if (goodVo._ToOccupation != -1 && goodVo._ToOccupation != Global.Data.roleData.Occupation)
                    {
                        continue;
                    }
                    list.Add(v);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 获得相同时装列表，性别和职业区分
    /// </summary>
    /// <param name="goodID"></param>
    /// <returns></returns>
    public static ListView<OutFitVO> GetFashionListByGoodsId(int goodID)
    {
        // Filters only on OutFitType and Type, skipping null entries; FashionID and occupation are
        // not checked here.
        ListView<OutFitVO> list = new ListView<OutFitVO>();
        OutFitVO vo = GetOutFitVOByGoodID(goodID);
        if (vo != null)
        {
            ListView<OutFitVO> fitList = ConfigVO<OutFitVO>.Instance.GetDataList();
            if (fitList != null && fitList.Count > 0)
            {
                for (int i = 0; i < fitList.Count; i++)
                {
                    if (fitList[i] == null) continue;
                    if (fitList[i].OutFitType == vo.OutFitType && fitList[i].Type == vo.Type)
                    {
                        list.Add(fitList[i]);
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 获得类型
    /// </summary>
    /// <returns></returns>
    public string GetTypeName()
    {
        // Types not listed below return an empty string.
        string s = string.Empty;
        if (Type == FashionClothType.YiFu) s = TMLocalization.Get("STR_YIFU88");
        else if (Type == FashionClothType.ZhuShou) s = TMLocalization.Get("STR_DANSHOU1298");
        else if (Type == FashionClothType.FuShou) s = TMLocalization.Get("STR_FUSHOU89");
        else if (Type == FashionClothType.LianTiFu) s = TMLocalization.Get("STR_LIANTIFU90");
        else if (Type == FashionClothType.ShuangShou) s = TMLocalization.Get("STR_SHUANGSHOU91");
        else if (Type == FashionClothType.MaoZi) s = TMLocalization.Get("STR_MAOZI4");
        else if (Type == FashionClothType.Wing) s = TMLocalization.Get("STR_Wings");
        else if (Type == FashionClothType.HunQi) s = TMLocalization.Get("STR_HUNQI4935");
        return s;
    }

    /// <summary>
    /// 根据类别获得数据字典
    /// </summary>
    /// <param name="fitType"></param>
    /// <param name="clothTYpe"></param>
    /// <returns></returns>
    public static DictionaryView<int, ListView<OutFitVO>> GetVODirByType(OutFitTypeEnum fitType, FashionClothType clothTYpe, bool special = false)
    {
        // Groups matching rows by FashionID, with each list in GetDataList order. Rows are dropped
        // on an OutFitType mismatch, a missing GoodVO, or an occupation limit other than -1 or the
        // role's own.
        DictionaryView<int, ListView<OutFitVO>> view = new DictionaryView<int, ListView<OutFitVO>>();
        ListView<OutFitVO> datalist = ConfigVO<OutFitVO>.Instance.GetDataList();
        if (datalist != null && datalist.Count > 0)
        {
            foreach (var v in datalist)
            {
                if (v.OutFitType != fitType) continue;
                int needGoodID = v.NeedGoods;
                GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(needGoodID);
                if (goodVo == null) continue;
                if (goodVo._ToOccupation != -1 && goodVo._ToOccupation != Global.Data.roleData.Occupation)
                {
                    continue;
                }

                // Without special, FashionClothType.None matches every Type; any other clothTYpe
                // needs an exact match.
                if (special == false && v.Type != clothTYpe && clothTYpe != FashionClothType.None)
                {
                    continue;
                }

                // With special and FuShou, every Type except ShuangShou and None is kept. With
                // special and any other clothTYpe, Type is not filtered at all.
                if (special == true && clothTYpe == FashionClothType.FuShou)
                {
                    if (v.Type == FashionClothType.ShuangShou || v.Type == FashionClothType.None)
                    {
                        continue;
                    }
                }

                ListView<OutFitVO> tmp = null;
                // The first row for a FashionID creates that FashionID's list; later rows append
                // to the existing list.
                if (view.TryGetValue(v.FashionID, out tmp))
                {
                    if (tmp == null)
                    {
                        tmp = new ListView<OutFitVO>();
                    }
                    tmp.Add(v);
                }
                else
                {
                    tmp = new ListView<OutFitVO>();
                    tmp.Add(v);
                    view.Add(v.FashionID, tmp);
                }

            }
           
        }

        return view;
    }
}
