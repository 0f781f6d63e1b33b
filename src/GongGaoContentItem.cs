/*
 * Two NGUI item behaviours for notice content, each with a fixed widget width of 554. The image
 * item downloads the first picture of its NoticeInfo with WWW, sizes its widget around the texture
 * plus padding, places it by pivot and then reports through OnShowFinishCallBack. The label item
 * only sets its label's pivot and sizes its widget to the label's bounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Msdk;

public class GongGaoContentImgItem : MonoBehaviour
{
    public UIWidget widget;
    public ShowNetImage netImg;

    private UIWidget.Pivot _pivot;

    public UIEventListener.VoidDelegate OnShowFinishCallBack;

    private UITexture mTexture;

    public NoticeInfo NoticeData;

    public Vector2 padding = Vector2.zero;

    private void Awake()
    {
        mTexture = GetComponentInChildren<UITexture>();
    }

    private void Start ()
    {
        if(null != netImg)
        {
            netImg.ImageDownloaded = OnImgDownloaded;
        }
	}
	
	private void Update ()
    {
	    
	}

    /// <summary>
    /// The old texture is destroyed before the new download starts. The coroutine runs on
    /// MainGame._current, so it keeps going even if this object goes away, which is why LoadImage
    /// checks this afterwards.
    /// </summary>
    public void LoadGongGaoImg()
    {
        Destroy(mTexture.mainTexture);
        mTexture.mainTexture = null;
        MainGame._current.StartCoroutine(LoadImage());
    }

    IEnumerator LoadImage()
    {
        // Only picArray[0] is loaded; missing data ends the coroutine with nothing shown and no
        // callback.
        if (NoticeData == null || NoticeData.picArray == null || NoticeData.picArray.Count == 0)
        {
            yield break;
        }

        string path = NoticeData.picArray[0].picPath;
        path = AldaRix.GameEngine.Logic.PathUtils.GetWWWPath(path);
        if (MUDebug.IsOpenDebug) MUDebug.Log("the pic path is " + path);

        WWW www = new WWW(path);
        yield return www;
        // The item may have been destroyed while the download was running.
        if (this == null || mTexture == null)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                Destroy(www.texture);
            }
            yield break;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_TUPIANDIZHICUOWU6102"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else
        {
            Texture2D tex = www.texture;
            mTexture.mainTexture = tex;
            mTexture.width = tex.width;
            mTexture.height = tex.height;
            OnImgDownloaded(this.gameObject);
        }
    }


    public void SetPivot(UIWidget.Pivot pivot)
    {
        _pivot = pivot;
    }

    /// <summary>
    /// SetPivot must be called before the download ends. The height is the texture bounds plus
    /// padding.y above and below. Example: a 300-wide image with TopLeft gives x = (554 - 300) *
    /// -0.5 = -127 and y = -padding.y. A pivot other than TopLeft, TopRight or Top leaves both at
    /// 0.
    /// </summary>
    private void OnImgDownloaded(object obj)
    {
        if (null == mTexture)
            return;

        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(this.transform, mTexture.transform, false, false);

        widget.width = 554;
        widget.height = Mathf.RoundToInt(b.size.y + padding.y*2);

        float x = 0;
        float y = 0;

        switch (_pivot)
        {
            case UIWidget.Pivot.TopLeft:
            {
                x = (widget.width - Mathf.RoundToInt(b.size.x)) * -0.5f;
                y = -padding.y;
                break;
            }
            case UIWidget.Pivot.TopRight:
            {
                x = (widget.width - Mathf.RoundToInt(b.size.x)) * 0.5f;
                y = -padding.y;
                break;
            }
            case UIWidget.Pivot.Top:
            {
                x = 0;
                y = -padding.y;
                break;
            }
        }

        if (netImg != null)
        {
            netImg.transform.localPosition = new Vector2(x, y);
        }

        mTexture.transform.localPosition = new Vector2(x, y);

        if (OnShowFinishCallBack != null)
        {
            OnShowFinishCallBack(gameObject);
        }

    }
}

public class GongGaoContentLbItem : MonoBehaviour
{
    public UIWidget widget;
    public UILabel lb;

    private void Start()
    {

    }

    private void Update()
    {

    }

    private void OnDestroy()
    {
        
    }

    public void SetPivot(UIWidget.Pivot pivot)
    {
        lb.pivot = pivot;
    }

    /// <summary>
    /// The label text must be set before this call, since the height is taken from the label's
    /// current bounds.
    /// </summary>
    public void CalcWidgetBounds()
    {
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(this.transform, lb.transform, false, false);

        widget.width = 554;
        widget.height = Mathf.RoundToInt(b.size.y);
    }
}
