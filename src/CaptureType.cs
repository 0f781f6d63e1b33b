using System;
using System.Collections.Generic;

public enum CaptureType
{
    LiveAndPhoto
}
