/*
 * Two plain holders for widget references: PersonalityUIData keeps one personality entry's object,
 * sprites, labels, listener and effect, with only the root object set by its constructor, while
 * PictureUIData holds a label and an effect object.
 */
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;

using UnityEngine;

public class PersonalityUIData
{
    public GameObject PersonalityObj;

    public UISprite SelectSpr;         //选中特效

    public UISprite IconSpr;

    public UISprite UpdateIconSpr;     //亲密度上升时的图标

    public UILabel NameLbl;

    public UILabel PropertyValueLbl;   //增加的亲密度

    public UIEventListener PersonalityListener;

    public GameObject MainEffect;

    public PersonalityUIData(GameObject vObj)
    {
        PersonalityObj = vObj;
    }
}

public class PictureUIData
{
    public UILabel BaseValueLbl;       //亲密度标签

    public GameObject UpdateEffectObj;//亲密度增加的特效

    public PictureUIData()
    {
    }
}
