using UnityEngine;

public class WordsFilterMgr
{
}
