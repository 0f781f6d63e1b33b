/*
 * Wires the equipment tooltip's fields to objects in its prefab by path below this transform. Each
 * field keeps any reference it already holds; only a null one is looked up, so references set in
 * the editor take precedence. Component fields go through Child, which returns the component of
 * the field's type on the found object, and plain GameObject fields go through ChildObject. Arrays
 * are filled only when null or empty. A path that does not exist leaves the field null.
 */
using UnityEngine;

/// <summary>
/// 装备提示: 预设上的控件接到字段上
/// </summary>
public partial class GEquipTips : MonoBehaviour
{
    /// <summary>
    /// 预设上的控件 (按字段名的子物体, 按钮在Menus下) 接到字段上, 已经接好的不动; Awake先调用它
    /// </summary>
    private void BindControls()
    {
        // Each line keeps the field's current reference and looks up the path only if that
        // reference is null.
        Bak = Child(Bak, "Bak");
        CloseBtn = Child(CloseBtn, "CloseBtn");
        mBak = Child(mBak, "mBak");
        // GameObject fields use ChildObject; component fields use Child, which takes the component
        // of the field's type from the found object.
        OnClickClose = ChildObject(OnClickClose, "OnClickClose");
        // Action buttons live under Menus, so their paths start with "Menus/".
        BtnPeiDai = Child(BtnPeiDai, "Menus/BtnPeiDai");
        BtnMingWenHuiShou = Child(BtnMingWenHuiShou, "Menus/BtnMingWenHuiShou");
        BtnSelect = Child(BtnSelect, "Menus/BtnSelect");
        BtnSell = Child(BtnSell, "Menus/BtnSell");
        ChaKanIcon = Child(ChaKanIcon, "Menus/ChaKanIcon");
        chaiJieIcon = Child(chaiJieIcon, "Menus/chaiJieIcon");
        EmptyBox = ChildObject(EmptyBox, "EmptyBox");
        FangruIcon = Child(FangruIcon, "Menus/FangruIcon");
        // 附魔不在Menus下: SetMenus先藏起Menus下的全部按钮, 附魔只在交易时藏起
        fuMoBtn = Child(fuMoBtn, "fuMoBtn");
        IconScrollBar = Child(IconScrollBar, "IconScrollBar");
        JingLian = Child(JingLian, "Menus/JingLian");
        JinJie = Child(JinJie, "Menus/JinJie");
        JianDingIcon = Child(JianDingIcon, "Menus/JianDingIcon");
        JiagongIcon = Child(JiagongIcon, "Menus/JiagongIcon");
        MingWenQuHuiHuiShou = Child(MingWenQuHuiHuiShou, "Menus/MingWenQuHuiHuiShou");
        // Menus is bound twice, as a GameObject here and as a component in MenusList, both from
        // the same "Menus" child.
        Menus = ChildObject(Menus, "Menus");
        MenusList = Child(MenusList, "Menus");
        m_BtnShangJia = Child(m_BtnShangJia, "Menus/m_BtnShangJia");
        m_BtnCuiHui = Child(m_BtnCuiHui, "Menus/m_BtnCuiHui");
        m_BtnMaxNum = Child(m_BtnMaxNum, "Menus/m_BtnMaxNum");
        qiangHuaBtn = Child(qiangHuaBtn, "Menus/qiangHuaBtn");
        QuhuiIcon = Child(QuhuiIcon, "Menus/QuhuiIcon");
        rongLianBtn = Child(rongLianBtn, "Menus/rongLianBtn");
        ShiYongIcon = Child(ShiYongIcon, "Menus/ShiYongIcon");
        ToubaoBtn = Child(ToubaoBtn, "Menus/ToubaoBtn");
        XiexiaIcon = Child(XiexiaIcon, "Menus/XiexiaIcon");
        xiangQianBtn = Child(xiangQianBtn, "Menus/xiangQianBtn");
        zhaiChuBtn = Child(zhaiChuBtn, "Menus/zhaiChuBtn");
        ZhuiJia = Child(ZhuiJia, "Menus/ZhuiJia");
        BuyNumIcon = Child(BuyNumIcon, "Menus/BuyNumIcon");
        // The add and subtract icons sit one level deeper, inside BuyNumIcon.
        AddIcon = Child(AddIcon, "Menus/BuyNumIcon/AddIcon");
        SubIcon = Child(SubIcon, "Menus/BuyNumIcon/SubIcon");
        btnXiaJia = Child(btnXiaJia, "Menus/btnXiaJia");
        xiaJiaSprite = Child(xiaJiaSprite, "xiaJiaSprite");
        UpOrDown = Child(UpOrDown, "UpOrDown");
        xiajiaNum = Child(xiajiaNum, "xiajiaNum");
        EquipType = Child(EquipType, "EquipType");
        m_KeDuLine = ChildObject(m_KeDuLine, "m_KeDuLine");
        m_ShowBtn = Child(m_ShowBtn, "Menus/m_ShowBtn");
        huishouIcon = Child(huishouIcon, "Menus/huishouIcon");
        txtTitle = Child(txtTitle, "txtTitle");
        txtTitle1 = Child(txtTitle1, "txtTitle1");
        txtNum = Child(txtNum, "txtNum");
        txtNum1 = Child(txtNum1, "txtNum1");
        txtZhandouli = Child(txtZhandouli, "txtZhandouli");
        txtPeidaiMode = Child(txtPeidaiMode, "txtPeidaiMode");
        txtLevel = Child(txtLevel, "txtLevel");
        txtOcc = Child(txtOcc, "txtOcc");
        txtSex = Child(txtSex, "txtSex");
        txtType = Child(txtType, "txtType");
        txtZhuansheng = Child(txtZhuansheng, "txtZhuansheng");
        txtSuitID = Child(txtSuitID, "txtSuitID");
        txtTiaojian = Child(txtTiaojian, "txtTiaojian");
        goodIcon = Child(goodIcon, "goodIcon");
        equipSprite = Child(equipSprite, "equipSprite");
        ZhandouliCompareFlag = Child(ZhandouliCompareFlag, "ZhandouliCompareFlag");
        SwitchHandIcon = Child(SwitchHandIcon, "Menus/SwitchHandIcon");
        toubaoTimes = Child(toubaoTimes, "toubaoTimes");
        SprTitleBak = Child(SprTitleBak, "SprTitleBak");
        isBind = Child(isBind, "isBind");
        isEquip = ChildObject(isEquip, "isEquip");
        jieShuLab = Child(jieShuLab, "jieShuLab");
        txtZhuiJiaLv = Child(txtZhuiJiaLv, "txtZhuiJiaLv");
        txtZhuiJiaLv1 = Child(txtZhuiJiaLv1, "txtZhuiJiaLv1");
        Body = Child(Body, "Body");
        PropsPanel = Child(PropsPanel, "PropsPanel");
        PropsList = Child(PropsList, "PropsList");
        PropsBase = ChildObject(PropsBase, "PropsBase");
        PropsJingLian = ChildObject(PropsJingLian, "PropsJingLian");
        PropsZhuijia = ChildObject(PropsZhuijia, "PropsZhuijia");
        PropsZhuansheng = ChildObject(PropsZhuansheng, "PropsZhuansheng");
        PropsZhuoyue = ChildObject(PropsZhuoyue, "PropsZhuoyue");
        PropsXingxun = ChildObject(PropsXingxun, "PropsXingxun");
        PropsTaozhuang = ChildObject(PropsTaozhuang, "PropsTaozhuang");
        PropsTaozhuangInfo = ChildObject(PropsTaozhuangInfo, "PropsTaozhuangInfo");
        PropsBaoShi = ChildObject(PropsBaoShi, "PropsBaoShi");
        baoShiTable = Child(baoShiTable, "baoShiTable");
        PropsAddSkill = ChildObject(PropsAddSkill, "PropsAddSkill");
        PropsRongLian = ChildObject(PropsRongLian, "PropsRongLian");
        txtBaseValue = Child(txtBaseValue, "txtBaseValue");
        txtBaoShiValue = Child(txtBaoShiValue, "txtBaoShiValue");
        txtZhuanshengNum = Child(txtZhuanshengNum, "txtZhuanshengNum");
        txtZhuanshengValue = Child(txtZhuanshengValue, "txtZhuanshengValue");
        txtZhuoyueName = Child(txtZhuoyueName, "txtZhuoyueName");
        txtZhuoyueValue = Child(txtZhuoyueValue, "txtZhuoyueValue");
        txtXingxunValue = Child(txtXingxunValue, "txtXingxunValue");
        txtTaozhuangValue = Child(txtTaozhuangValue, "txtTaozhuangValue");
        txtTaozhuangInfoValue = Child(txtTaozhuangInfoValue, "txtTaozhuangInfoValue");
        txtTaoZhuangTitle = Child(txtTaoZhuangTitle, "txtTaoZhuangTitle");
        txtAddSkill = Child(txtAddSkill, "txtAddSkill");
        txtRongLian = Child(txtRongLian, "txtRongLian");
        QianghuaProgressBar = ChildObject(QianghuaProgressBar, "QianghuaProgressBar");
        petSlider = Child(petSlider, "petSlider");
        JingDuZhi = Child(JingDuZhi, "JingDuZhi");
        // m_Changes must be bound before ChangeValues below, which reads its children.
        m_Changes = ChildObject(m_Changes, "m_Changes");
        skillItem1 = Child(skillItem1, "skillItem1");
        skillItem2 = Child(skillItem2, "skillItem2");
        shouHuSkill = ChildObject(shouHuSkill, "shouHuSkill");
        petZizhi = Child(petZizhi, "petZizhi");
        MingWenEWai = ChildObject(MingWenEWai, "MingWenEWai");
        MingWenSuitProp = ChildObject(MingWenSuitProp, "MingWenSuitProp");
        uselimit = ChildObject(uselimit, "uselimit");
        ShiPinJinJieProp = ChildObject(ShiPinJinJieProp, "ShiPinJinJieProp");
        m_JianDingObj = ChildObject(m_JianDingObj, "m_JianDingObj");
        Foot = Child(Foot, "Foot");
        FootIntro = ChildObject(FootIntro, "FootIntro");
        FootIntroTxtNum = Child(FootIntroTxtNum, "FootIntroTxtNum");
        FootBuy = ChildObject(FootBuy, "FootBuy");
        txtSalePrice = Child(txtSalePrice, "txtSalePrice");
        txtSalePriceName = Child(txtSalePriceName, "txtSalePriceName");
        IconSprite = Child(IconSprite, "IconSprite");
        FootBuyTxtNum = Child(FootBuyTxtNum, "FootBuyTxtNum");
        AwakenLabel = Child(AwakenLabel, "AwakenLabel");
        FootBuyTxtNumContainer = ChildObject(FootBuyTxtNumContainer, "FootBuyTxtNumContainer");
        // The array is filled only when null or empty; an entry whose child is missing stays null,
        // so the array always has two slots.
        if (ConstTexts == null || ConstTexts.Length == 0)
        {
            ConstTexts = new TextBlock[] { Child<TextBlock>(null, "ConstText0"), Child<TextBlock>(null, "ConstText1") };
        }
        // 强化星级: 15颗星和它们的底
        if (m_StarList == null || m_StarList.Length == 0)
        {
            // Only m_StarList is checked, so if it is already set, m_StarListBack is left as it
            // is. The slots run Star0 to Star14 and StarBack0 to StarBack14.
            m_StarList = new UISprite[15];
            m_StarListBack = new UISprite[15];
            for (int i = 0; i < 15; i++)
            {
                // Star paths are looked up from this transform, not through the
                // QianghuaProgressBar field.
                m_StarList[i] = Child<UISprite>(null, "QianghuaProgressBar/Star" + i);
                m_StarListBack[i] = Child<UISprite>(null, "QianghuaProgressBar/StarBack" + i);
            }
        }
        // 基础属性比较的升降标记: m_Changes下的各项 (箭头, 数值)
        if (ChangeValues == null || ChangeValues.Length == 0)
        {
            // With no m_Changes the array gets length 0 and the loop does nothing; with 4 children
            // it gets 4 slots filled in sibling order. A zero-length array is rebuilt on the next
            // call.
            ChangeValues = new GameObject[m_Changes != null ? m_Changes.transform.childCount : 0];
            for (int i = 0; i < ChangeValues.Length; i++)
            {
                ChangeValues[i] = m_Changes.transform.GetChild(i).gameObject;
            }
        }
    }

    /// <summary>
    /// Returns current unchanged when it is set. Otherwise it finds path below this transform and
    /// returns its T component, or null if the child or the component is missing.
    /// </summary>
    private T Child<T>(T current, string path) where T : Component
    {
        if (current != null)
        {
            return current;
        }
        // FindChild accepts slash-separated paths relative to this transform.
        Transform child = transform.FindChild(path);
        return child != null ? child.gameObject.GetComponent<T>() : null;
    }

    /// <summary>
    /// Works like Child, but returns the found GameObject itself.
    /// </summary>
    private GameObject ChildObject(GameObject current, string path)
    {
        if (current != null)
        {
            return current;
        }
        Transform child = transform.FindChild(path);
        return child != null ? child.gameObject : null;
    }
}
