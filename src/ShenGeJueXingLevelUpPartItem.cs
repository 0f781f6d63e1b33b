/*
 * Holds references to one attribute row's widgets: the name, current value, next value, arrow and
 * background, plus the child-object names for them. It has no behaviour, and the fields stay null
 * until assigned from outside.
 */
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Security.Cryptography;
using Vector3 = UnityEngine.Vector3;
using Random = UnityEngine.Random;


public class ShenGeJueXingLevelUpPartItem
{

    public const string n_CurShuXingName = "CurShuXingName";
    public const string n_CurShuXingValue = "CurShuXingValue";
    public const string n_NextShuXingValue = "NextShuXingValue";
    public const string n_jianTouSprite = "jianTouSprite";
    public const string n_bg = "bg";

    public UILabel m_CurShuXingName;
    public UILabel m_CurShuXingValue;
    public UILabel m_NextShuXingValue;
    public GameObject m_jianTouSprite;
    public GameObject m_bg;
}
