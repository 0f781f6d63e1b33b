/*
 * Holds one integer constant, HTTP_MD5_KEY.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public static class Consts
    {
        public const int HTTP_MD5_KEY = 0;
    }
}
