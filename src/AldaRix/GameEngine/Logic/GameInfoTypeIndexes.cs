/*
 * Message categories passed to GGameInfocs.AddGameInfoMessage; Error is the zero value.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GameInfoTypeIndexes
    {
        Error,
        Hot,
        Normal
    }
}
