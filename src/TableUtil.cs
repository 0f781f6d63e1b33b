using AldaRix.Common;
using Mellalia.Xml;

public static class TableUtil
{
}
