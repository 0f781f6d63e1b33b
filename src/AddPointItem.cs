using System;
using AldaRix.GameEngine;
using UnityEngine;

/// <summary>
/// 加点项: one attribute row of the role's point allocation (name, value text, bar of spent points,
/// slider, + and - buttons). The row reports its buttons' clicks through ClickCallBack with a MouseEvent:
/// ID 1, X the new pending amount, Y the attribute. The screen sets the slider itself (the spent share), so
/// the slider reports nothing.
/// </summary>
public class AddPointItem : MonoBehaviour
{
    public UILabel _Name;
    public UILabel _BarJinDu;
    public UIProgressBar _ProgressBar;
    public UISlider _CurrPro;
    public TMButton _AddBtn;
    public TMButton _DelBtn;
    public GameObject _ProView;
    public UILabel _ProLabel;

    /// <summary>
    /// 属性类型 (ExtProp)
    /// </summary>
    public int type;

    /// <summary>
    /// 可加的最大点数, 当前待加点数, 上次点击后的待加点数
    /// </summary>
    public int ProMaxVal;
    public int ProCurrVal;
    public int preVal = -1;

    /// <summary>
    /// 是否显示待加点
    /// </summary>
    public bool isShowProView;

    public Action<object, MouseEvent> ClickCallBack;

    private void Awake()
    {
        if (_AddBtn != null)
        {
            _AddBtn.MouseLeftButtonUp = OnAddClick;
        }
        if (_DelBtn != null)
        {
            _DelBtn.MouseLeftButtonUp = OnDelClick;
        }
    }

    private void OnAddClick(GameObject go)
    {
        Raise(1, ProCurrVal + 1);
    }

    private void OnDelClick(GameObject go)
    {
        Raise(1, ProCurrVal - 1);
    }

    private void Raise(int id, int x)
    {
        if (ClickCallBack != null)
        {
            ClickCallBack(this, new MouseEvent("click", this, id, x, type));
        }
    }

    /// <summary>
    /// 设置待加点数 (val pending points; moveSlider false when the slider itself moved)
    /// </summary>
    public void setProVal(int val, bool moveSlider, int proType, int proType1)
    {
        ProCurrVal = val;
        if (moveSlider && _CurrPro != null && ProMaxVal > 0)
        {
            _CurrPro.value = Mathf.Clamp01((float)val / ProMaxVal);
        }
    }

    /// <summary>
    /// 显示/隐藏待加点 (+val)
    /// </summary>
    public void ShowPro(bool show, int val)
    {
        isShowProView = show && val > 0;
        if (_ProView != null)
        {
            _ProView.SetActive(isShowProView);
        }
        if (_ProLabel != null)
        {
            _ProLabel.text = isShowProView ? "+" + val : string.Empty;
        }
        if (_DelBtn != null)
        {
            _DelBtn.gameObject.SetActive(isShowProView);
        }
    }

    public void ShowAddBtn(bool show)
    {
        if (_AddBtn != null)
        {
            _AddBtn.gameObject.SetActive(show);
        }
        if (_CurrPro != null)
        {
            _CurrPro.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 清除待加点 (after the points were spent or cancelled)
    /// </summary>
    public void AddDel()
    {
        ProCurrVal = 0;
        preVal = -1;
        ShowPro(false, 0);
    }

    /// <summary>
    /// 滑块可用 while there are free points
    /// </summary>
    public void RefreshSlider(bool show)
    {
        if (_CurrPro != null)
        {
            _CurrPro.gameObject.SetActive(show && ProMaxVal > 0);
            if (ProMaxVal > 0)
            {
                _CurrPro.value = Mathf.Clamp01((float)ProCurrVal / ProMaxVal);
            }
        }
    }
}
