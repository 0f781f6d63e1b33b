/*
 * Maps integer status codes, negative ones included, to display messages held in one static
 * Hashtable. getErroMessage is the lookup entry point and fills the table on first use by calling
 * initValues, so callers never set it up themselves. Most messages are fetched through
 * TMLocalization.Get when the table is filled and then kept as plain strings, and many codes share
 * one localization key. A code with no entry and code 583, whose entry is empty, both come back as
 * string.Empty, so a caller cannot tell them apart.
 */
using System.Collections;
using UnityEngine;

public class ExceptionUtils
{
	/// <summary>
	/// Keys are boxed int codes and values are strings; the capacity of 128 only presizes the table
	/// and is no limit, and once filled it holds 95 entries.
	/// </summary>
	private static Hashtable hashTable = new Hashtable(128);

	/// <summary>
	/// Fills the table with every code-to-message pair. Hashtable.Add throws ArgumentException on a
	/// key already present, so this must run only on an empty table: a second call throws at the
	/// first key, 361001. getErroMessage keeps to this by calling it only when the table has no
	/// keys. Each TMLocalization.Get result is taken once here and kept; this class never fetches
	/// it again.
	/// </summary>
	public static void initValues()
	{
		Debug.Log("initValues()...");
		hashTable.Add(361001, TMLocalization.Get("STR_XITONGNEIBUCUOWU7106"));
		hashTable.Add(361002, TMLocalization.Get("STR_TUILIUDIZHISHENQING7107"));
		hashTable.Add(361003, TMLocalization.Get("STR_TUILIUDIZHIXUQI7108"));
		hashTable.Add(361004, TMLocalization.Get("STR_JIEMUKAIBOSHIBAI7109"));
		hashTable.Add(361005, TMLocalization.Get("STR_JIEMUJIESHUSHIBAI7110"));
		hashTable.Add(361006, TMLocalization.Get("STR_BUHEFA7111"));
		hashTable.Add(361007, TMLocalization.Get("STR_BUHEFA7112"));
		hashTable.Add(361008, TMLocalization.Get("STR_HUOQUDANGQIANJIEMU7113"));
		hashTable.Add(361009, TMLocalization.Get("STR_GAIJIEMUBUSHIDAI7114"));
		hashTable.Add(361010, TMLocalization.Get("STR_GAIJIEMUBUSHIZHENG7115"));
		hashTable.Add(361011, TMLocalization.Get("STR_CHAXUNYONGHUJIAOSE7116"));
		hashTable.Add(361012, TMLocalization.Get("STR_BUHEFA7117"));
		hashTable.Add(361013, TMLocalization.Get("STR_PINGTAITONGSHIZAIXIAN7118"));
		hashTable.Add(361014, TMLocalization.Get("STR_QINGQIUCHAOSHI7119"));
		hashTable.Add(361015, TMLocalization.Get("STR_CANSHUWUXIAO7120"));
		hashTable.Add(361016, TMLocalization.Get("STR_LAQUPEIZHISHIBAI7121"));
		hashTable.Add(361017, TMLocalization.Get("STR_WUXIAODEDENGLUTAI7122"));
		hashTable.Add(361018, TMLocalization.Get("STR_YONGHUQUANXIANBUZU7123"));
		hashTable.Add(361019, TMLocalization.Get("STR_BUZAIBAIMINGDAN7124"));
		hashTable.Add(1101, TMLocalization.Get("STR_WANGLUOZHUANGKUANGBUJIA7125"));
		hashTable.Add(1102, TMLocalization.Get("STR_WANGLUODUANLIANYIQI7126"));
		hashTable.Add(1103, TMLocalization.Get("STR_YINGBIANMAQIDONGSHI7127"));
		hashTable.Add(3001, TMLocalization.Get("STR_JIEXISHIBAIHUICHU7128"));
		hashTable.Add(3002, TMLocalization.Get("STR_FUWUQILIANJIESHI7129"));
		hashTable.Add(3003, TMLocalization.Get("STR_FUWUQIWOSHOUSHI7130"));
		hashTable.Add(-1301, TMLocalization.Get("STR_DAKAISHEXIANGTOUSHI7131"));
		hashTable.Add(-1302, TMLocalization.Get("STR_DAKAIMAIKEFENGSHI7132"));
		hashTable.Add(-1303, TMLocalization.Get("STR_SHIPINBIANMASHIBAI7133"));
		hashTable.Add(-1304, TMLocalization.Get("STR_YINPINBIANMASHIBAI7134"));
		hashTable.Add(-1305, TMLocalization.Get("STR_BUZHICHIDESHIPIN7135"));
		hashTable.Add(-1306, TMLocalization.Get("STR_BUZHICHIDEYINPIN484"));
		hashTable.Add(-1307, TMLocalization.Get("STR_WANGLUODUANLIANQIEJING7137"));
		// The small codes are not contiguous: 13 and 17 have no entry, so getErroMessage(13)
		// returns string.Empty.
		hashTable.Add(1, TMLocalization.Get("STR_MIMACUOWU7138"));
		hashTable.Add(2, TMLocalization.Get("STR_RoleManager_InputYanZhengMa"));
		hashTable.Add(3, TMLocalization.Get("STR_CHANGSHIJIANWEICAOZUO7139"));
		hashTable.Add(4, TMLocalization.Get("STR_QINGSHURUZHENGQUEYAN7140"));
		hashTable.Add(5, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(6, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(7, TMLocalization.Get("STR_ZHANGHAOYICHANGQINGDENG7142"));
		hashTable.Add(8, TMLocalization.Get("STR_WUFASHIBIEDEDI7143"));
		hashTable.Add(9, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(10, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(11, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(12, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(14, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(15, TMLocalization.Get("STR_MIMAYIGUOQIQING7145"));
		hashTable.Add(16, TMLocalization.Get("STR_CHANGSHIJIANWEICAOZUO7139"));
		hashTable.Add(18, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(32, TMLocalization.Get("STR_NINDEZHANGHAOCHANGQI485"));
		hashTable.Add(33, TMLocalization.Get("STR_NINDEZHANGHAOYOUYU486"));
		hashTable.Add(40, TMLocalization.Get("STR_NINDEZHANGHAOZANBEI487"));
		hashTable.Add(41, TMLocalization.Get("STR_NINDEHAOMAFUWU7149"));
		hashTable.Add(42, TMLocalization.Get("STR_NINDEZHANGHAOYISUO488"));
		hashTable.Add(43, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(44, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(48, TMLocalization.Get("STR_ZHANGHAOYICHANGQINGDENG7142"));
		hashTable.Add(113, TMLocalization.Get("STR_ZHANGHAOYICHANGQINGDENG7142"));
		hashTable.Add(128, TMLocalization.Get("STR_ZHANGHAOYICHANGQINGDENG7142"));
		hashTable.Add(129, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(154, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(130, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(131, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
		hashTable.Add(132, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(133, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(134, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
		hashTable.Add(160, TMLocalization.Get("STR_QINGSHURUDUANXINYAN7151"));
		hashTable.Add(161, TMLocalization.Get("STR_QINGSHURUDUANXINYAN7151"));
		hashTable.Add(162, TMLocalization.Get("STR_QINGSHURUDUANXINYAN7151"));
		hashTable.Add(163, TMLocalization.Get("STR_QINGSHURUDUANXINYAN7151"));
		// Code 901 stores a fixed English literal rather than a TMLocalization lookup, so its text
		// does not follow whatever TMLocalization returns for the other codes.
		hashTable.Add(901, "Quick verification mode does not support the operation");
        hashTable.Add(256, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(263, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(264, TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
        hashTable.Add(272, TMLocalization.Get("STR_MIMAPIAOJUDIUSHI7152"));
		hashTable.Add(513, TMLocalization.Get("STR_DANGQIANWANGLUOBUKE7153"));
        hashTable.Add(514, TMLocalization.Get("STR_WANGLUOCHAOSHIQINGSHAO7154"));
        hashTable.Add(515, TMLocalization.Get("STR_WANGLUOCHAOSHIQINGSHAO7154"));
        hashTable.Add(516, TMLocalization.Get("STR_DANGQIANWANGLUOBUKE7153"));
        hashTable.Add(517, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(518, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(519, TMLocalization.Get("STR_DANGQIANWANGLUOBUKE7153"));
        hashTable.Add(521, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(522, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(526, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(527, TMLocalization.Get("STR_WANGLUOFANMANGQINGSHAO7144"));
        hashTable.Add(528, TMLocalization.Get("STR_CAOZUOCHAOSHIQINGSHAO7155"));
        hashTable.Add(532, TMLocalization.Get("STR_WANGLUOLIANJIEBUKE7156"));
        hashTable.Add(1907, TMLocalization.Get("STR_MIMAYIXIUGAIQING7157"));
        hashTable.Add(4001, TMLocalization.Get("STR_GAIHAOMAYICHANGCUN7158"));
        hashTable.Add(4011, TMLocalization.Get("STR_GAIWANGLUOYICHANGQING7159"));
        hashTable.Add(4021, TMLocalization.Get("STR_GAIBANBENYICHANGQING7160"));
        hashTable.Add(4031, TMLocalization.Get("STR_GAICAOZUOYIGUOQI7161"));
        // Code 583 is present but maps to string.Empty, so ContainsKey succeeds yet the result
        // equals the one for an unknown code.
        hashTable.Add(583, string.Empty);
        hashTable.Add(585, TMLocalization.Get("STR_DENGLUTAIYICHANGQING7162"));
        hashTable.Add(601, TMLocalization.Get("STR_JIEBAOSHIBAI7163"));
	}

	/// <summary>
	/// Returns the stored message for errorCode, or string.Empty when the code has no entry.
	/// Example: a first call getErroMessage(1102) sees zero keys, runs initValues, finds 1102, logs
	/// its message and returns it; a later getErroMessage(13) skips the fill and returns
	/// string.Empty.
	/// </summary>
	public static string getErroMessage(int errorCode)
	{
		// An empty table means initValues has not run yet; the check also keeps it from running
		// twice, which would throw on the duplicate keys.
		if (hashTable.Keys.Count == 0)
		{
			initValues();
		}
		if (hashTable.ContainsKey(errorCode))
		{
			// The stored value is already a string, so ToString returns it unchanged, both for the
			// log and for the result.
			Debug.Log(hashTable[errorCode].ToString());
			return hashTable[errorCode].ToString();
		}
		return string.Empty;
	}
}
