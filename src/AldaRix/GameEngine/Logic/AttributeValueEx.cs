using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 一项属性的值: 范围属性(攻击等)为最小值和最大值, 其他属性只用AttributeValue0
    /// </summary>
    public class AttributeValueEx
    {
        public double AttributeValue0;
        public double AttributeValue1;
    }
}
