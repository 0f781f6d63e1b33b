/*
 * Holds one enhancement row: its ID and a QiangHua string that is kept unparsed.
 */
using Mellalia.Xml;


	public class QiangHuaVO : TableVO
	{
	    public QiangHuaVO()
	    {
            
	    }

        public override void CopyFrom(XElement xml)
        {
            xml.ParseInt("ID", ref ID);
            xml.ParseStr("QiangHua", ref QiangHua);
        }

		///强化
		public	string	QiangHua;


	}
