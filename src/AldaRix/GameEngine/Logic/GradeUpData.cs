/*
 * One row of a grade-up result, filled in by the constructor: a row id, the before and after
 * values as display strings, and the attribute name.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 升阶成功界面的一行：前后两个值和属性名
    /// </summary>
    public class GradeUpData
    {
        public int ID;

        public string BeforeVal;

        public string AffterVal;

        public string AttName;

        public GradeUpData(int id, string beforeVal, string affterVal, string attName)
        {
            ID = id;
            BeforeVal = beforeVal;
            AffterVal = affterVal;
            AttName = attName;
        }
    }
}
