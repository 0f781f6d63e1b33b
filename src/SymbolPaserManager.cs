using UnityEngine;

public class SymbolPaserManager
{
}
