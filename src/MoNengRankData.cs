/*
 * Data holder: myId, myTotalAttack and a list of AngelTempleRankMini ranking rows.
 */
using System.Collections.Generic;
public class MoNengRankData
{
	public int myId;

	public long myTotalAttack;

	public List<AngelTempleRankMini> rankItemList;
}
