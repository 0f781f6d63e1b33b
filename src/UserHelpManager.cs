using UnityEngine;

public class UserHelpManager
{
}
