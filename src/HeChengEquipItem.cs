/*
 * UI entry that lets callers show or hide its button and fills its hint label with localized text
 * when the control initializes.
 */
using UnityEngine;
using AldaRix.GameFramework.Logic;

public class HeChengEquipItem : UserControl
{
    public DPSelectedItemEventHandler DPSelectedItem = null;

    public Transform parenTrans;
    public UITexture Bak;
    public TextBlock TxtEquipName;
    public GoodsIcon EquipIcon;
    public TextBlock ConstTxtHint;
    public TMButton m_fangruBtn;
    public Transform IconArea;
    public Transform HongDian;

    public bool isShowBtn = true;
    public void SetBtnState(bool show)
    {
        // The flag is recorded even when no button is assigned.
        isShowBtn = show;
        if(m_fangruBtn!=null)
        {
            m_fangruBtn.gameObject.SetActive(show);
        }
    }
    void InitTextInPrefabs()
    {
        // With no hint label assigned, nothing is set and the prefab's text stays.
        if(ConstTxtHint != null)
        {
            ConstTxtHint.Text = TMLocalization.Get("STR_DIANJIFANGRU2436");
        }
    }

    protected override void InitializeComponent() {

        InitTextInPrefabs();
    }
}
