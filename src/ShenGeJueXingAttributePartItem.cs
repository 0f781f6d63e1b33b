/*
 * Holds references to the name label, value label and background of one attribute row, with no
 * logic of its own.
 */
using UnityEngine;

public class ShenGeJueXingAttributePartItem
{
	public const string n_Attribute_Name = "Attribute_Name";

	public const string n_Attribute_Value = "Attribute_Value";

	public const string n_bg = "bg";

	public UILabel m_Attribute_Name;

	public UILabel m_Attribute_Value;

	public GameObject m_bg;
}
