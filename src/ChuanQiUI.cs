using UnityEngine;

public class ChuanQiUI
{
}
