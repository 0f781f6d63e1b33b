/*
 * Holds one level row of an upgrade table read from XML, keyed by the Level attribute. A row has
 * stat bonuses, a success chance, a money cost, up to three material items with counts, and a
 * protection item. GetPropVal returns one stat bonus for a numeric property code.
 */
using System;

using Mellalia.Xml;
using AldaRix.GameEngine.Logic;

public class CQQiangHuaVO : TableVO
{
    public float MinAttackV; //物理最小攻击

    public float MaxAttackV; //物理最大攻击

    public float MinMAttackV; //魔法最小攻击

    public float MaxMAttackV; //魔法最大攻击

    public float MinDAttackV; //道术最小攻击

    public float MaxDAttackV; //道术最大攻击


    public float MinDefenseV; //物理最小防御

    public float MaxDefenseV; //物理最大防御

    public float MinMDefenseV;  //魔法最小防御

    public float MaxMDefenseV; //魔法最大防御

    public float Life; //最大生命值

    public float HitV; //命中

    public float Dodge; //闪避
    
    public float Chance_0; //追加成功几率
    
    public string Show_text = string.Empty;

    public long Money; //所需铜币数

    public int Prop_0_Id; //强化魂石1编号

    public int Prop_0_Count; //强化魂石1数量

    public int Prop_1_Id; //强化魂石2编号

    public int Prop_1_Count; //强化魂石2数量

    public int Prop_2_Id; //强化魂石3编号

    public int Prop_2_Count; //强化魂石3数量
    
    public int Protect_stone_ID; //保护石 编号

    public int Protect_stone_Count; //保护石 数量

    public int XingYun;

    public int XingYunUp;

    public float ZhanLiParameter; //强化部分战力系数
    
    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("Level", ref ID);
        xml.ParseFloat("MinAttackV", ref MinAttackV);
        xml.ParseFloat("MaxAttackV", ref MaxAttackV);
        xml.ParseFloat("MinMAttackV", ref MinMAttackV);
        xml.ParseFloat("MaxMAttackV", ref MaxMAttackV);
        xml.ParseFloat("MinDAttackV", ref MinDAttackV);
        xml.ParseFloat("MaxDAttackV", ref MaxDAttackV);
        
        xml.ParseFloat("MinDefenseV", ref MinDefenseV);
        xml.ParseFloat("MaxDefenseV", ref MaxDefenseV);
        xml.ParseFloat("MinMDefenseV", ref MinMDefenseV);
        xml.ParseFloat("MaxMDefenseV", ref MaxMDefenseV);
        xml.ParseFloat("Life", ref Life);
        xml.ParseFloat("HitV", ref HitV);
        xml.ParseFloat("Dodge", ref Dodge);
        xml.ParseFloat("Chance_0", ref Chance_0);

        xml.ParseStr("Show_text", ref Show_text);

        xml.ParseInt("XingYun", ref XingYun);

        xml.ParseInt("XingYunUp", ref XingYunUp);

        xml.ParseFloat("ZhanLiParameter", ref ZhanLiParameter);
        
        
        // Money goes through a 32-bit conversion, so the long field only ever receives an
        // int-range value.
        this.Money = Global.SafeConvertToInt32(xml.GetAttributeStr("Money"));

        // Prop_0 holds up to three "id,count" pairs joined by '|'. For example "1001,2|1002,1"
        // sets Prop_0 to 1001 x 2 and Prop_1 to 1002 x 1, and leaves Prop_2 at 0. Pairs after the
        // third are ignored.
        string prop1Str = xml.GetAttributeStr("Prop_0");
        string[] prop1Arr = prop1Str.Split('|');
        // An empty attribute splits to one empty string, so all material fields keep 0.
        if (prop1Arr[0] != string.Empty)
        {
            this.Prop_0_Id = int.Parse(prop1Arr[0].Split(',')[0]);

            this.Prop_0_Count = int.Parse(prop1Arr[0].Split(',')[1]);

            this.Prop_1_Id = prop1Arr.Length < 2 ? 0 : int.Parse(prop1Arr[1].Split(',')[0]);

            this.Prop_1_Count = prop1Arr.Length < 2 ? 0 : int.Parse(prop1Arr[1].Split(',')[1]);

            this.Prop_2_Id = prop1Arr.Length < 3 ? 0 : int.Parse(prop1Arr[2].Split(',')[0]);

            this.Prop_2_Count = prop1Arr.Length < 3 ? 0 : int.Parse(prop1Arr[2].Split(',')[1]);
        }

        string[] protectArr = xml.GetAttributeStr("Protect_stone").Split(',');
        // Set only when the value has exactly two comma parts, such as "2001,1"; any other shape
        // leaves both protection fields at 0.
        if (protectArr.Length == 2)
        {
            this.Protect_stone_ID = int.Parse(protectArr[0]);
            this.Protect_stone_Count = int.Parse(protectArr[1]);
        }
        
    }


    /// <summary>
    /// Maps a property code to its field: 7 and 8 give MinAttackV and MaxAttackV, 9 and 10 the M
    /// pair, 47 and 48 the D pair, 3 to 6 the two defense pairs, 13 Life, 18 HitV and 19 Dodge. Any
    /// other code returns 0, which looks the same as a zero bonus.
    /// </summary>
    public float GetPropVal(int type)
    {
        float ret = 0;
        switch (type)
        {
            case 7:
                ret = MinAttackV;
                break;

            case 8:
                ret = MaxAttackV;
                break;

            case 9:
                ret = MinMAttackV;
                break;

            case 10:
                ret = MaxMAttackV;
                break;

            case 47:
                ret = MinDAttackV;
                break;

            case 48:
                ret = MaxDAttackV;
                break;

            case 3:
                ret = MinDefenseV;
                break;

            case 4:
                ret = MaxDefenseV;
                break;

            case 5:
                ret = MinMDefenseV;
                break;

            case 6:
                ret = MaxMDefenseV;
                break;

            case 13:
                ret = Life;
                break;

            case 18:
                ret = HitV;
                break;

            case 19:
                ret = Dodge;
                break;
        }

        return ret;
    }
}
