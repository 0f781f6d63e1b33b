namespace Mellalia.Xml
{
    /// <summary>
    /// 配置表一行的基类：ID 列是这一行的键，子类在 CopyFrom 里读自己的列
    /// </summary>
    public class TableVO
    {
        /// <summary>
        /// 行的键（ID 列）
        /// </summary>
        public int ID;

        public virtual void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
        }
    }
}
