using System;
using System.Collections.Generic;

public enum EquipType
{
    EquipeTypeMax
}
