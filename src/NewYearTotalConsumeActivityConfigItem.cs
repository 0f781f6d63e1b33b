using UnityEngine;

public class NewYearTotalConsumeActivityConfigItem
{
}
