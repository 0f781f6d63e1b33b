/*
 * One selectable list entry: selecting it shows SelectObj and hides the normal label, and SetName
 * writes the text to both labels.
 */
using UnityEngine;

public class ActivityDifficultItem : MonoBehaviour
{
    public GameObject SelectObj;
    public UILabel NameNorLb;
    public UILabel NameSelLb;
    public UISprite LockSp;
    public GameObject Collider;

    public int data;


    public void SetIsSelect(bool isSelect)
    {
        SelectObj.SetActive(isSelect);
        NameNorLb.gameObject.SetActive(!isSelect);
    }

    public void SetName(string name)
    {
        NameNorLb.text = name;
        NameSelLb.text = name;
    }
}
