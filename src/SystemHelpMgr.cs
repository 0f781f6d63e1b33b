using UnityEngine;

public class SystemHelpMgr
{
}
