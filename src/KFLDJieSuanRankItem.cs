using UnityEngine;

public class KFLDJieSuanRankItem
{
}
