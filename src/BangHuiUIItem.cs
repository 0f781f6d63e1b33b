using UnityEngine;

public class BangHuiUIItem
{
}
