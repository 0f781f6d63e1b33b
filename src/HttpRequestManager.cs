using UnityEngine;

public class HttpRequestManager
{
}
