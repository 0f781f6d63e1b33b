/*
 * Fills mNetCommandCallbacks, the PlayZone table that maps numeric server message ids to the
 * routines that take each incoming message's MUSocketConnectEventArgs. Most routines are
 * PlayZone's own members, defined in its other partial files. The rest are reached through other
 * type names, and for two ids through GodHeadManager.Instance. Registration is one long run of
 * Dictionary.Add calls, so the table is complete only if every call succeeds. Code that dispatches
 * messages reads this field, so it sees only what the latest call of this method stored.
 */
using System.Collections.Generic;
using System;
using AldaRix.GameEngine.Network;

public partial class PlayZone
{
	/// <summary>
	/// Builds the table that maps each numeric server message id to the routine that handles it.
	/// Each call allocates a fresh dictionary, so anything registered earlier in the previous table
	/// is dropped rather than merged.
	/// </summary>
	protected void InitNetCommandCallbacks()
	{
		// The table is replaced rather than cleared, so code still holding the old dictionary
		// keeps reading the old mappings. Keys are the raw message ids and values take the socket
		// event arguments of the incoming message.
		mNetCommandCallbacks = new Dictionary<int, Action<MUSocketConnectEventArgs>>();
		// Dictionary.Add throws ArgumentException on a duplicate key. Every id below must
		// therefore appear exactly once. A repeated id aborts this method at that line and leaves
		// every later id unregistered.
		mNetCommandCallbacks.Add(86, this.INIT_GAMERespond);
		// Ids 85, 831 and 832 each get their own handler even though all three names share the
		// SYNC_TIME stem. A change to one of these payloads therefore touches only the handler
		// under that id.
		mNetCommandCallbacks.Add(85, this.SYNC_TIMERespond);
		mNetCommandCallbacks.Add(831, this.SYNC_TIME_BY_CLIENTRespond);
		mNetCommandCallbacks.Add(832, this.SYNC_TIME_BY_ServerRespond);
		// Ids are registered in no particular numeric order. Lookup is by key, so the order of
		// these lines does not change which handler runs.
		mNetCommandCallbacks.Add(96, this.PLAY_GAMERespond);
		// Each entry converts a method group to Action<MUSocketConnectEventArgs>. Every handler
		// here must therefore take one MUSocketConnectEventArgs and return void. A handler with
		// any other signature stops the file compiling; it does not fail at run time.
		mNetCommandCallbacks.Add(93, this.MOVEENDRespond);
		mNetCommandCallbacks.Add(412, this.STOPMOVERespond);
		// Ids 114 and 115 go to OTHER_ROLERespond and OTHER_ROLE_DATARespond. Both have the same
		// delegate type, so swapping their ids would still compile. The mistake would only show
		// when a message reaches the wrong parser.
		mNetCommandCallbacks.Add(114, this.OTHER_ROLERespond);
		mNetCommandCallbacks.Add(115, this.OTHER_ROLE_DATARespond);
		// Every this.-qualified entry uses the current PlayZone as the delegate target. The
		// dictionary therefore keeps this object reachable for as long as the table is referenced.
		// Each such handler always acts on the instance that ran this method.
		mNetCommandCallbacks.Add(104, this.REALIVERespond);
		mNetCommandCallbacks.Add(107, this.SYSTEM_MONSTERRespond);
		mNetCommandCallbacks.Add(1937, this.MonsterAttackerChangeRespond);
		mNetCommandCallbacks.Add(106, this.CLICKONRespond);
		// Id 1500 sits among ids near one hundred. The int key takes any value, so ids from 27 up
		// past 30000 share one table with no range mapping.
		mNetCommandCallbacks.Add(1500, this.CMD_SPR_FLUASH_FUNC_PREVIEWRespond);
		mNetCommandCallbacks.Add(414, this.EXCUTENPCLUATALKRespond);
		mNetCommandCallbacks.Add(415, this.EXCUTENPCLUAFUNCTIONRespond);
		mNetCommandCallbacks.Add(110, this.NEWTASKRespond);
		mNetCommandCallbacks.Add(108, this.MAPCHANGERespond);
		// Ids 514, 515 and 516 share one handler, which then has to tell the three apart from the
		// event arguments if their payloads differ.
		mNetCommandCallbacks.Add(514, this.EXECUTEPROPADDPOINTRespond);
		// A handler may appear under several ids, but an id may not appear twice. When moving a
		// line, check the id rather than the handler name.
		mNetCommandCallbacks.Add(515, this.EXECUTEPROPADDPOINTRespond);
		mNetCommandCallbacks.Add(516, this.EXECUTEPROPADDPOINTRespond);
		// GETATTRIB2Respond under 111 and GETOTHERATTRIBRespond under 164 are different methods.
		// Searching by the ATTRIB stem alone can land on the wrong one.
		mNetCommandCallbacks.Add(111, this.GETATTRIB2Respond);
		mNetCommandCallbacks.Add(444, this.SETSYSTEMOPENPARAMSRespond);
		mNetCommandCallbacks.Add(443, this.FETCHZUANHUANGAWARDRespond);
		mNetCommandCallbacks.Add(433, this.FETCHVIPONCEAWARDRespond);
		mNetCommandCallbacks.Add(112, this.LEAVERespond);
		// OBJECTSLEAVERespond under 699 is separate from LEAVERespond under 112, so editing one
		// leaves the other unchanged.
		mNetCommandCallbacks.Add(699, this.OBJECTSLEAVERespond);
		// Ids 123 and 874 both go to the same buy handler, so a change to its parsing affects both
		// messages.
		mNetCommandCallbacks.Add(123, this.NPC_BUYRespond);
		mNetCommandCallbacks.Add(874, this.NPC_BUYRespond);
		mNetCommandCallbacks.Add(440, this.CHANGEPETAITYPERespond);
		mNetCommandCallbacks.Add(124, this.NPC_SALEOUTRespond);
		mNetCommandCallbacks.Add(126, this.MOD_GOODSRespond);
		mNetCommandCallbacks.Add(137, this.CHGCODERespond);
		mNetCommandCallbacks.Add(138, this.MONEYCHANGERespond);
		mNetCommandCallbacks.Add(139, this.MODTASKRespond);
		mNetCommandCallbacks.Add(140, this.COMPTASKRespond);
		mNetCommandCallbacks.Add(1601, this.GETDAILYTASKREWARDRespond);
		mNetCommandCallbacks.Add(1602, this.PROCESSAREAEVENTRespond);
		// PLAYBOSSANIMATIONRespond is also registered under 640 further down, so ids 14006 and 640
		// run the same routine. Any difference between their payloads has to be handled inside it.
		mNetCommandCallbacks.Add(14006, this.PLAYBOSSANIMATIONRespond);
		mNetCommandCallbacks.Add(1600, this.UPDATEMERLINBOOKRespond);
		mNetCommandCallbacks.Add(730, this.HOLD_QINGGONGYANRespond);
		mNetCommandCallbacks.Add(731, this.GET_QINGGONGYANRespond);
		mNetCommandCallbacks.Add(732, this.JOIN_QINGGONGYANRespond);
		mNetCommandCallbacks.Add(733, this.IFQINGGONGYANOPENRespond);
		mNetCommandCallbacks.Add(734, this.SHOWEATTIPSINFORespond);
		mNetCommandCallbacks.Add(735, this.CMD_SPR_LUOLANCHENGZHAN_TIPS_Respond);
		mNetCommandCallbacks.Add(740, this.GETDAMONGOODSLISTRespond);
		// ADD_GOODSRespond under 125 is registered after the 700s, away from 124 and 126. Find
		// related goods entries by searching for their ids, not by reading nearby lines.
		mNetCommandCallbacks.Add(125, this.ADD_GOODSRespond);
		mNetCommandCallbacks.Add(141, this.EXPCHANGERespond);
		mNetCommandCallbacks.Add(142, this.GETFRIENDSRespond);
		mNetCommandCallbacks.Add(143, this.ADDFRIENDRespond);
		mNetCommandCallbacks.Add(144, this.REMOVEFRIENDRespond);
		// FriendDataRespond under 1907, GETFRIENDSRespond under 142 and AddFriendApplyRespond
		// under 557 are three different routines. Each id reaches only its own.
		mNetCommandCallbacks.Add(1907, this.FriendDataRespond);
		mNetCommandCallbacks.Add(557, this.AddFriendApplyRespond);
		mNetCommandCallbacks.Add(145, this.NEWGOODSPACKRespond);
		mNetCommandCallbacks.Add(146, this.DELGOODSPACKRespond);
		mNetCommandCallbacks.Add(147, this.CLICKONGOODSPACKRespond);
		mNetCommandCallbacks.Add(148, this.GETTHINGRespond);
		mNetCommandCallbacks.Add(149, this.CHGPKMODERespond);
		// The handlers for 1460 and 1461 lack the Respond suffix that most entries use. The
		// delegate binds by exact method name and signature, so the suffix means nothing to the
		// table.
		mNetCommandCallbacks.Add(1460, this.CMDSPRTEMPCAMP);
		mNetCommandCallbacks.Add(1461, this.CMDSPRENMITYIDS);
		mNetCommandCallbacks.Add(150, this.CHGPKVALRespond);
		mNetCommandCallbacks.Add(151, this.UPDATENPCSTATERespond);
		mNetCommandCallbacks.Add(153, this.GETNEWTASKDATARespond);
		mNetCommandCallbacks.Add(154, this.ABANDONTASKRespond);
		// ZhanMengRiChangTaskFenXiangList takes 1436 here. The neighbouring ids 1435, 1437 and
		// 1438 are registered much further down, so the run cannot be read from one place.
		mNetCommandCallbacks.Add(1436, this.ZhanMengRiChangTaskFenXiangList);
		mNetCommandCallbacks.Add(158, this.CHATRespond);
		mNetCommandCallbacks.Add(895, this.CLEARCHATTALKRespond);
		// Some lines omit "this."; for an instance method the delegate still binds to the current
		// object, so behaviour is the same.
		mNetCommandCallbacks.Add(14990, GVOICE_SCENE_DATARespond);
		// Ids 14990 and 14991 sit in the middle of the low-id block but each has a distinct
		// handler. The 14xxx ids are scattered across this method.
		mNetCommandCallbacks.Add(14991, GVOICE_GET_PRIORITYSRespond);
		mNetCommandCallbacks.Add(159, this.USEGOODSRespond);
		mNetCommandCallbacks.Add(160, this.CHANGEPOSRespond);
		mNetCommandCallbacks.Add(161, this.NOTIFYCHGMAPRespond);
		mNetCommandCallbacks.Add(162, this.FORGERespond);
		mNetCommandCallbacks.Add(452, this.ZAJINDANRespond);
		mNetCommandCallbacks.Add(453, this.QUERYZAJINDANHISTORYRespond);
		mNetCommandCallbacks.Add(454, this.QUERYSELFZAJINDANHISTORYRespond);
		mNetCommandCallbacks.Add(507, this.QUERYYUEDUCHOUJIANGINFORespond);
		// Ids 504 to 507 are added in the order 507, 506, 504, 505. Lookup ignores that order.
		// Order matters only in deciding which lines have already run if an Add further on throws.
		mNetCommandCallbacks.Add(506, this.EXECUTEYUEDUCHOUJIANGRespond);
		mNetCommandCallbacks.Add(504, this.QUERYYUEDUCHOUJIANGHISTORYRespond);
		mNetCommandCallbacks.Add(505, this.QUERYSELFQUERYYUEDUCHOUJIANGHISTORYRespond);
		mNetCommandCallbacks.Add(510, this.EXECUTECHANGELIFERespond);
		mNetCommandCallbacks.Add(509, this.EXECUTECHANGEOCCUPATIONRespond);
		mNetCommandCallbacks.Add(508, this.EXECUTEHUNQIEXCHANGERespond);
		mNetCommandCallbacks.Add(363, this.SUBFORGERespond);
		mNetCommandCallbacks.Add(163, this.ENCHANCERespond);
		mNetCommandCallbacks.Add(164, this.GETOTHERATTRIBRespond);
		mNetCommandCallbacks.Add(166, this.REMOVE_COOLDOWNRespond);
		mNetCommandCallbacks.Add(127, this.MERGE_GOODSRespond);
		mNetCommandCallbacks.Add(442, this.MALLQIANGGOUBUYGOODSRespond);
		// MALL_BUYRespond under 167, YINLIANG_BUYRespond under 168 and MALLQIANGGOUBUYGOODSRespond
		// under 442 are three separate routines. A change to one purchase reply does not reach the
		// other two.
		mNetCommandCallbacks.Add(167, this.MALL_BUYRespond);
		mNetCommandCallbacks.Add(168, this.YINLIANG_BUYRespond);
		// The change handlers under 169, 170, 398 and the 19xx ids around here are one per name,
		// with none shared. A new change message needs its own id and its own line.
		mNetCommandCallbacks.Add(169, this.USERMONEYCHANGERespond);
		mNetCommandCallbacks.Add(170, this.USERYINLIANGCHANGERespond);
		mNetCommandCallbacks.Add(1953, this.ChangeRoleBangHuiLvRespond);
		mNetCommandCallbacks.Add(1923, this.USEZHANHUNCHANGERespond);
		mNetCommandCallbacks.Add(1924, this.USESPRITEMONEYCHANGERespond);
		mNetCommandCallbacks.Add(1925, this.USEBRAVEMONEYCHANGERespond);
		mNetCommandCallbacks.Add(1653, this.USEBRAVEBATTLEMONEYCHANGERespond);
		mNetCommandCallbacks.Add(1941, this.USERBATTLEMONEYCHANGE);
		mNetCommandCallbacks.Add(1955, this.HUNJINGMONEY_CHANGERespond);
		mNetCommandCallbacks.Add(1956, this.GULID_HELPERespond);
		// 1956, 1957 and 1958 are consecutive ids, but their handlers follow unrelated naming
		// patterns. Renaming any of these methods means editing this line too, or the file no
		// longer compiles.
		mNetCommandCallbacks.Add(1957, this.CancelGuide_HelpResopnd);
		mNetCommandCallbacks.Add(1958, this.HandleShengYuanHelp);
		mNetCommandCallbacks.Add(398, this.USERGOLDCHANGERespond);
		mNetCommandCallbacks.Add(171, this.GOODSEXCHANGERespond);
		mNetCommandCallbacks.Add(172, this.EXCHANGEDATARespond);
		mNetCommandCallbacks.Add(173, this.MOVEGOODSDATARespond);
		mNetCommandCallbacks.Add(174, this.GOODSSTALLRespond);
		mNetCommandCallbacks.Add(175, this.STALLDATARespond);
		mNetCommandCallbacks.Add(176, this.STALLNAMERespond);
		// Ids 623, 624, 626 and 627 are interleaved with 179 here. LISTCOPYTEAMSRespond under 621
		// appears further down beside the other list handlers, so the copy-team ids are not all in
		// one block.
		mNetCommandCallbacks.Add(623, this.COPYTEAMDATARespond);
		mNetCommandCallbacks.Add(179, this.TEAMIDRespond);
		mNetCommandCallbacks.Add(624, this.COPYTEAMSTATERespond);
		mNetCommandCallbacks.Add(626, this.LISTCOPYTEAMDATARespond);
		mNetCommandCallbacks.Add(627, this.COPYTEAMDAMAGEINFORespond);
		mNetCommandCallbacks.Add(648, this.BATTLE_SCORE_LISTRespond);
		mNetCommandCallbacks.Add(180, this.BATTLERespond);
		mNetCommandCallbacks.Add(416, this.ARENABATTLERespond);
		mNetCommandCallbacks.Add(182, this.DEADRespond);
		mNetCommandCallbacks.Add(183, this.AUTOFIGHTRespond);
		mNetCommandCallbacks.Add(195, this.NOTIFYMSGRespond);
		mNetCommandCallbacks.Add(196, this.QUERYIDBYNAMERespond);
		mNetCommandCallbacks.Add(198, this.ADDPETRespond);
		mNetCommandCallbacks.Add(201, this.GETPETLISTRespond);
		mNetCommandCallbacks.Add(203, this.MODPETRespond);
		mNetCommandCallbacks.Add(205, this.GETGOODSLISTBYSITERespond);
		// GETJINDANGOODSLISTRespond under 451 and RESETJINDANBAGRespond under 450, registered
		// further down, are separate entries for adjacent ids.
		mNetCommandCallbacks.Add(451, this.GETJINDANGOODSLISTRespond);
		// Ids 10226 and 10228 share a handler.
		mNetCommandCallbacks.Add(10226, this.GETZHONGSHEN_GOODSLISTRespond);
		mNetCommandCallbacks.Add(10228, this.GETZHONGSHEN_GOODSLISTRespond);
		// Ids 10234, 10229 and 10230 go to three handlers without the Respond suffix. They fall
		// inside the 10224 to 10238 range that the later Thearchy entries also use.
		mNetCommandCallbacks.Add(10234, this.GODTREASURE_SHOP_INFO);
		mNetCommandCallbacks.Add(10229, this.GODTREASURE_EXCHANGE_TIMES);
		mNetCommandCallbacks.Add(10230, this.GODTREASURE_EXCHANGE_ITEM);
		// GET_PET_LISTRespond under 750 and GETPETLISTRespond under 201 are different methods
		// whose names differ only by underscores. Check the id before editing either one.
		mNetCommandCallbacks.Add(750, this.GET_PET_LISTRespond);
		mNetCommandCallbacks.Add(206, this.GETLINEINFORespond);
		mNetCommandCallbacks.Add(193, this.UPDATEINTERPOWERRespond);

		mNetCommandCallbacks.Add(132, this.GET_MERGENEWGOODSRespond);
		mNetCommandCallbacks.Add(210, this.LOADALREADYRespond);
		mNetCommandCallbacks.Add(152, this.NPCSTATELISTRespond);
		mNetCommandCallbacks.Add(211, this.BULLETINMSGRespond);
		mNetCommandCallbacks.Add(212, this.GMAUTHRespond);
		mNetCommandCallbacks.Add(213, this.EQUIPUPGRADERespond);

		mNetCommandCallbacks.Add(214, this.ENCHASEJEWELRespond);
		// Ids 217 to 220 are added in numeric order, and each is bound to its own PlayZone
		// handler.
		mNetCommandCallbacks.Add(217, this.UPSKILLLEVELRespond);
		mNetCommandCallbacks.Add(218, this.ADD_SKILLRespond);
		mNetCommandCallbacks.Add(219, this.ACTIVE_SKILLRespond);
		mNetCommandCallbacks.Add(220, this.ACTIVE_TALENTRespond);


		// Market ids 222, 223, 226 and 227 have counterparts with a 2 in the handler name under
		// 655, 656, 659 and 660. The paired ids use separate handlers, so their payloads can
		// differ without either breaking the other.
		mNetCommandCallbacks.Add(222, this.SALEGOODSRespond);
		mNetCommandCallbacks.Add(655, this.SALEGOODS2Respond);
		mNetCommandCallbacks.Add(223, this.SELFSALEGOODSLISTRespond);
		mNetCommandCallbacks.Add(656, this.SELFSALEGOODSLIST2Respond);
		mNetCommandCallbacks.Add(224, this.OTHERSALEGOODSLISTRespond);
		mNetCommandCallbacks.Add(225, this.MARKETROLELISTRespond);
		mNetCommandCallbacks.Add(226, this.MARKETGOODSLISTRespond);
		mNetCommandCallbacks.Add(659, this.MARKETGOODSLIST2Respond);
		mNetCommandCallbacks.Add(227, this.MARKETBUYGOODSRespond);
		mNetCommandCallbacks.Add(660, this.MARKETBUYGOODS2Respond);
		mNetCommandCallbacks.Add(671, this.UPGRADE_CHENGJIURespond);
		mNetCommandCallbacks.Add(228, this.MODDEFSKILLIDRespond);
		mNetCommandCallbacks.Add(229, this.MODAUTODRINKRespond);
		mNetCommandCallbacks.Add(230, this.PLAYDECORespond);
		// BUFFERDATARespond under 231 and NOTIFYOTHERBUFFERDATARespond under 677 are separate. The
		// NewBuffManager entries 1455 to 1459 further down are bound through another type.
		mNetCommandCallbacks.Add(231, this.BUFFERDATARespond);
		mNetCommandCallbacks.Add(677, this.NOTIFYOTHERBUFFERDATARespond);
		mNetCommandCallbacks.Add(232, this.RUNTOMAPRespond);
		mNetCommandCallbacks.Add(233, this.SEARCHROLESRespond);
		mNetCommandCallbacks.Add(311, this.SEARCHROLESFROMDBRespond);
		mNetCommandCallbacks.Add(234, this.LISTROLESRespond);
		mNetCommandCallbacks.Add(235, this.LISTTEAMSRespond);
		mNetCommandCallbacks.Add(621, this.LISTCOPYTEAMSRespond);
		// RESETBAGRespond under 236, RESETPORTABLEBAGRespond under 243, RESETJINDANBAGRespond
		// under 450, RESET_PETBAGRespond under 754 and RESET_EHRTSBAGRespond under 725 are all
		// distinct. The bag block near the end adds CMD_SPR_BAG_RESETRespond under 17219.
		mNetCommandCallbacks.Add(236, this.RESETBAGRespond);
		mNetCommandCallbacks.Add(411, this.EXTBAGNUMBYYUANBAORespond);
		mNetCommandCallbacks.Add(237, this.DAILYTASKDATARespond);
		mNetCommandCallbacks.Add(239, this.CHGNUMSKILLIDRespond);
		mNetCommandCallbacks.Add(242, this.PORTABLEBAGDATARespond);
		mNetCommandCallbacks.Add(243, this.RESETPORTABLEBAGRespond);
		mNetCommandCallbacks.Add(450, this.RESETJINDANBAGRespond);
		mNetCommandCallbacks.Add(754, this.RESET_PETBAGRespond);
		mNetCommandCallbacks.Add(362, this.EXECWABAOBYYAOSHIRespond);
		mNetCommandCallbacks.Add(246, this.GETHUODONGDATARespond);
		mNetCommandCallbacks.Add(247, this.GETWLOGINGIFTRespond);
		mNetCommandCallbacks.Add(456, this.GETLIMITTIMELOGINGIFTRespond);
		mNetCommandCallbacks.Add(249, this.GETMTIMEGIFTRespond);
		mNetCommandCallbacks.Add(248, this.GETNEWSTEPGIFTRespond);
		mNetCommandCallbacks.Add(250, this.GETBIGGIFTRespond);
		mNetCommandCallbacks.Add(251, this.GETSONGLIGIFTRespond);
		mNetCommandCallbacks.Add(880, this.GIFTDUIHUANRespond);
		mNetCommandCallbacks.Add(252, this.CHGHUODONGIDRespond);
		// FUBENDATARespond under 253 and FUBENALLDATARespond under 897 are separate. So are
		// QUERYFUBENINFORespond under 523 and QUERYFUBENINFO under 875, which lacks the suffix.
		// The id alone decides which one runs.
		mNetCommandCallbacks.Add(253, this.FUBENDATARespond);
		mNetCommandCallbacks.Add(897, this.FUBENALLDATARespond);
		mNetCommandCallbacks.Add(254, this.ENTERFUBENRespond);
		mNetCommandCallbacks.Add(527, this.REFURBISHTASKSTARLEVELRespond);
		mNetCommandCallbacks.Add(528, this.COMPLETEDAILYCIRCLETASKFORONCECLICKRespond);
		mNetCommandCallbacks.Add(529, this.ADMIREDPLAYERRespond);
		mNetCommandCallbacks.Add(530, this.QUERYBLOODCASTLEINFORespond);
		mNetCommandCallbacks.Add(536, this.QUERYDAIMONSQUAREINFORespond);
		mNetCommandCallbacks.Add(535, this.QUERYCAMPBATTLEINFORespond);
		mNetCommandCallbacks.Add(255, this.NOTIFYENTERFUBENRespond);
		mNetCommandCallbacks.Add(521, this.FUBENCLEANOUTRespond);
		mNetCommandCallbacks.Add(266, this.GETFUBENHISTDATARespond);
		mNetCommandCallbacks.Add(267, this.GETFUBENBEGININFORespond);
		mNetCommandCallbacks.Add(268, this.COPYMAPMONSTERSNUMRespond);
		mNetCommandCallbacks.Add(269, this.FINDMONSTERRespond);
		mNetCommandCallbacks.Add(259, this.CHGPURPLENAMERespond);
		mNetCommandCallbacks.Add(260, this.CHGLIANZHANRespond);
		mNetCommandCallbacks.Add(261, this.GETROLEDAILYDATARespond);
		mNetCommandCallbacks.Add(262, this.GETBOSSINFODICTRespond);
		mNetCommandCallbacks.Add(263, this.GETPAIHANGLISTRespond);
		// Ids 513 and 854 both have role-using-goods names but separate handlers, so a message
		// under 854 never reaches GETROLEUSINGGOODSDATALISTRespond.
		mNetCommandCallbacks.Add(513, this.GETROLEUSINGGOODSDATALISTRespond);
		mNetCommandCallbacks.Add(854, this.CMD_SPR_GET_ZONE_ROLEUSINGGOODSDATALIST_REQRespond);
		mNetCommandCallbacks.Add(281, this.NOTIFYENDCHONGXUERespond);
		mNetCommandCallbacks.Add(420, this.NOTIFYOPENWINDOWRespond);
		mNetCommandCallbacks.Add(283, this.BATTLEKILLEDNUMRespond);
		mNetCommandCallbacks.Add(422, this.FETCHCHENGJIUAWARDRespond);
		mNetCommandCallbacks.Add(417, this.ARENABATTLEKILLEDNUMRespond);
		mNetCommandCallbacks.Add(284, this.CHGBATTLENAMEINFORespond);
		mNetCommandCallbacks.Add(285, this.NOFITYPOPUPWINRespond);
		mNetCommandCallbacks.Add(286, this.NOTIFYBATTLEROLEINFORespond);
		mNetCommandCallbacks.Add(287, this.NOTIFYBATTLEENDINFORespond);
		mNetCommandCallbacks.Add(288, this.GETCHONGZHIJIFENRespond);
		mNetCommandCallbacks.Add(289, this.NOTIFYTEAMCHGLEVELRespond);
		mNetCommandCallbacks.Add(675, this.NOTIFYTEAMCHGZHANLIRespond);
		mNetCommandCallbacks.Add(674, this.PUSH_VERSIONRespond);
		// The BLOODCASTLE entries cover 518 to 534, plus 546 and BLOODCASTLBossRespond under 1506.
		// All are bound with this., so they act on this PlayZone.
		mNetCommandCallbacks.Add(532, this.BLOODCASTLEPREPAREFIGHTRespond);
		mNetCommandCallbacks.Add(1506, this.BLOODCASTLBossRespond);
		mNetCommandCallbacks.Add(518, this.BLOODCASTLEBEGINFIGHTRespond);
		mNetCommandCallbacks.Add(519, this.BLOODCASTLEKILLMONSTERAHASDONERespond);
		mNetCommandCallbacks.Add(520, this.BLOODCASTLEENDFIGHTRespond);
		mNetCommandCallbacks.Add(533, this.BLOODCASTLECOMBATPOINTRespond);
		mNetCommandCallbacks.Add(534, this.BLOODCASTLEKILLMONSTERSTATUSRespond);
		mNetCommandCallbacks.Add(537, this.QUERYDAIMONSQUARETIMERINFORespond);
		mNetCommandCallbacks.Add(538, this.QUERYDAIMONSQUAREMONSTERWAVEANDPOINTRINFORespond);
		mNetCommandCallbacks.Add(539, this.DAIMONSQUAREENDFIGHTRespond);
		mNetCommandCallbacks.Add(523, this.QUERYFUBENINFORespond);
		mNetCommandCallbacks.Add(522, this.FUBENPASSNOTIFYRespond);
		mNetCommandCallbacks.Add(293, this.UPDATEALLTHINGINDEXSRespond);
		mNetCommandCallbacks.Add(294, this.CHGHALFYINLIANGPERIODRespond);
		// BANGHUI and BH entries are spread through this method: here from 295 to 330, later from
		// 1402 to 1495, and at 3225. Before changing a guild message, search for its id.
		mNetCommandCallbacks.Add(295, this.GETBANGHUILISTRespond);
		mNetCommandCallbacks.Add(296, this.CREATEBANGHUIRespond);
		mNetCommandCallbacks.Add(297, this.CHGBANGHUIINFORespond);
		mNetCommandCallbacks.Add(298, this.QUERYBANGHUIDETAILRespond);
		mNetCommandCallbacks.Add(300, this.GETBHMEMBERDATALISTRespond);
		mNetCommandCallbacks.Add(309, this.CHGBHMEMBERZHIWURespond);
		mNetCommandCallbacks.Add(299, this.UPDATEBANGHUIBULLETINRespond);
		mNetCommandCallbacks.Add(310, this.CHGBHMEMBERCHENGHAORespond);
		mNetCommandCallbacks.Add(304, this.REMOVEBHMEMBERRespond);
		mNetCommandCallbacks.Add(305, this.QUITFROMBANGHUIRespond);
		mNetCommandCallbacks.Add(306, this.DESTROYBANGHUIRespond);
		mNetCommandCallbacks.Add(302, this.APPLYTOBHMEMBERRespond);
		mNetCommandCallbacks.Add(308, this.INVITETOBANGHUIRespond);
		// VIPDAILYDATARespond under 390 and USEVIPDAILYPRIORITYRespond under 391 sit inside the
		// guild run but have nothing to do with its entries. VIP-named handlers also appear under
		// 433, 558, 594 to 596 and 884.
		mNetCommandCallbacks.Add(390, this.VIPDAILYDATARespond);
		mNetCommandCallbacks.Add(391, this.USEVIPDAILYPRIORITYRespond);
		mNetCommandCallbacks.Add(314, this.GETBANGGONGHISTRespond);
		mNetCommandCallbacks.Add(317, this.BANGGONGCHANGERespond);
		mNetCommandCallbacks.Add(315, this.DONATEBGMONEYRespond);
		mNetCommandCallbacks.Add(316, this.DONATEBGGOODSRespond);
		mNetCommandCallbacks.Add(318, this.GETBANGQIINFORespond);
		mNetCommandCallbacks.Add(322, this.NEWJUNQIRespond);
		mNetCommandCallbacks.Add(323, this.DELJUNQIRespond);
		mNetCommandCallbacks.Add(321, this.CHGJUNQILIFEVRespond);
		mNetCommandCallbacks.Add(324, this.LINGDIFORBHRespond);
		mNetCommandCallbacks.Add(428, this.ROLEPARAMSCHANGERespond);
		mNetCommandCallbacks.Add(326, this.GETBHLINGDIINFODICTBYBHIDRespond);
		mNetCommandCallbacks.Add(421, this.CHENGJIUDATARespond);
		// ChangeOneAchievement under 1647 and CHENGJIUDATARespond under 421 are separate entries.
		// FETCHCHENGJIUAWARDRespond under 422 and UPGRADE_CHENGJIURespond under 671 are two more.
		mNetCommandCallbacks.Add(1647, this.ChangeOneAchievement);
		mNetCommandCallbacks.Add(441, this.FETCHMALLDATARespond);
		mNetCommandCallbacks.Add(479, this.FACTIVITIESDATARespond);

		mNetCommandCallbacks.Add(327, this.SETLINGDITAXRespond);
		mNetCommandCallbacks.Add(328, this.TAKELINGDITAXMONEYRespond);
		mNetCommandCallbacks.Add(329, this.GETHUANGDIBHINFORespond);
		mNetCommandCallbacks.Add(330, this.NOTIFYBHZHIWURespond);

		mNetCommandCallbacks.Add(373, this.QUERYINPUTFANLIRespond);
		mNetCommandCallbacks.Add(374, this.QUERYINPUTJIASONGRespond);
		mNetCommandCallbacks.Add(380, this.QUERYAWARDHISTRespond);
		mNetCommandCallbacks.Add(389, this.FETCHACTIVITYAWARDRespond);
		mNetCommandCallbacks.Add(17300, this.NewZoneTimeRespond);
		mNetCommandCallbacks.Add(375, this.QUERYINPUTKINGRespond);
		mNetCommandCallbacks.Add(376, this.QUERYLEVELKINGRespond);
		mNetCommandCallbacks.Add(377, this.QUERYEQUIPKINGRespond);
		mNetCommandCallbacks.Add(378, this.QUERYHORSEKINGRespond);
		mNetCommandCallbacks.Add(339, this.QUICKEQUIPENHANCERespond);
		mNetCommandCallbacks.Add(631, this.QUERYUPLEVELMADMANRespond);
		mNetCommandCallbacks.Add(632, this.QUERYNEWZONEACTIVERespond);
		mNetCommandCallbacks.Add(633, this.QUERYUPLEVELGIFTINFORespond);
		mNetCommandCallbacks.Add(1945, this.QUERYZHANLIGIFTINFORespond);
		mNetCommandCallbacks.Add(1946, this.QUERYZHANLIGETGIFTINFORespond);
		// RefreshWuZiCaiJiState under 1947 and GetWuZiCaiJiCanJieQu under 1948 are ten lines apart
		// here, even though their ids are adjacent.
		mNetCommandCallbacks.Add(1947, this.RefreshWuZiCaiJiState);
		mNetCommandCallbacks.Add(1435, this.ZhanMengTaskFenXiangRespond);
		mNetCommandCallbacks.Add(1437, this.ZhanMengTaskLingQuFenXiang);
		mNetCommandCallbacks.Add(1438, this.ClearZhanMengTaskFenXiang);
		// The six entries 15079 to 15084 form one consecutive run added in order. Each has its own
		// PlayZone handler, and none uses the Respond suffix.
		mNetCommandCallbacks.Add(15079, this.InitShenYuanShangJinTask);
		mNetCommandCallbacks.Add(15080, this.RefreshSYSJTask);
		mNetCommandCallbacks.Add(15081, this.GetSYSJTaskData);
		mNetCommandCallbacks.Add(15082, this.GiveUpSYSJTask);
		mNetCommandCallbacks.Add(15083, this.GetSYSJTaskAward);
		mNetCommandCallbacks.Add(15084, this.UpdateSYSJTaskInfo);
		mNetCommandCallbacks.Add(1948, this.GetWuZiCaiJiCanJieQu);
		mNetCommandCallbacks.Add(634, this.GETUPLEVELGIFTAWARDRespond);
		mNetCommandCallbacks.Add(630, this.GETNEWZONEACTIVEAWARDRespond);
		mNetCommandCallbacks.Add(340, this.QUICKEQUIPFORGERespond);
		mNetCommandCallbacks.Add(354, this.TASKTRANSPORTRespond);
		mNetCommandCallbacks.Add(455, this.GETWANGCHENGMAPINFORespond);
		mNetCommandCallbacks.Add(355, this.SPT_LINGLIGUANZHURespond);
		mNetCommandCallbacks.Add(356, this.GETGOODSBYDBIDRespond);
		mNetCommandCallbacks.Add(357, this.QUICKCOMPLETETASKRespond);
		mNetCommandCallbacks.Add(358, this.QUERYCHONGZHIMONEYRespond);
		mNetCommandCallbacks.Add(359, this.GETFIRSTCHONGZHIDALIRespond);
		mNetCommandCallbacks.Add(460, this.GETDAYCHONGZHIDALIRespond);
		mNetCommandCallbacks.Add(360, this.NOTIFYBATTLESIDERespond);
		// NEWNPCRespond and DELNPCRespond under 407 and 408 form a pair with two handlers. The
		// same pattern holds for DECO under 424 and 425, JUNQI under 322 and 323, FAKEROLE under
		// 590 and 591, and STATUEROLE under 847 and 848.
		mNetCommandCallbacks.Add(407, this.NEWNPCRespond);
		mNetCommandCallbacks.Add(408, this.DELNPCRespond);
		mNetCommandCallbacks.Add(410, this.SUBMONEYRespond);
		mNetCommandCallbacks.Add(361, this.NOTIFYBATTLEAWARDRespond);
		mNetCommandCallbacks.Add(118, this.POSITIONRespond);
		// Mail ids 364 to 370 and 673 all go to PlayZone handlers, with 370 added before 367 to
		// 369. BATCHFETCHMAILGOODSRespond under 673 is separate from FETCHMAILGOODSRespond under
		// 366.
		mNetCommandCallbacks.Add(364, this.GETUSERMAILLISTRespond);
		mNetCommandCallbacks.Add(365, this.GETUSERMAILDATARespond);
		mNetCommandCallbacks.Add(673, this.BATCHFETCHMAILGOODSRespond);
		mNetCommandCallbacks.Add(366, this.FETCHMAILGOODSRespond);
		mNetCommandCallbacks.Add(370, this.RECEIVELASTMAILRespond);
		mNetCommandCallbacks.Add(367, this.DELETEUSERMAILRespond);
		mNetCommandCallbacks.Add(368, this.GETMAILSENDCODERespond);
		mNetCommandCallbacks.Add(369, this.SENDUSERMAILRespond);
		mNetCommandCallbacks.Add(413, this.NOTIFYEQUIPSTRONGRespond);
		mNetCommandCallbacks.Add(424, this.NEWDECORespond);
		mNetCommandCallbacks.Add(425, this.DELDECORespond);
		mNetCommandCallbacks.Add(427, this.NOTIFYGOODSINFORespond);
		mNetCommandCallbacks.Add(438, this.PLAYGAMEEFFECTRespond);
		mNetCommandCallbacks.Add(447, this.UPDATEWEIGHTSRespond);
		mNetCommandCallbacks.Add(448, this.GETTASKAWARDSRespond);
		mNetCommandCallbacks.Add(457, this.ROLESTATUSCMDRespond);
		mNetCommandCallbacks.Add(459, this.GETKAIFUONLINEINFORespond);
		// The JIERI queries 461 to 469, 478 and 684 each have one handler, and 684 is placed
		// inside the 46x run. More JIERI entries appear from 920 to 967 and under 1300.
		mNetCommandCallbacks.Add(461, this.GETJIERIXMLDATARespond);
		mNetCommandCallbacks.Add(462, this.QUERYJIERIDALIBAORespond);
		mNetCommandCallbacks.Add(463, this.QUERYJIERIDENGLURespond);
		mNetCommandCallbacks.Add(464, this.QUERYJIERIVIPRespond);
		mNetCommandCallbacks.Add(465, this.QUERYJIERICZSONGRespond);
		mNetCommandCallbacks.Add(466, this.QUERYJIERICZLEIJIRespond);
		mNetCommandCallbacks.Add(684, this.QUERYJIERITOTALCONSUMERespond);
		mNetCommandCallbacks.Add(467, this.QUERYJIERIZIKARespond);
		mNetCommandCallbacks.Add(468, this.QUERYJIERIXIAOFEIKINGRespond);
		mNetCommandCallbacks.Add(469, this.QUERYJIERICZKINGRespond);
		mNetCommandCallbacks.Add(478, this.CHGJIERICHENGHAORespond);
		// The HEFU queries 481 to 486 are consecutive PlayZone handlers. The HeFu-named entries
		// 3297 to 3301 near the end are bound through other type names.
		mNetCommandCallbacks.Add(481, this.QUERYHEFUDALIBAORespond);
		mNetCommandCallbacks.Add(482, this.QUERYHEFUVIPRespond);
		mNetCommandCallbacks.Add(483, this.QUERYHEFUCZSONGRespond);
		mNetCommandCallbacks.Add(484, this.QUERYHEFUFANLIRespond);
		mNetCommandCallbacks.Add(485, this.QUERYHEFUPKKINGRespond);
		mNetCommandCallbacks.Add(486, this.QUERYHEFUWCKINGRespond);
		mNetCommandCallbacks.Add(487, this.QUERYXINFANLIRespond);
		// Id 29 is one of the smallest ids registered; ids here are not grouped by range, so
		// searching by value is the only reliable way to check for a clash.
		mNetCommandCallbacks.Add(29, this.CLIENTHEARTRespond);

		mNetCommandCallbacks.Add(496, this.ACTIVATNEXTLEVELZHANHUNRespond);
		mNetCommandCallbacks.Add(497, this.ACTIVATNEXTLEVELRONGYURespond);
		mNetCommandCallbacks.Add(498, this.ACTIVATRONGYUBUFFERRespond);
		mNetCommandCallbacks.Add(499, this.LIANLUJINGLIANRespond);
		mNetCommandCallbacks.Add(500, this.ZJDJIFENRespond);
		mNetCommandCallbacks.Add(502, this.QUERYACTIVITYINFORespond);
		mNetCommandCallbacks.Add(503, this.XINGYUNCHOUJIANGRespond);

		mNetCommandCallbacks.Add(526, this.FRESHPLAYERSCENEKILLMONSTERAHASDONERespond);
		mNetCommandCallbacks.Add(531, this.EQUIPAPPENDPROPRespond);

		mNetCommandCallbacks.Add(540, this.UPDATEEVERYDAYONLINEAWARDGIFTINFORespond);
		mNetCommandCallbacks.Add(541, this.GETEVERYDAYONLINEAWARDGIFTRespond);
		mNetCommandCallbacks.Add(1020, this.UPDATEEVERYDAYSERIESLOGININFORespond);
		mNetCommandCallbacks.Add(1021, this.CMD_SPR_SIGN_UPRespond);
		mNetCommandCallbacks.Add(851, this.GET_YUEKA_AWARDRespond);
		// 终身卡收取返利
		mNetCommandCallbacks.Add(1686, this.GET_ZHONGSHENKA_AWARDRespond);
		// 清理之路相关命令回调
		mNetCommandCallbacks.Add(865, this.CleanUp_Point);
		mNetCommandCallbacks.Add(864, this.GetCleanUp_Count);
		mNetCommandCallbacks.Add(1022, this.CMD_SPR_SIGN_RANDOM_AWARDRespond);
		mNetCommandCallbacks.Add(1023, this.BUQIANRespond);
		// Ids of 30000 and more, such as 30025 here and 30000 and 30021 below, fit easily in the
		// int key. The table stores them as they are.
		mNetCommandCallbacks.Add(30025, this.QUERY_MEIRIchongzhiINFORespond);

		mNetCommandCallbacks.Add(852, this.CMD_SPR_NEWVBODYRespond);
		mNetCommandCallbacks.Add(885, this.CMD_SPR_QUERYWORLDBOSSINFO);
		mNetCommandCallbacks.Add(544, this.FRESHPLAYERSCENEOVERTIMERespond);
		mNetCommandCallbacks.Add(546, this.BLOODCASTLEPLAYERNUMNOTIFYRespond);
		mNetCommandCallbacks.Add(547, this.DAIMONSQUAREPLAYERNUMNOTIFYRespond);
		mNetCommandCallbacks.Add(548, this.BATTLEPLAYERNUMNOTIFYRespond);
		mNetCommandCallbacks.Add(549, this.EXCHANGEMOJINGANDQIFURespond);
		// XiuXingAwardRespond under 1028 and XIUXINGRespond under 1027 share a stem but differ in
		// case. C# treats them as different identifiers, so they are two methods.
		mNetCommandCallbacks.Add(1028, this.XiuXingAwardRespond);
		mNetCommandCallbacks.Add(1027, this.XIUXINGRespond);
		mNetCommandCallbacks.Add(552, this.QUERYTOTALLOGININFORespond);
		mNetCommandCallbacks.Add(553, this.GETTOTALLOGINAWARDRespond);

		// QUERYCLEANPROPADDPOINTRespond under 517 is separate from EXECUTEPROPADDPOINTRespond, the
		// handler shared by 514 to 516. Id 517 is not part of that shared group.
		mNetCommandCallbacks.Add(517, this.QUERYCLEANPROPADDPOINTRespond);
		mNetCommandCallbacks.Add(556, this.ONEKEYFINDFRIENDRespond);
		mNetCommandCallbacks.Add(558, this.GETVIPAWARDRespond);
		mNetCommandCallbacks.Add(561, this.SETAUTOASSIGNPROPERTYPOINTRespond);
		mNetCommandCallbacks.Add(562, this.GETBLOODCASTLEAWARDRespond);
		mNetCommandCallbacks.Add(563, this.GETDAIMONSQUAREAWARDRespond);
		mNetCommandCallbacks.Add(564, this.GETCOPYMAPAWARDRespond);
		mNetCommandCallbacks.Add(567, this.ZHANMENGSHIJIAN_DETAILRespond);
		mNetCommandCallbacks.Add(1330, this.CMD_SPR_ZHANMENG_UPDATE_FENHONG_STATUSRespond);
		mNetCommandCallbacks.Add(565, this.GETSKILLINFORespond);
		mNetCommandCallbacks.Add(566, this.EXPERIENCECOPYMAPINFORespond);
		mNetCommandCallbacks.Add(568, this.KAIFUACTIVITYINFORespond);
		mNetCommandCallbacks.Add(569, this.GETTHEKINGOFPKINFORespond);
		mNetCommandCallbacks.Add(570, this.NOTIFYTHEKINGOFPKAWARDINFORespond);
		mNetCommandCallbacks.Add(571, this.ANGELTEMPLETIMERINFORespond);
		mNetCommandCallbacks.Add(1625, this.MoNengYaoSaiJieSuanRespond);
		mNetCommandCallbacks.Add(1628, this.BLOODRANKINFORespond);
		mNetCommandCallbacks.Add(1626, this.CHISEYAOSAIRankRespond);
		mNetCommandCallbacks.Add(1959, this.ChiSeYaoSaiBroadcastRespond);
		mNetCommandCallbacks.Add(1915, this.EMORANKRespond);

		// ANGELTEMPLE entries span 571 to 576 and 1361 to 1362. SPR_GETANGELRANKSRespond and
		// SPR_GETANGELREMAINSECSRespond come later under 1623 and 1624. Each is a PlayZone handler
		// under its own id.
		mNetCommandCallbacks.Add(573, this.ANGELTEMPLEFIGHTINFOALLRespond);
		mNetCommandCallbacks.Add(574, this.ANGELTEMPLEFIGHTINFOSINGLERespond);
		mNetCommandCallbacks.Add(575, this.ANGELTEMPLESPARKRespond);
		mNetCommandCallbacks.Add(576, this.GETANGELTEMPLEBASEINFORespond);
		mNetCommandCallbacks.Add(1361, this.CMD_SPR_TANGELTEMPLE_SIDEBARINFORespond);
		mNetCommandCallbacks.Add(1362, this.CMD_SPR_TANGELTEMPLE_JIESUANINFORespond);
		mNetCommandCallbacks.Add(577, this.QUERYADRATIONPKKINGINFORespond);
		mNetCommandCallbacks.Add(578, this.ADRATIONPKKINGRespond);
		// The JINGJI ids 579 to 588 are added with 581 first and JingJiChangNumRespond under 792
		// in between. CMD_S2C_JinJiChangSweep_Result under 716 near the end is a separate entry.
		mNetCommandCallbacks.Add(581, this.JINGJI_CHALLENGE_ENDRespond);
		mNetCommandCallbacks.Add(792, this.JingJiChangNumRespond);
		mNetCommandCallbacks.Add(579, this.JINGJI_DETAILRespond);
		mNetCommandCallbacks.Add(580, this.JINGJI_REQUEST_CHALLENGERespond);
		mNetCommandCallbacks.Add(582, this.JINGJI_NOTIFY_STARTRespond);
		mNetCommandCallbacks.Add(583, this.JINGJI_CHALLENGEINFORespond);
		mNetCommandCallbacks.Add(584, this.JINGJI_RANKING_REWARDRespond);
		mNetCommandCallbacks.Add(585, this.JINGJICHANG_REMOVE_CDRespond);
		mNetCommandCallbacks.Add(586, this.JINGJICHANG_GET_BUFFRespond);
		mNetCommandCallbacks.Add(587, this.JINGJICHANG_JUNXIAN_LEVELUPRespond);
		mNetCommandCallbacks.Add(588, this.JINGJICHANG_LEAVERespond);
		mNetCommandCallbacks.Add(847, this.NEWSTATUEROLERespond);
		mNetCommandCallbacks.Add(848, this.DELSTATUEROLERespond);
		mNetCommandCallbacks.Add(590, this.NEWFAKEROLERespond);
		mNetCommandCallbacks.Add(591, this.DELFAKEROLERespond);
		mNetCommandCallbacks.Add(589, this.CHGFAKEROLELIFEVRespond);
		// MARKETSALEMONEYRespond under 593 and MARKETSALEMONEY2Respond under 654 follow the same
		// pairing as the market ids above, with one handler per id.
		mNetCommandCallbacks.Add(593, this.MARKETSALEMONEYRespond);
		mNetCommandCallbacks.Add(654, this.MARKETSALEMONEY2Respond);
		mNetCommandCallbacks.Add(594, this.GETVIPINFORespond);
		mNetCommandCallbacks.Add(595, this.GETVIPLEVELAWARDRespond);
		mNetCommandCallbacks.Add(596, this.VIPLEVELUPRespond);
		// OPENMARKETRespond under 592 is added after 593 to 596. The LIXIANBAITAN entries under
		// 597 and 598 and GETBAITANLOGRespond under 604 are separate handlers.
		mNetCommandCallbacks.Add(592, this.OPENMARKETRespond);
		mNetCommandCallbacks.Add(597, this.GETLIXIANBAITANTICKSRespond);
		mNetCommandCallbacks.Add(598, this.UPDATELIXIANBAITANTICKSRespond);
		mNetCommandCallbacks.Add(599, this.QUERYOPENGRIDTICKRespond);
		mNetCommandCallbacks.Add(600, this.QUERYOPENPORTABLEGRIDTICKRespond);


		mNetCommandCallbacks.Add(602, this.ZHANMENGBUILDUPLEVELRespond);
		mNetCommandCallbacks.Add(603, this.ZHANMENGBUILDGETBUFFERRespond);
		mNetCommandCallbacks.Add(604, this.GETBAITANLOGRespond);
		// The movement, action, injury and attack handlers are registered here, well after related
		// ids such as 93 and 412. Keep that in mind when looking for every movement-related entry.
		mNetCommandCallbacks.Add(92, this.MOVERespond);
		// Ids 92, 120, 103, 122, 102, 155, 156 and 105 each bind a separate handler. HITEDRespond
		// under 155 and HITEDEXRespond under 156 are distinct methods.
		mNetCommandCallbacks.Add(120, this.ACTTIONRespond);
		mNetCommandCallbacks.Add(103, this.INJURERespond);
		mNetCommandCallbacks.Add(122, this.MAGICCODERespond);
		mNetCommandCallbacks.Add(102, this.ATTACKRespond);
		mNetCommandCallbacks.Add(155, this.HITEDRespond);
		mNetCommandCallbacks.Add(156, this.HITEDEXRespond);
		mNetCommandCallbacks.Add(105, this.RELIFERespond);

		// UPDATE_ROLEDATARespond under 165 is separate from the handlers under 955 and 956. A
		// message under either of those ids never runs the general role-data handler.
		mNetCommandCallbacks.Add(165, this.UPDATE_ROLEDATARespond);
		mNetCommandCallbacks.Add(955, this.UPDATE_ROLELifeDATARespond);
		mNetCommandCallbacks.Add(956, this.UPDATE_ROLEMagicDATARespond);

		mNetCommandCallbacks.Add(606, this.ACTIVATIONPICTUREJUDGERespond);
		mNetCommandCallbacks.Add(607, this.GETNPICTUREJUDGEINFORespond);
		mNetCommandCallbacks.Add(613, this.REFERPICTUREJUDGERespond);
		mNetCommandCallbacks.Add(615, this.REFRESH_ICON_STATERespond);
		// Wing ids 609 to 611 are added as 611, 610, 609. GETWINGINFORespond under 679 and
		// WING_ZHULINGRespond and WING_ZHUHUNRespond under 810 and 811 are further separate
		// entries.
		mNetCommandCallbacks.Add(608, this.MUEQUIPUPGRADERespond);
		mNetCommandCallbacks.Add(611, this.WINGOFFONRespond);
		mNetCommandCallbacks.Add(610, this.WINGUPGRADERespond);
		mNetCommandCallbacks.Add(609, this.WINGUPSTARRespond);
		mNetCommandCallbacks.Add(612, this.CHECKRespond);
		mNetCommandCallbacks.Add(614, this.GETMOJINGEXCHANGEINFORespond);
		mNetCommandCallbacks.Add(616, this.EQUIPAPPENDINHERITRespond);
		// The WANMOTA and sweep entries 617 to 620 go to four handlers. These are separate from
		// TOWER_SWEEPRespond under 3241 and RespondPataSweepResult under 1951.
		mNetCommandCallbacks.Add(619, this.GET_WANMOTA_DETAILRespond);
		mNetCommandCallbacks.Add(617, this.SWEEP_WANMOTARespond);
		mNetCommandCallbacks.Add(618, this.UPDATE_SWEEP_STATERespond);
		mNetCommandCallbacks.Add(620, this.GET_SWEEP_REWARDRespond);
		mNetCommandCallbacks.Add(628, this.GOLDCOPYSCENEPREPAREFIGHTRespond);
		mNetCommandCallbacks.Add(629, this.GOLDCOPYSCENEMONSTERWAVERespond);
		mNetCommandCallbacks.Add(636, this.QUERY_REPAYACTIVEINFORespond);
		mNetCommandCallbacks.Add(637, this.GET_REPAYACTIVEAWARDRespond);
		mNetCommandCallbacks.Add(638, this.QUERY_ALLREPAYACTIVEINFORespond);
		// This is the second id for PLAYBOSSANIMATIONRespond, after 14006. ENDBOSSANIMATIONRespond
		// under 641 is used by no other id.
		mNetCommandCallbacks.Add(640, this.PLAYBOSSANIMATIONRespond);
		mNetCommandCallbacks.Add(641, this.ENDBOSSANIMATIONRespond);
		mNetCommandCallbacks.Add(642, this.QUERY_TODAYCANDOINFORespond);
		mNetCommandCallbacks.Add(643, this.QUERY_GETOLDRESINFORespond);
		mNetCommandCallbacks.Add(644, this.GET_OLDRESOURCERespond);
		mNetCommandCallbacks.Add(646, this.EXEC_WASHPROPSRespond);
		mNetCommandCallbacks.Add(647, this.EXEC_WASHPROPSINHERITRespond);
		mNetCommandCallbacks.Add(649, this.STORYCOPYMAPINFORespond);
		mNetCommandCallbacks.Add(651, this.QUERYIMPETRATEINFORespond);
		mNetCommandCallbacks.Add(652, this.EXECUTEIMPETRATERespond);
		mNetCommandCallbacks.Add(3303, this.CTOS_RET_CLIENT_MACHINE_INFOespond);
		mNetCommandCallbacks.Add(3304, this.STOC_SET_CONTROL_INFORespond);
		// GET_PET_INFORespond under 751 and CALL_PETRespond under 752 sit beside
		// GET_PET_LISTRespond under 750 and RESET_PETBAGRespond under 754. Other PET-named entries
		// appear under 198 to 203, 440 and 1450 to 1620.
		mNetCommandCallbacks.Add(751, this.GET_PET_INFORespond);
		mNetCommandCallbacks.Add(752, this.CALL_PETRespond);
		mNetCommandCallbacks.Add(661, this.QUERYSTARCONSTELLATIONINFORespond);
		mNetCommandCallbacks.Add(662, this.EXECUTEACTIVATIONSTARCONSTELLATIONRespond);
		mNetCommandCallbacks.Add(663, this.CHANGEANGLERespond);
		mNetCommandCallbacks.Add(667, this.BROADSPECIALHINTTEXTRespond);
		mNetCommandCallbacks.Add(668, this.MAPAIEVENTRespond);
		mNetCommandCallbacks.Add(664, this.UPDATESHARESTATERespond);
		mNetCommandCallbacks.Add(665, this.GETSHAREAWARDRespond);
		mNetCommandCallbacks.Add(666, this.GETSHARESTATERespond);
		mNetCommandCallbacks.Add(669, this.EXEC_LIANZHIRespond);
		mNetCommandCallbacks.Add(670, this.QUERY_LIANZHICOUNTRespond);
		mNetCommandCallbacks.Add(672, this.GETFIRSTCHARGEINFORespond);
		mNetCommandCallbacks.Add(678, this.NOTIFYSHOWGONGGAORespond);
		mNetCommandCallbacks.Add(679, this.GETWINGINFORespond);
		mNetCommandCallbacks.Add(1603, this.UPDATEARTIFACTDATA);
		mNetCommandCallbacks.Add(1607, this.ShenQIPeiDaiHuiFu);
		mNetCommandCallbacks.Add(683, this.CAIJI_LASTNUMRespond);
		mNetCommandCallbacks.Add(681, this.CAIJI_STARTRespond);
		mNetCommandCallbacks.Add(682, this.CAIJI_FINISHRespond);
		mNetCommandCallbacks.Add(680, this.EMOLAIXIMONSTERINFORespond);
		mNetCommandCallbacks.Add(711, this.GETBANGHUIFUBENRespond);
		mNetCommandCallbacks.Add(712, this.GETBANGHUIFUBENAWARDRespond);
		// A long run without this. starts here. A simple name can resolve to an instance method or
		// a static one. An instance method binds the current PlayZone; a static one binds no
		// target object.
		mNetCommandCallbacks.Add(720, GET_ELEMENTHRT_SLISTRespond);
		mNetCommandCallbacks.Add(726, GET_USINGELEMENTHRT_SLISTRespond);
		mNetCommandCallbacks.Add(723, GET_SOMEELEMENTHRTSRespond);
		mNetCommandCallbacks.Add(722, USE_ELEMENTHRTRespond);
		mNetCommandCallbacks.Add(724, POWER_ELEMENTHRTRespond);
		mNetCommandCallbacks.Add(725, RESET_EHRTSBAGRespond);
		mNetCommandCallbacks.Add(721, GET_ELEMENTHRTS_INFORespond);
		// The CHENGZHAN and LUOLANCHENGZHAN ids 700 to 708 are consecutive. More
		// LUOLANCHENGZHAN-named entries appear under 735, 843 and 1308 to 1312, each with its own
		// handler.
		mNetCommandCallbacks.Add(700, CHENGZHAN_JINGJIARespond);
		mNetCommandCallbacks.Add(701, GET_CHENGZHAN_DAILY_AWARDRespond);
		mNetCommandCallbacks.Add(702, LUOLANCHENGZHANRespond);
		mNetCommandCallbacks.Add(703, LUOLANCHENGZHAN_LONGTA_ROLEINFORespond);
		mNetCommandCallbacks.Add(704, LUOLANCHENGZHAN_QIZHI_OWNERINFORespond);
		mNetCommandCallbacks.Add(705, LUOLANCHENGZHAN_LONGTA_OWNERINFORespond);
		mNetCommandCallbacks.Add(706, GET_LUOLANCHENGZHU_INFORespond);
		mNetCommandCallbacks.Add(707, LUOLANCHENGZHAN_RESULT_INFORespond);
		mNetCommandCallbacks.Add(708, GET_LUOLANCHENGZHAN_REQUEST_INFO_LISTRespond);
		mNetCommandCallbacks.Add(709, SERVERUPDATE_ZHANMENGZIJINRespond);
		mNetCommandCallbacks.Add(710, MODIFY_FASHIONRespond);
		mNetCommandCallbacks.Add(760, FAZHEN_BOSSRespond);
		mNetCommandCallbacks.Add(686, MAP_TELEPORTRespond);
		mNetCommandCallbacks.Add(761, GET_STORE_YINLIANGRespond);
		mNetCommandCallbacks.Add(762, GET_STORE_MONEYRespond);
		mNetCommandCallbacks.Add(763, STORE_YINLIANG_CHANGERespond);
		mNetCommandCallbacks.Add(764, STORE_MONEY_CHANGERespond);
		mNetCommandCallbacks.Add(770, JIERIACT_STATERespond);
		// KF_SWITCH_SERVERRespond under 14000 shares the 14xxx range with 14004 to 14007 and 14990
		// to 14997. They are separate entries, and the table does nothing with ranges.
		mNetCommandCallbacks.Add(14000, KF_SWITCH_SERVERRespond);
		mNetCommandCallbacks.Add(800, GET_LINGYU_LISTRespond);
		mNetCommandCallbacks.Add(801, ADVANCE_LINGYU_LEVELRespond);
		mNetCommandCallbacks.Add(802, ADVANCE_LINGYU_SUITRespond);
		mNetCommandCallbacks.Add(810, WING_ZHULINGRespond);
		mNetCommandCallbacks.Add(811, WING_ZHUHUNRespond);
		mNetCommandCallbacks.Add(780, ACHIEVEMENT_RUNE_INFORespond);
		mNetCommandCallbacks.Add(781, ACHIEVEMENT_RUNE_UPRespond);
		mNetCommandCallbacks.Add(791, ARTIFACT_UPRespond);
		mNetCommandCallbacks.Add(830, REGION_EVENTRespond);
		// The HYSY-related ids 820 to 829 are added out of order: 824 comes before 823, and 827
		// before 826. Every id from 820 to 829 still appears once in this block.
		mNetCommandCallbacks.Add(820, HYSY_ENQUEUERespond);
		mNetCommandCallbacks.Add(821, HYSY_DEQUEUERespond);
		mNetCommandCallbacks.Add(824, HYSY_ENTER_RESPONDRespond);
		mNetCommandCallbacks.Add(823, HYSY_ENTER_NOTIFYRespond);
		mNetCommandCallbacks.Add(822, HYSY_QUEUE_PLAYER_NUMRespond);
		mNetCommandCallbacks.Add(827, NOTIFY_TIME_STATERespond);
		mNetCommandCallbacks.Add(826, HYSY_SCORE_INFORespond);
		mNetCommandCallbacks.Add(825, HYSY_AWARDRespond);
		mNetCommandCallbacks.Add(828, HYSY_SUCCESS_COUNTRespond);
		mNetCommandCallbacks.Add(829, HYSY_ADD_SCORERespond);
		mNetCommandCallbacks.Add(782, PRESTIGE_MEDAL_INFORespond);
		mNetCommandCallbacks.Add(783, PRESTIGE_MEDAL_UPRespond);
		// SECOND_PASSWORD_SETRespond under 861 is an ordinary entry. The entries 17206 to 17209
		// near the end go through SensitiveOperationUILogic instead.
		mNetCommandCallbacks.Add(861, SECOND_PASSWORD_SETRespond);
		mNetCommandCallbacks.Add(30000, this.TASKLIST_KEYRespond);
		mNetCommandCallbacks.Add(843, this.STOP_ADMIRE_LUOLAN_KEYRespond);
		// DropGoodsMsg under 947 ends in Msg, not Respond. The delegate needs only a matching
		// signature.
		mNetCommandCallbacks.Add(947, this.DropGoodsMsg);
		mNetCommandCallbacks.Add(715, this.HECHENG_EQUIPRespond);
		mNetCommandCallbacks.Add(875, this.QUERYFUBENINFO);
		mNetCommandCallbacks.Add(868, this.EQUIP_DATA_Respond);
		mNetCommandCallbacks.Add(869, this.FuMoRespond);
		mNetCommandCallbacks.Add(866, this.QingHuaRespond);
		mNetCommandCallbacks.Add(1003, this.StoneInfoRespond);
		mNetCommandCallbacks.Add(1004, this.StoneAdvanceRespond);
		mNetCommandCallbacks.Add(1400, this.JishouCankaoPriceRespond);
		mNetCommandCallbacks.Add(887, this.JishouGetPriceRespond);

		mNetCommandCallbacks.Add(1025, CMD_SPR_COPY_WOLF_SCORE_INFORespond);
		mNetCommandCallbacks.Add(1026, CMD_SPR_COPY_WOLF_AWARDRespond);

		// Toubao_Response and Toubao_UpdateTimes under 870 and 871 are a consecutive pair with
		// separate handlers. So are ShengWu_LevelUp and ShengWuData_Init under 1001 and 1000,
		// which are added in reverse.
		mNetCommandCallbacks.Add(870, Toubao_Response);
		mNetCommandCallbacks.Add(871, Toubao_UpdateTimes);

		mNetCommandCallbacks.Add(1001, ShengWu_LevelUp);
		mNetCommandCallbacks.Add(1000, ShengWuData_Init);

		// CopyTargetUpdate under 877 is separate from NEWCOPYTARGETRespond under 1906. Only the id
		// decides which one runs.
		mNetCommandCallbacks.Add(877, CopyTargetUpdate);
		mNetCommandCallbacks.Add(873, PickUp_TimeTips);
		mNetCommandCallbacks.Add(876, FriendsMood_Response);

		// EquipLevel_Change under 949, ChiBang_Change under 950 and ShenQi_Change under 1608 are
		// three separate handlers. Only their position in the source groups them.
		mNetCommandCallbacks.Add(949, EquipLevel_Change);
		mNetCommandCallbacks.Add(950, ChiBang_Change);
		mNetCommandCallbacks.Add(1608, ShenQi_Change);

		mNetCommandCallbacks.Add(878, XUNBAOALLTOBAGRespond);

		mNetCommandCallbacks.Add(879, CheckBoss_Response);
		mNetCommandCallbacks.Add(951, ChengHao_Respose);
		mNetCommandCallbacks.Add(952, DeathRecordData_Respose);

		// YIBOYUNTIANRespond under 1010 and YIBOYUNTIANRUPespond under 1011 are distinct methods.
		// Each line must match its PlayZone method name character for character.
		mNetCommandCallbacks.Add(1010, YIBOYUNTIANRespond);
		mNetCommandCallbacks.Add(1011, YIBOYUNTIANRUPespond);

		mNetCommandCallbacks.Add(927, QUERYJIERIFANLIRespond);
		mNetCommandCallbacks.Add(1005, WarnInfo_Response);

		// The REQUESTBUY ids 1900 to 1904 are added with 1904 first and 1900 last, and
		// GET_SALEGOODSRespond takes 1905. Each of the six ids has its own handler.
		mNetCommandCallbacks.Add(1904, REQUESTBUY_MYGOODLISTRespond);
		mNetCommandCallbacks.Add(1905, GET_SALEGOODSRespond);
		mNetCommandCallbacks.Add(1901, REQUESTBUY_ADDGOODRespond);
		mNetCommandCallbacks.Add(1902, REQUESTBUY_SALEGOODRespond);
		mNetCommandCallbacks.Add(1903, REQUESTBUY_REMOVERespond);
		mNetCommandCallbacks.Add(1900, REQUESTBUY_GOODLISTRespond);
		mNetCommandCallbacks.Add(1503, OffLineMsgRespond);

		// The gift ids 920 to 926 are added with 925 before 924. The two handlers ending in
		// Responed bind like any other method name.
		mNetCommandCallbacks.Add(920, QUERYJIERIZENGSONGCHAXUNRespond);
		mNetCommandCallbacks.Add(921, JIERIGIVETOOTHERRespond);
		mNetCommandCallbacks.Add(922, JIERILINGQUTOOTHERRespond);
		mNetCommandCallbacks.Add(923, QUERYJIERIZENGSONGKINGRespond);
		mNetCommandCallbacks.Add(925, QUERYJIERISHOUQUKINGRespond);
		mNetCommandCallbacks.Add(924, LINGQUZENGSONGBANGResponed);
		mNetCommandCallbacks.Add(926, LINGQUSHOUJIBANGResponed);

		mNetCommandCallbacks.Add(1300, QUERYJIERIPTCZWResponed);

		// Ids 944 and 945 share one handler.
		mNetCommandCallbacks.Add(944, QUERYJIERIZENGSONGRespond);
		mNetCommandCallbacks.Add(945, QUERYJIERIZENGSONGRespond);


		// SPRFUBENGETEQUIPCOUNT under 1940 lacks the Respond suffix. QUERYJIERIBOSSRespond under
		// 967 and the LIANXUCHONGZHI pair under 940 and 941 are separate entries.
		mNetCommandCallbacks.Add(1940, SPRFUBENGETEQUIPCOUNT);
		mNetCommandCallbacks.Add(967, QUERYJIERIBOSSRespond);
		mNetCommandCallbacks.Add(940, QUERYJIERILIANXUCHONGZHIResponed);
		mNetCommandCallbacks.Add(941, GETJIERILIANXUCHONGZHIResponed);
		// ParsePleaseTellMe under 14004 and ParseQuestionVerify under 14005 use a Parse prefix but
		// are bound like every other handler. GetFireKing under 954 sits between them.
		mNetCommandCallbacks.Add(14004, ParsePleaseTellMe);
		mNetCommandCallbacks.Add(954, GetFireKing);

		mNetCommandCallbacks.Add(14005, ParseQuestionVerify);
		mNetCommandCallbacks.Add(946, this.FASHION_Respond);
		// Ids 1604, 1606 and 1609 bind three PlayZone handlers with the Title_ prefix.
		// ChengHao_Respose under 951 and ChengHaoDataManager.RespondActiveTitleData under 1374 are
		// separate entries.
		mNetCommandCallbacks.Add(1604, Title_UpdateTitleRespond);
		mNetCommandCallbacks.Add(1606, Title_PutOnOroffRespond);
		mNetCommandCallbacks.Add(1609, Title_OtherRoleTitleRespond);

		mNetCommandCallbacks.Add(1962, LOGIN_SESSION_INVALIDResponse);
		mNetCommandCallbacks.Add(1804, ShiLianZhiDiRespond);
		mNetCommandCallbacks.Add(1808, EXCHANGE_QUERYRespond);
		mNetCommandCallbacks.Add(1809, EXCHANGE_ITEMRespond);

		// QJZL_QUERYRespond and QJZL_ITEMRespond under 3004 and 3005 mirror EXCHANGE_QUERYRespond
		// and EXCHANGE_ITEMRespond under 1808 and 1809. The two pairs are four separate methods.
		mNetCommandCallbacks.Add(3004, QJZL_QUERYRespond);
		mNetCommandCallbacks.Add(3005, QJZL_ITEMRespond);

		mNetCommandCallbacks.Add(1612, ChiSeYaoSaiGuanZhanResponse);

		// SPR_MOHUN_FIRERespond under 1501 and SPR_MOHUN_FLUSHRespond under 1502 are added apart,
		// with 1502 after the gem ids 1535 and 1536.
		mNetCommandCallbacks.Add(1501, SPR_MOHUN_FIRERespond);
		mNetCommandCallbacks.Add(1623, SPR_GETANGELRANKSRespond);
		mNetCommandCallbacks.Add(1624, SPR_GETANGELREMAINSECSRespond);
		mNetCommandCallbacks.Add(1629, SPR_PATAZHUDONGTUICHUFUBENRespond);
        
		// The XUANSHANG ids are scattered. 1632 to 1637 and 1640 are here, 1630, 1631 and 1639
		// come further down, and 1635 comes later still. Search by id before adding another one.
		mNetCommandCallbacks.Add(1632, YAOQINGXUANSHANGTASKZHUZHANRespond);
		mNetCommandCallbacks.Add(1633, TUISONGXUANSHANGTASKOVERRespond);
		mNetCommandCallbacks.Add(1634, XUANSHANGTASKLINGQURWEARDRespond);
		mNetCommandCallbacks.Add(1521, QIYUFUBENOPENPANELRespond);
		mNetCommandCallbacks.Add(1636, JIEQUXUANSHAUNGTASKRepspond);
		mNetCommandCallbacks.Add(1637, TONGZHIXUANSHANGTASKQUXIAORespond);
		mNetCommandCallbacks.Add(1640, XUANSHANGTASKDATAUPDATARespond);
		mNetCommandCallbacks.Add(1949, EQUIPINHERITRespond);

		// GETMEIRIHUOYUEAWARDRespond under 1523 and GetMeiRiHuoYueAwardRightRespond under 1812 are
		// different methods. CHAXUNMEIRIHUOYUERespond under 1522 is a third.
		mNetCommandCallbacks.Add(1523, GETMEIRIHUOYUEAWARDRespond);
		mNetCommandCallbacks.Add(1812, GetMeiRiHuoYueAwardRightRespond);
		mNetCommandCallbacks.Add(1535, GEMINSERTTOEQUIP);
		mNetCommandCallbacks.Add(1536, GEMREMOVEFROMEQUIP);
		mNetCommandCallbacks.Add(1502, SPR_MOHUN_FLUSHRespond);
		// The guild ids 1402 to 1433 come in mixed order. 1409 to 1412, then the
		// CMD_SPR_RED_PACKET entries 1420 to 1425 and 1429, then 1402 and 1405 to 1407, then 1430
		// to 1433.
		mNetCommandCallbacks.Add(1409, CMD_SPR_BANGHUI_CANCEL_APPLYRespond);
		mNetCommandCallbacks.Add(1410, CMD_SPR_BANGHUI_TAN_HE_REQUESTRespond);
		mNetCommandCallbacks.Add(1411, CMD_SPR_BANGHUI_QUERY_TAN_HERespond);
		mNetCommandCallbacks.Add(1412, CMD_SPR_BANGHUI_JOIN_TAN_HERespond);
		mNetCommandCallbacks.Add(1420, CMD_SPR_RED_PACKET_SENDRespond);
		mNetCommandCallbacks.Add(1421, CMD_SPR_RED_PACKET_GET_LISTRespond);
		mNetCommandCallbacks.Add(1422, CMD_SPR_RED_PACKET_PICKRespond);
		mNetCommandCallbacks.Add(1423, CMD_SPR_RED_PACKET_LOOK_PICK_RECORDRespond);
		mNetCommandCallbacks.Add(1424, CMD_SPR_RED_PACKET_GET_MY_RECORDRespond);
		mNetCommandCallbacks.Add(1425, CMD_SPR_RED_PACKET_NOTIFY_NEWRespond);
		mNetCommandCallbacks.Add(1429, CMD_SPR_RED_PACKET_INIT_DATARespond);
		mNetCommandCallbacks.Add(1402, CMD_SPR_SEARCH_BANGHUI_LISTRespond);
		mNetCommandCallbacks.Add(1405, CMD_SPR_BANGHUI_QUERY_JUAN_XIANRespond);
		mNetCommandCallbacks.Add(1406, CMD_SPR_BANGHUI_JUAN_XIAN_REQUESTRespond);
		mNetCommandCallbacks.Add(1407, CMD_SPR_BANGHUI_GET_JUAN_XIAN_AWARDRespond);
		mNetCommandCallbacks.Add(1430, CMD_SPR_BANGHUI_ZHI_HUAN_QUERYRespond);
		mNetCommandCallbacks.Add(1431, CMD_SPR_BANGHUI_ZHI_HUAN_REQUESTRespond);
		mNetCommandCallbacks.Add(1432, CMD_SPR_BANGHUI_ZHI_HUAN_BUYRespond);
		mNetCommandCallbacks.Add(1433, CMD_SPR_BANGHUI_ZHI_HUAN_DESTROYRespond);
		mNetCommandCallbacks.Add(30021, CMD_NTF_BANGHUI_APPLER_MEMBERRespond);
		mNetCommandCallbacks.Add(1413, CMD_NTF_BANGHUI_REQUEST_CHUANGONGERRespond);
		mNetCommandCallbacks.Add(1495, CMD_SPR_BANGHUI_CLEAR_CHUANDAORespond);
		mNetCommandCallbacks.Add(1414, CMD_SPR_BANGHUI_CHUANGONG_MSGRespond);
		mNetCommandCallbacks.Add(1416, CMD_SPR_BANGHUI_HuZhuDataRespond);
		mNetCommandCallbacks.Add(883, MD_SPR_GET_BH_FULIRespond);
		mNetCommandCallbacks.Add(1418, CMD_SPR_BANGHUI_RefreshYunShiRespond);
		mNetCommandCallbacks.Add(1417, CMD_SPR_BANGHUI_RefreshTaskRespond);
		// The handlers under 1426 to 1428 and 1701 to 1702 put Respond before the action name.
		// Binding only needs the names to match the methods exactly.
		mNetCommandCallbacks.Add(1426, CMD_SPR_BANGHUI_RespondJoinKaoHuo);
		mNetCommandCallbacks.Add(1427, CMD_SPR_BANGHUI_RespondDrinkWine);
		mNetCommandCallbacks.Add(1428, CMD_SPR_BANGHUI_RespondKaoHuoData);
		mNetCommandCallbacks.Add(1702, CMD_SPR_BANGHUI_RespondDatiData);
		mNetCommandCallbacks.Add(1701, CMD_SPR_BANGHUI_RespondJoinDati);
		// STARTMEDITATERespond under 601 is separate from GETMEDITATETIMEINFORespond under 551. It
		// is also separate from the MEDITATE_GOODS entries under 1687 and 1303.
		mNetCommandCallbacks.Add(601, STARTMEDITATERespond);
		// COPYBATTLEID under 1817 and TRADECOMPLETESYNINFO under 898 lack the Respond suffix. They
		// are the last entries before the block reached through other type names.
		mNetCommandCallbacks.Add(1817, COPYBATTLEID);
		mNetCommandCallbacks.Add(898, TRADECOMPLETESYNINFO);
		// From here on, many entries point at members of other types rather than this class. Those
		// handlers run with whatever state their owning type holds when the message arrives, not
		// state kept by this class.
		mNetCommandCallbacks.Add(1800, ShareManager.RespondFriendData);
		// ShareManager takes 1800, 1801, 1811 and 1821 here, and 3118 to 3120 later. All seven are
		// reached through that name rather than through this.
		mNetCommandCallbacks.Add(1801, ShareManager.RespondZengSongResult);
		mNetCommandCallbacks.Add(1811, ShareManager.RespondFriendDataInTime);
		mNetCommandCallbacks.Add(1821, ShareManager.RespondPlatInfo);
		mNetCommandCallbacks.Add(1813, CMD_SPR_HUNTERRARITYINFO);
		mNetCommandCallbacks.Add(884, CMD_SPR_VIP_BUYAWARDRespond);
		// NOTIFYMOUNTSDATARespond under 1985 is the only this.-qualified line in this stretch. Its
		// id falls inside the 1979 to 1989 run that is added later with other handlers.
		mNetCommandCallbacks.Add(1985, this.NOTIFYMOUNTSDATARespond);
		mNetCommandCallbacks.Add(1505, CMD_SPR_GODDESS_BLESS_FLUSHRespond);
		mNetCommandCallbacks.Add(1504, CMD_SPR_GODDESS_PRAISERespond);
		mNetCommandCallbacks.Add(1613, CMDZHANYIN_JiHHUORespond);
		mNetCommandCallbacks.Add(881, CMD_SPR_EQUIP_RONGLIAN_Respond);
		mNetCommandCallbacks.Add(1614, CMDBUYPERSONALBOSSCOUNTRespond);
		mNetCommandCallbacks.Add(550, MingXiangAward);
		mNetCommandCallbacks.Add(551, GETMEDITATETIMEINFORespond);
		// ZhuanZhiDataManager takes 1507 to 1511 in order. RespondZhuanZhiData under 1950 is a
		// PlayZone member, a separate method despite the similar name.
		mNetCommandCallbacks.Add(1507, ZhuanZhiDataManager.RecieveCurZhuanZhiData);
		mNetCommandCallbacks.Add(1508, ZhuanZhiDataManager.RecieveSubmitZhuanZhiData);
		mNetCommandCallbacks.Add(1509, ZhuanZhiDataManager.RecieveRuneData);
		mNetCommandCallbacks.Add(1510, ZhuanZhiDataManager.RecievePutOnRune);
		mNetCommandCallbacks.Add(1511, ZhuanZhiDataManager.RecieveResetRune);
		mNetCommandCallbacks.Add(1687, CMD_SPR_GET_MEDITATE_GOODS_Respond);
		// GetFriendRequestRespond under 1513 and FriendRequestRespondMsg under 1516 are bound
		// without a type name. FriendsManager.RespondFriendItemDataChange under 3296 is a separate
		// entry.
		mNetCommandCallbacks.Add(1513, GetFriendRequestRespond);
		mNetCommandCallbacks.Add(1516, FriendRequestRespondMsg);
		mNetCommandCallbacks.Add(1512, CMDSDPropertyResponse);
		// CMDPETSTARUPResponse, CMDPETLEVELUPResponse and CMDPETTUPOResponse end in Response, not
		// Respond. Only the signature matters to the delegate.
		mNetCommandCallbacks.Add(1616, CMDPETSTARUPResponse);
		mNetCommandCallbacks.Add(1450, CMDPETCHANGEPropertyRespond);
		mNetCommandCallbacks.Add(1451, CMDCHANGEATITUDERespond);
		mNetCommandCallbacks.Add(1615, CMDPETLEVELUPResponse);
		mNetCommandCallbacks.Add(1617, CMDPETTUPOResponse);
		mNetCommandCallbacks.Add(1916, CMDCHAIJIEResponse);
		mNetCommandCallbacks.Add(1642, CMDNOTIFYTALKBUBBINGRespond);
		mNetCommandCallbacks.Add(1917, CMDFuMoResponse);
		mNetCommandCallbacks.Add(1919, CMDRongLianResponse);
		mNetCommandCallbacks.Add(1619, CMD_SPR_NOTIFY_NVHSEN_ATTACK_Respond);
		mNetCommandCallbacks.Add(1620, CMD_SPR_NOTIFY_PETUSEDATA_Respond);
		// ReputationCrownFlushResponse under 1517 and ReputationCrownUpgradeResponse under 1518
		// are a consecutive pair. The ids 1035, 1906, 1036 and 882 that follow have nothing to do
		// with them.
		mNetCommandCallbacks.Add(1517, ReputationCrownFlushResponse);
		mNetCommandCallbacks.Add(1518, ReputationCrownUpgradeResponse);
		mNetCommandCallbacks.Add(1035, NEWADDDECOATIONResponnd);
		mNetCommandCallbacks.Add(1906, NEWCOPYTARGETRespond);
		mNetCommandCallbacks.Add(1036, RefreshBangHuiData);
		mNetCommandCallbacks.Add(882, QUERYCOPYKILLMONSTERDICTRespond);

		// WangZheXiaGuManager, TieXueLuJingManager and DragonBattleManager each get seven ids
		// whose handler names follow one pattern: RespondError, RespondServerInfo,
		// RespondBattleInfo, RespondBraodCast, RespondBattleStartTime, RespondBattleResult and a
		// team-change method. Copying a block for another type means changing every id and the
		// type name on every line.
		mNetCommandCallbacks.Add(1908, WangZheXiaGuManager.RespondError);
		mNetCommandCallbacks.Add(1910, WangZheXiaGuManager.RespondServerInfo);
		mNetCommandCallbacks.Add(1911, WangZheXiaGuManager.RespondBattleInfo);
		mNetCommandCallbacks.Add(1912, WangZheXiaGuManager.RespondBraodCast);
		mNetCommandCallbacks.Add(1913, WangZheXiaGuManager.RespondBattleStartTime);
		mNetCommandCallbacks.Add(1914, WangZheXiaGuManager.RespondBattleResult);
		mNetCommandCallbacks.Add(1918, WangZheXiaGuManager.RespondBingHuoTeamChange);

		mNetCommandCallbacks.Add(1927, TieXueLuJingManager.RespondError);
		mNetCommandCallbacks.Add(1928, TieXueLuJingManager.RespondServerInfo);
		mNetCommandCallbacks.Add(1929, TieXueLuJingManager.RespondBattleInfo);
		mNetCommandCallbacks.Add(1930, TieXueLuJingManager.RespondBraodCast);
		mNetCommandCallbacks.Add(1931, TieXueLuJingManager.RespondBattleStartTime);
		mNetCommandCallbacks.Add(1932, TieXueLuJingManager.RespondBattleResult);
		mNetCommandCallbacks.Add(1933, TieXueLuJingManager.RespondTieXueTeamChange);

		mNetCommandCallbacks.Add(1970, DragonBattleManager.RespondError);
		mNetCommandCallbacks.Add(1971, DragonBattleManager.RespondServerInfo);
		mNetCommandCallbacks.Add(1972, DragonBattleManager.RespondBattleInfo);
		mNetCommandCallbacks.Add(1973, DragonBattleManager.RespondBraodCast);
		mNetCommandCallbacks.Add(1974, DragonBattleManager.RespondBattleStartTime);
		mNetCommandCallbacks.Add(1975, DragonBattleManager.RespondBattleResult);
		// Id 1976 binds DragonBattleManager.RespondTieXueTeamChange. The type name before the dot
		// decides which method runs, so this entry reaches DragonBattleManager's member, not the
		// one under 1933.
		mNetCommandCallbacks.Add(1976, DragonBattleManager.RespondTieXueTeamChange);

		// YongZheShiLianManager takes 1648 to 1652 in the order 1649, 1651, 1652, 1648, 1650. Each
		// of the five ids appears once in this block.
		mNetCommandCallbacks.Add(1649, YongZheShiLianManager.RespondServerResult);
		mNetCommandCallbacks.Add(1651, YongZheShiLianManager.RespondServerInfo);
		mNetCommandCallbacks.Add(1652, YongZheShiLianManager.RespondResetResult);
		mNetCommandCallbacks.Add(1648, YongZheShiLianManager.RespondRoundData);
		mNetCommandCallbacks.Add(1650, YongZheShiLianManager.RespondEnterFuBen);
		// InFightCantGoActivity under 1935 and MONSTERTALKRespond under 14007 go back to names
		// without a type prefix after the manager blocks.
		mNetCommandCallbacks.Add(1935, InFightCantGoActivity);
		mNetCommandCallbacks.Add(14007, MONSTERTALKRespond);
		
		mNetCommandCallbacks.Add(1621, this.UPDATECHAPTERDATARespond);
		mNetCommandCallbacks.Add(1627, this.NOTIFYROLEVIEWMODELRespond);
		mNetCommandCallbacks.Add(1630, this.REFRESHXUANSHANGTASKRespond);
		mNetCommandCallbacks.Add(1631, XUANSHANGTASKPANELINFORespond);
		mNetCommandCallbacks.Add(1639, GETNEWXUANSHANGTASKDATARespond);
		mNetCommandCallbacks.Add(1522, CHAXUNMEIRIHUOYUERespond);
		// QUERYDAILYZHIGOUINFO and QUERYDAILYZHIGOUGIFT under 1306 and 1307 are separate from the
		// ZHIGOU entries 3290 to 3292 near the end.
		mNetCommandCallbacks.Add(1675, QUERYINVESTINFORespond);
		mNetCommandCallbacks.Add(1676, QUERYBUYINVESTRespond);
		mNetCommandCallbacks.Add(1677, QUERYAWARDINVESTRespond);
		mNetCommandCallbacks.Add(1954, RECOVER_SPRITE_FRAGEMENTRespond);
		mNetCommandCallbacks.Add(1967, QUERY_KFSMONSTER_ITEMRespond);
		mNetCommandCallbacks.Add(1306, QUERYDAILYZHIGOUINFO);
		mNetCommandCallbacks.Add(1307, QUERYDAILYZHIGOUGIFT);
		mNetCommandCallbacks.Add(1803, CMD_SPR_QUERY_7DAY_ISOPENRespond);
		mNetCommandCallbacks.Add(1680, CMD_SPR_QUERY_7DAY_INFORespond);
		mNetCommandCallbacks.Add(1681, CMD_SPR_FEACH_7DAY_AWARDRespond);
		mNetCommandCallbacks.Add(1684, CMD_SPR_QUERY_7DAY_TASK_DATARespond);
		mNetCommandCallbacks.Add(1685, CMD_SPR_GET_TASK_NUM_AWARDRespond);
		// The DunPai_ entries 890 to 893 form a consecutive run, each bound once.
		mNetCommandCallbacks.Add(890, DunPai_Data);
		mNetCommandCallbacks.Add(891, DunPai_Shield_Up);
		mNetCommandCallbacks.Add(892, DunPai_Shield_Equip);
		mNetCommandCallbacks.Add(893, DunPai_Change);

		mNetCommandCallbacks.Add(1920, CHAXUNSHANGCHENGINFORespond);
		mNetCommandCallbacks.Add(1921, this.REFRESHSHORERespond);
		mNetCommandCallbacks.Add(1922, this.BUYGOODSBACKRespond);

		// GameStore takes 2020 and 2021 through its name. The nearby store ids 1920 to 1922 and
		// 1965 to 1966 go to handlers without a type prefix.
		mNetCommandCallbacks.Add(2020, GameStore.RespondAllShopData);
		mNetCommandCallbacks.Add(2021, GameStore.RespondFrequentlyUsedGoods);
		mNetCommandCallbacks.Add(1965, QUERY_SECRETSTORE_ITEMSRespond);
		mNetCommandCallbacks.Add(1966, BUY_SECRETSTORE_ITEMRespond);
		// The BINFEN entries 3068, 3069 and 3074 are added here. The CMD_SPR_CG_ entries 3070 to
		// 3073 come further down, so this id range is split between two groups.
		mNetCommandCallbacks.Add(3068, GETBINFEN_INFODATA);
		mNetCommandCallbacks.Add(3069, GETBINFEN_AWARDDATA);
		mNetCommandCallbacks.Add(3074, BinFenNOTIFYPROGRESS);
		mNetCommandCallbacks.Add(3305, CMD_SPR_NOTIFY_CONFIGRespond);
		mNetCommandCallbacks.Add(1635, XUANSHANGTASKGETTUIJIANLISTRespond);

		// The ZHANHUN-related ids are added as 1442, 1445, 1446, 1447, 1444 and finally 1441.
		mNetCommandCallbacks.Add(1442, NotifyZhunDataRespond);
		mNetCommandCallbacks.Add(1445, ZHANHUN_SCHEME_MODIFYRespond);
		mNetCommandCallbacks.Add(1446, ZHANHUN_SCHEME_Skillespond);
		mNetCommandCallbacks.Add(1447, ZHANHUN_SCHEME_Upgradeespond);
		mNetCommandCallbacks.Add(1444, ZHANHUN_SCHEME_ACTIVERespond);
		mNetCommandCallbacks.Add(1441, ZHANHUN_ERRORespond);
		mNetCommandCallbacks.Add(1638, ZUDUI_BOSS_DATARespond);
		mNetCommandCallbacks.Add(1641, NOTIFYSHOWMAPTELEPORTRespond);

		// NewBuffManager takes the consecutive ids 1455 to 1459 through its name, in order.
		mNetCommandCallbacks.Add(1455, NewBuffManager.BUFF_ADDRespond);
		mNetCommandCallbacks.Add(1456, NewBuffManager.BUFF_REMOVERespond);
		mNetCommandCallbacks.Add(1457, NewBuffManager.BUFF_UPDATERespond);
		mNetCommandCallbacks.Add(1458, NewBuffManager.BUFF_STATUSRespond);
		mNetCommandCallbacks.Add(1459, NewBuffManager.BUFF_EFFECTSRespond);


		mNetCommandCallbacks.Add(1926, IDENTIFIEDRespond);
		// The ids 786 to 789 are consecutive, and CMD_SPR_USE_TREASUREMAP_Respond under 787 sits
		// between handlers of a different naming style.
		mNetCommandCallbacks.Add(786, GetCangBaoTuPiontRespond);
		mNetCommandCallbacks.Add(787, CMD_SPR_USE_TREASUREMAP_Respond);
		mNetCommandCallbacks.Add(788, UseCangBaoTuEndRespond);
		mNetCommandCallbacks.Add(789, CangBoTuEventRespond);

		// 1301 and 1302 mirror 3293 and 3294, whose names carry NEW. All four ids bind separate
		// handlers.
		mNetCommandCallbacks.Add(1301, CMD_SPR_SECRESTORE_INFO_Respond);
		mNetCommandCallbacks.Add(1302, CMD_SPR_SECRESTORE_AWARD_Respond);
		mNetCommandCallbacks.Add(3293, CMD_SPR_NEWSECRESTORE_INFO_Respond);
		mNetCommandCallbacks.Add(3294, CMD_SPR_NEWSECRESTORE_AWARD_Respond);

		// The MOUNTSV2 ids 1979 to 1989 appear here except 1985, which was added earlier with
		// NOTIFYMOUNTSDATARespond. 1989 comes before 1988, and CMD_SPR_MOUNTSV2SKINOVER_Respond
		// takes 15123.
		mNetCommandCallbacks.Add(1979, CMD_SPR_MOUNTSV2_LEVELUP_Respond);
		mNetCommandCallbacks.Add(1980, CMD_SPR_MOUNTSV2_RANKUP_Respond);
		mNetCommandCallbacks.Add(1981, CMD_SPR_MOUNTSV2_TAKE_Respond);
		mNetCommandCallbacks.Add(1982, CMD_SPR_MOUNTSV2_RIDE_Respond);
		mNetCommandCallbacks.Add(1983, CMD_SPR_MOUNTSV2_EXCHANGE_Respond);
		mNetCommandCallbacks.Add(1984, CMD_SPR_MOUNTSV2_TAKESKIN_Respond);
		mNetCommandCallbacks.Add(1986, CMD_SPR_MOUNTSV2_ADDSKIN_Respond);
		mNetCommandCallbacks.Add(1987, CMD_SPR_MOUNTSV2_DELSKIN_Respond);
		mNetCommandCallbacks.Add(1989, CMD_SPR_MOUNTSV2_NEWLEVELUP_Respond);
		mNetCommandCallbacks.Add(1988, CMD_SPR_MOUNTSV2EQUIPTAKE_Respond);
		mNetCommandCallbacks.Add(15123, CMD_SPR_MOUNTSV2SKINOVER_Respond);
		// 3051 here and 3052 further down are separate KUAFU entries, added far apart.
		mNetCommandCallbacks.Add(3051, CMD_SPR_GET_KUAFU_CONDITION_Respond);

		// CMD_SPR_TENCENT_PAYTRY_Respond under 2010 and CMD_SPR_TENCENT_PAY_OPENSTATUS_respond
		// under 1964, further down, are separate entries.
		mNetCommandCallbacks.Add(2010, CMD_SPR_TENCENT_PAYTRY_Respond);
		mNetCommandCallbacks.Add(3116, CMD_SPR_FAIRYMONEYCHANGE_Respond);
		mNetCommandCallbacks.Add(3117, CMD_SPR_FAIRYSCORECHANGE_Respond);
		mNetCommandCallbacks.Add(2009, CMD_SPR_GET_FAIRY_GET_TUJIAN_PROP_Respond);
		// The DIG ids are added as 1341, 1343, 1340, 1346. CMD_DIGMONEY_CHANGE_Respond under 969
		// and CMD_DIGSCORE_CHANGE_Respond under 970 are separate.
		mNetCommandCallbacks.Add(1341, CMD_SPR_DIG_GET_DIGLOGINFO_Respond);
		mNetCommandCallbacks.Add(1343, CMD_SPR_DIG_DUIHUAN_TIMES_Respond);
		mNetCommandCallbacks.Add(1340, CMD_SPR_DIG_DUIHUAN_ITEM_Respond);
		mNetCommandCallbacks.Add(1346, CMD_SPR_DIG_BUY_GIFT_Respond);

		mNetCommandCallbacks.Add(1347, CMD_SPR_JULONG_MULTIPLE_TIME_Respond);
		// The CMD_STOC_ entries use only even ids: 3252, 3254 and 3256 here, and the GURUTALENT
		// ids 3232 to 3238. The ShiPinManager ids 3258 to 3280 are even as well.
		mNetCommandCallbacks.Add(3252, CMD_STOC_TTOO_GETINFO_RET_Respond);
		mNetCommandCallbacks.Add(3254, CMD_STOC_TTOO_DIG_RET_Respond);

		mNetCommandCallbacks.Add(3256, CMD_STOC_UPDATE_ORNAMENT_SCORE_Respond);
		mNetCommandCallbacks.Add(1348, CMD_SPR_CMD_SPR_QUERY_MULTIPLE_Respond);
		mNetCommandCallbacks.Add(1309, CMD_SPR_LUOLANCHENGZHAN_STATUS_Respond);

		// The handlers under 969, 2008, 970 and 1968 are four separate change routines. None of
		// them shares a method with the earlier currency entries.
		mNetCommandCallbacks.Add(969, CMD_DIGMONEY_CHANGE_Respond);

		mNetCommandCallbacks.Add(2008, CMD_FAIRYLINGJINGMONEY_CHANGE_Respond);
		mNetCommandCallbacks.Add(970, CMD_DIGSCORE_CHANGE_Respond);
		mNetCommandCallbacks.Add(1968, LuckMoneyChangeRespond);

		mNetCommandCallbacks.Add(3052, CMD_SPR_CHECK_KUAFU_CONDITION_FAILED_Respond);

		//转职回调命令
		mNetCommandCallbacks.Add(1950, RespondZhuanZhiData);//转职
		// RespondZhuanZhiData and RespondPataSweepResult carry no type prefix, so they resolve on
		// PlayZone even though their names start with Respond like the manager methods.
		mNetCommandCallbacks.Add(1951, RespondPataSweepResult);

		// The HUNQI entries 1530 and 1531 and the ZhiXian entries 1644 to 1646 and 1654 to 1655 go
		// to PlayZone names. 1655 comes before 1654.
		mNetCommandCallbacks.Add(1530, CMD_SPR_GET_HUNQI_DATARespond);
		mNetCommandCallbacks.Add(1531, CMD_SPR_HUNQI_LVL_UPRespond);
		mNetCommandCallbacks.Add(1644, GetRewardBackRespond);
		mNetCommandCallbacks.Add(1645, GetAllZhiXianTaskBackRespond);
		mNetCommandCallbacks.Add(1646, GetOneZhiXianTaskBackRespond);
		mNetCommandCallbacks.Add(1655, OneZhiXianDataRespond);
		mNetCommandCallbacks.Add(1654, GetAllZhiXianTaskRespond);
		// TeamUIManager takes eleven ids, ten of them between 1541 and 1576 in no numeric order.
		// The eleventh, 1304, is well below that range.
		mNetCommandCallbacks.Add(1541, TeamUIManager.RespondTeamApplyResult);
		mNetCommandCallbacks.Add(1544, TeamUIManager.RespondTeamAgreeRefuseInviteResult);
		mNetCommandCallbacks.Add(1574, TeamUIManager.RespondTeamTargetChange);
		mNetCommandCallbacks.Add(1573, TeamUIManager.RespondTeamMatchState);
		mNetCommandCallbacks.Add(1570, TeamUIManager.RespondNewTeamData);
		mNetCommandCallbacks.Add(1551, TeamUIManager.RespondRoleMatchTeam);
		mNetCommandCallbacks.Add(1549, TeamUIManager.RespondTeamListData);
		mNetCommandCallbacks.Add(1554, TeamUIManager.RespondTeamApplyListData);
		mNetCommandCallbacks.Add(1572, TeamUIManager.RespondTeamConfirmState);
		mNetCommandCallbacks.Add(1576, TeamUIManager.RespondTeamInviteListData);
		mNetCommandCallbacks.Add(1571, TeamUIManager.RespondTeamMemberData);
		mNetCommandCallbacks.Add(1304, TeamUIManager.RespondTeamNotifyFriend);
		// CMD_SPR_NOTIFY_COPY_MONSTER_POS_Respond under 1210 is bound without a type prefix. It
		// sits between the TeamUIManager block and the fully qualified entry.
		mNetCommandCallbacks.Add(1210, CMD_SPR_NOTIFY_COPY_MONSTER_POS_Respond);
		// A fully qualified type name is used here, so this entry resolves to that namespace even
		// if another type of the same short name is in scope.
		mNetCommandCallbacks.Add(1936, AldaRix.GameEngine.Logic.ActivityTipManager.RespondPlayerInOtherActivity);

		//个人BOSS首领奖励
		mNetCommandCallbacks.Add(1938, ZuDuiGeRenBossAwardRespond);
		// PlatSDKEventListening.OnRcvTssDatafromServer takes 3002 through another type name, not
		// through this.
		mNetCommandCallbacks.Add(3002, PlatSDKEventListening.OnRcvTssDatafromServer);

		//线路扩展
		mNetCommandCallbacks.Add(900, MapLineDataRespond);

		//卖王
		mNetCommandCallbacks.Add(3100, MaiWangDataManager.RespondUIInfo);
		// MaiWangDataManager takes 3100 to 3105 here in order, and 3106 is added much later. The
		// QiangMaiDataManager ids 3108 to 3110 fall between them and are added as 3109, 3110,
		// 3108.
		mNetCommandCallbacks.Add(3101, MaiWangDataManager.RespondSupport);
		mNetCommandCallbacks.Add(3102, MaiWangDataManager.RespondPageInfo);
		mNetCommandCallbacks.Add(3103, MaiWangDataManager.RespondJoin);
		mNetCommandCallbacks.Add(3104, MaiWangDataManager.RespondSearch);
		mNetCommandCallbacks.Add(3105, MaiWangDataManager.RespondLastKingData);

		//抢麦信息
		mNetCommandCallbacks.Add(3109, QiangMaiDataManager.RespondOnMicPeopleData);
		mNetCommandCallbacks.Add(3110, QiangMaiDataManager.RespondRoomID);
		mNetCommandCallbacks.Add(3108, QiangMaiDataManager.RespondOnMicResult);

		//公会拍卖
		mNetCommandCallbacks.Add(1469, CMD_SPR_BANGHUI_PAIMAI_QUERY_PAIMAI_INFO_Respond);
		// The PAIMAI ids 1469 to 1475 are consecutive and added in order, each with its own
		// handler.
		mNetCommandCallbacks.Add(1470, CMD_SPR_BANGHUI_PAIMAI_BIDDING_Respond);
		mNetCommandCallbacks.Add(1471, CMD_SPR_BANGHUI_PAIMAI_BUY_Respond);
		mNetCommandCallbacks.Add(1472, CMD_SPR_BANGHUI_PAIMAI_QUERY_RECORD_Respond);
		mNetCommandCallbacks.Add(1473, CMD_SPR_BANGHUI_PAIMAI_TAKE_FENGHONG_Respond);
		mNetCommandCallbacks.Add(1474, CMD_SPR_BANGHUI_PAIMAI_QUERY_MY_RECORD_Respond);
		mNetCommandCallbacks.Add(1475, CMD_SPR_BANGHUI_PAIMAI_PUSH_FEN_HONG_MONEY_Respond);



		//运营平台图标信息
		mNetCommandCallbacks.Add(1370, CMD_SPR_YUN_YING_ACTIVITY_H5_INFO_Respond);

		//CMD_SPR_NETBROKEN_Respond
		mNetCommandCallbacks.Add(5000, CMD_SPR_NETBROKEN_Respond);

		// 防沉迷
		mNetCommandCallbacks.Add(3063, CMD_FCM_REMINDED_Respond);

		//消费返利回调
		mNetCommandCallbacks.Add(1671, CMD_SPR_GET_CONSUME_FANLI_Respond); //领取积分类消费返利
		// 1671 and 1670 are added in reverse order. The trailing comment on the 1671 line applies
		// to that line only.
		mNetCommandCallbacks.Add(1670, CMD_SPR_QUERY_CONSUME_FANLI_Respond);

		mNetCommandCallbacks.Add(1303, CMD_SPR_NOTIFYMEDITATEGOODS_Respond);

		// The YUNSHI and SHARELUCK ids 1462 to 1468 are added with 1468 and 1467 before 1463 and
		// 1464. Each has one handler.
		mNetCommandCallbacks.Add(1462, CMD_SPR_BANGHUI_GETMEMBERYUNSHILIST_Respond);

		mNetCommandCallbacks.Add(1465, CMD_SPR_BANGHUI_NOTIFYSHARELUCKDATA_Respond);
		mNetCommandCallbacks.Add(1466, CMD_SPR_BANGHUI_SHARELUCKREQUESTLIST_Respond);
		mNetCommandCallbacks.Add(1468, CMD_SPR_BANGHUI_ACCEPTROLESHARELUCK_Respond);
		mNetCommandCallbacks.Add(1467, CMD_SPR_BANGHUI_CLEARSHARELUCKREQUESTLIST_Respond);
		mNetCommandCallbacks.Add(1463, CMD_SPR_BANGHUI_REQUESTSHAREYUNSHI_Respond);
		mNetCommandCallbacks.Add(1464, CMD_SPR_BANGHUI_SHAREYUNSHI_Respond);


		// The LEAGUEARENA ids 1990 to 2007 are added starting from 1999. 1186, 1187 and 1193 below
		// are separate LEAGUE_PK and FIGHT_TEAM entries.
		mNetCommandCallbacks.Add(1999, CMD_SPR_LEAGUEARENA_PLAYER_Respond);
		mNetCommandCallbacks.Add(1990, CMD_SPR_LEAGUEARENA_SINGUP_Respond);
		mNetCommandCallbacks.Add(2004, CMD_SPR_LEAGUEARENA_UNSINGUP_Respond);
		mNetCommandCallbacks.Add(1992, CMD_SPR_LEAGUEARENA_NOTIFYMATCHING_Respond);
		mNetCommandCallbacks.Add(1993, CMD_SPR_LEAGUEARENA_READY_Respond);
		mNetCommandCallbacks.Add(2003, CMD_SPR_LEAGUEARENA_TAKEAWARD_Respond);
		mNetCommandCallbacks.Add(2005, CMD_SPR_LEAGUEARENA_GETZHANDOULOG_Respond);
		mNetCommandCallbacks.Add(2007, CMD_SPR_LEAGUEARENA_NOTIFYSCENEMUBIAO_Respond);
		mNetCommandCallbacks.Add(2006, CMD_SPR_LEAGUEARENA_NOTIFYSCENETIME_Respond);
		mNetCommandCallbacks.Add(1995, CMD_SPR_LEAGUEARENA_NOTIFYPOINT_Respond);
		mNetCommandCallbacks.Add(1996, CMD_SPR_LEAGUEARENA_KILLRESULT_Respond);
		mNetCommandCallbacks.Add(1997, CMD_SPR_LEAGUEARENA_FIGHTRESULT_Respond);
		mNetCommandCallbacks.Add(2001, CMD_SPR_LEAGUEARENA_KILLINFO_Respond);

		mNetCommandCallbacks.Add(1186, CMD_SPR_LEAGUE_PK_KILLRESULT_Respond);
		mNetCommandCallbacks.Add(1187, CMD_SPR_LEAGUE_PK_KILLINFO_Respond);
		mNetCommandCallbacks.Add(1193, CMD_SPR_FIGHT_TEAM_PK_FIGHTRESULT_Respond);

		//皇座相关
		mNetCommandCallbacks.Add(1194, CMD_SPR_KINGOFBATTLE_GET_PAGE_INFOR_Respond);
		// The KINGOFBATTLE entries 1184 to 1215 mix handlers without a type prefix with
		// FightTeamFightManager's 1819 and 1820. CMD_CMD_SPR_KINGOFBATTLE_SIDE_SCORE_Respond must
		// match its method name exactly, doubled prefix included.
		mNetCommandCallbacks.Add(1184, CMD_CMD_SPR_KINGOFBATTLE_SIDE_SCORE_Respond);
		mNetCommandCallbacks.Add(1195, CMD_SPR_KINGOFBATTLE_SIDE_HP_Respond);
		mNetCommandCallbacks.Add(1196, CMD_SPR_KINGOFBATTLE_SIDE_Name_Respond);
		mNetCommandCallbacks.Add(1185, CMD_SPR_KINGOFBATTLE_SELF_SCORE_Respond);
		mNetCommandCallbacks.Add(1198, CMD_SPR_KINGOFBATTLE_RealPKInfor_Respond);
		mNetCommandCallbacks.Add(1819, FightTeamFightManager.RespondJoinKingOfBattle);
		mNetCommandCallbacks.Add(1820, FightTeamFightManager.RespondEnterKingOfBattle);
		mNetCommandCallbacks.Add(1189, CMD_SPR_KINGOFBATTLE_TELEPORT_Respond);
		mNetCommandCallbacks.Add(1208, CMD_SPR_KINGOFBATTLE_IN_MINE_STATE_Respond);
		mNetCommandCallbacks.Add(1209, CMD_SPR_KINGOFBATTLE_ALL_ACTIVE_MONSTER_Respond);
		mNetCommandCallbacks.Add(1215, CMD_SPR_KINGOFBATTLE_ALL_BUFFER_INFOR_Respond);

		mNetCommandCallbacks.Add(1486, CMD_SPR_BANGHUI_JIJINFENHONG_TAKE_Respond);

		mNetCommandCallbacks.Add(1308, CMD_SPR_LUOLANCHENGZHAN_INITDATA_Respond);

		
		mNetCommandCallbacks.Add(1810, CMD_SPR_SYNC_BOSS_FIRST_ATTACKER_TYPE_Respond);
		// 腾讯支付是否开启
		mNetCommandCallbacks.Add(1964, CMD_SPR_TENCENT_PAY_OPENSTATUS_respond);
		mNetCommandCallbacks.Add(901, CMD_PARALLEL_CHANGE_Respond);
        
		mNetCommandCallbacks.Add(896, CMD_SPR_HAVEALREADY_MAX_LEVEL_respond);
		mNetCommandCallbacks.Add(1305, CMD_SPR_FaHongBao_respond);
		// CMD_SPR_ZhuangBeiZhuiJia under 867 and ZhuangBeiZhuiJiaReQureNextCMD under 888 are
		// separate handlers.
		mNetCommandCallbacks.Add(867, CMD_SPR_ZhuangBeiZhuiJia);
		mNetCommandCallbacks.Add(888, ZhuangBeiZhuiJiaReQureNextCMD);

		// 1310 to 1312 follow 1308 and 1309, which are added earlier. Together they cover 1308 to
		// 1312, one handler per id.
		mNetCommandCallbacks.Add(1310, CMD_SPR_LUOLANCHENGZHAN_KILLDATA_Reapond);
		mNetCommandCallbacks.Add(1311, CMD_SPR_LUOLANCHENGZHAN_OPENTIPS_Respond);
		mNetCommandCallbacks.Add(1312, CMD_SPR_LUOLANCHENGZHAN_CAMPFLAGS_Respond);

		mNetCommandCallbacks.Add(1345, CMD_SPR_BROADCAST_COMMON_MSG_Reapond);
		// Id 27 is registered alongside unrelated ids; it is matched only by value like every
		// other entry.
		mNetCommandCallbacks.Add(27, CMD_KICKED_OUT_PLAYER_Reapond);
		// The CHALLENGE ids 1822 to 1829 are a consecutive run added in order, each bound once.
		mNetCommandCallbacks.Add(1822, CMD_SPR_CHALLENGE_INVITE_Reapond);
		mNetCommandCallbacks.Add(1823, CMD_SPR_CHALLENGE_INVITE_NOTIFY_Reapond);
		mNetCommandCallbacks.Add(1824, CMD_SPR_CHALLENGE_RESPONSE_Reapond);
		mNetCommandCallbacks.Add(1825, CMD_SPR_CHALLENGE_REFUSE_Reapond);
		mNetCommandCallbacks.Add(1826, CMD_SPR_CHALLENGE_STARTCD_Reapond);
		mNetCommandCallbacks.Add(1827, CMD_SPR_CHALLENGE_FINISH_Reapond);
		mNetCommandCallbacks.Add(1828, CMD_SPR_CHALLENGE_LEAVE_Reapond);
		mNetCommandCallbacks.Add(1829, CMD_SPR_CHALLENGE_ENTER_Reapond);

		// The FIRECRACKER ids 14993 to 14996 are numerically close to 14990, 14991 and 14997.
		// Those three are added elsewhere in this method.
		mNetCommandCallbacks.Add(14993, CMD_SPR_GET_FIRECRACKER_AWARD_Reapond);
		mNetCommandCallbacks.Add(14994, CMD_SPR_GET_FIRECRACKER_GET_AWARD_Reapond);
		mNetCommandCallbacks.Add(14995, CMD_SPR_GET_TODAY_LOTTERY_SIZE_Reapond);
		mNetCommandCallbacks.Add(14996, CMD_SPR_CMD_SPR_GET_FIRECRACKER_GET_CONFIG_INFOR_Reapond);

		//失落塔回调
		mNetCommandCallbacks.Add(1350, CMD_SPR_LOST_TOWER_SYN_BATTLEINFO_Reapond);
		// 1350 to 1352 are added in order. 1830 to 1832 follow, with 1832 before 1831.
		mNetCommandCallbacks.Add(1351, CMD_SPR_LOST_TOWER_FIGHTING_END_Reapond);
		mNetCommandCallbacks.Add(1352, CMD_SPR_LOST_TOWER_ENTER_NEXT_FLOOR_END_Reapond);
		mNetCommandCallbacks.Add(1830, CMD_SPR_FAIRY_GETQUALITY_TUJIAN_Reapond);
        mNetCommandCallbacks.Add(1832, CMD_SPR_FAIRY_GET_PORPS_Reapond);
        mNetCommandCallbacks.Add(1831, CMD_SPR_FAIRY_OPERATOR_ERROR_CODE_Reapond);

		// Id 3106 is registered far from the other 3100–3105 entries of the same manager. When
		// adding ids to that group, search the whole method for duplicates, not only the nearby
		// block.
		mNetCommandCallbacks.Add(3106, MaiWangDataManager.RespondKingRoomID);
		// The MingWen entries 15058 to 15062, 15068 and 15091 each have a separate handler. The
		// last two are not contiguous with the first five.
		mNetCommandCallbacks.Add(15058, CMD_SPR_ZhuangPeiMingWen_Reapond);
		mNetCommandCallbacks.Add(15059, CMD_SPR_XieZaiMingWen_Reapond);
		mNetCommandCallbacks.Add(15060, CMD_SPR_XiLianMingWen_Reapond);
		mNetCommandCallbacks.Add(15061, CMD_SPR_XiLianCaoZuoMingWen_Reapond);
		mNetCommandCallbacks.Add(15062, CMD_SPR_HuiShouMingWen_Reapond);
		mNetCommandCallbacks.Add(15068, CMD_SPR_MingWenTaoZhuangProperty_Reapond);

		mNetCommandCallbacks.Add(15091, CMD_SPR_MingWenQiangHua_Reapond);

		// 3113 is added before 3112. CMD_SPR_ForbidFunList under 3114 lacks the Respond suffix.
		mNetCommandCallbacks.Add(3113, CMD_SPR_LOSTCITY_STATE_Reapond);
		mNetCommandCallbacks.Add(3112, CMD_SPR_LOSTCITY_ENTER_Reapond);
		mNetCommandCallbacks.Add(3114, CMD_SPR_ForbidFunList);
		mNetCommandCallbacks.Add(1371, CMD_CMD_SPR_NOTIFY_DIALOGBOX_MSG_Respond);
		// SensitiveOperationUILogic takes 17206 to 17209 through its name, added as 17206, 17209,
		// 17207, 17208.
		mNetCommandCallbacks.Add(17206, SensitiveOperationUILogic.RespondSensitive);
		mNetCommandCallbacks.Add(17209, SensitiveOperationUILogic.RespondSendSMS);
		mNetCommandCallbacks.Add(17207, SensitiveOperationUILogic.RespondBindPhone);
		mNetCommandCallbacks.Add(17208, SensitiveOperationUILogic.RespondVerifySMS);
		mNetCommandCallbacks.Add(3220, CMD_SPR_NEWYEAR_INFOS_Respond);
		mNetCommandCallbacks.Add(3221, CMD_SPR_NEWYEAR_AWARD_Respond);
		mNetCommandCallbacks.Add(3306, D_SPR_NEWYEAR_ACTIVITY_LIST_Respond);

		// The ZHIGOU entries 3290 to 3292 are added with 3290 last.
		mNetCommandCallbacks.Add(3291, CMD_SPR_ZHIGOUHUODONGLIST_Respond);
		mNetCommandCallbacks.Add(3292, CMD_SPR_CANBUYZHIGOU_Respond);
		mNetCommandCallbacks.Add(3290, CMD_SPR_ZHIGOUHUODONG_OPENTIME_Respond);

        mNetCommandCallbacks.Add(2011, CMD_CHANGE_ROLE_NAME_Respond);

		mNetCommandCallbacks.Add(3232, CMD_STOC_GURUTALENT_GETINFORET_Respond);
		mNetCommandCallbacks.Add(3234, CMD_STOC_GURUTALENT_INPUTEXPRET_Respond);
		mNetCommandCallbacks.Add(3236, CMD_STOC_GURUTALENT_TALENTSKILLADDPOINTRET_Respond);
		mNetCommandCallbacks.Add(3238, CMD_STOC_GURUTALENT_CLEARALLTALENTPOINTSRET_Respond);

		// The guild enemy and league ids 1487 to 1494 are added as 1488, 1489, 1487, then 1494,
		// then 1490 to 1493. Each of these eight ids appears once in this block.
		mNetCommandCallbacks.Add(1488, CMD_SPR_BANGHUI_ADD_ENEMY_LIST_Respond);
		mNetCommandCallbacks.Add(1489, CMD_SPR_BANGHUI_REMOVE_ENEMY_LIST_Respond);
		mNetCommandCallbacks.Add(1487, CMD_SPR_BANGHUI_DECLARE_WAR_Respond);
		mNetCommandCallbacks.Add(1494, CMD_SPR_BANGHUI_NOTIFY_LEAGUE_STATE_Respond);
		mNetCommandCallbacks.Add(1490, CMD_SPR_BANGHUI_REQUST_LEAGUE_Respond);
		mNetCommandCallbacks.Add(1491, CMD_SPR_BANGHUI_APPLY_LEAGUE_Respond);
		mNetCommandCallbacks.Add(1492, CMD_SPR_BANGHUI_REFUSE_LEAGUE_Respond);
		mNetCommandCallbacks.Add(1493, CMD_SPR_BANGHUI_DISMISS_LEAGUE_Respond);

		mNetCommandCallbacks.Add(1372, CMD_SPR_BANGHUI_SKILLUP_Respond);
		mNetCommandCallbacks.Add(1373, CMD_SPR_BANGHUI_SKILL_NOTIFY_Respond);

		// ShareManager takes 3118 to 3120 here. NotifyQQPush starts with Notify, not Respond, but
		// binds the same way.
		mNetCommandCallbacks.Add(3118, ShareManager.NotifyQQPush);
		mNetCommandCallbacks.Add(3119, ShareManager.RespondSendQQPush);
		mNetCommandCallbacks.Add(3120, ShareManager.RespondQQPushInfo);

		// ShareBoxUILogic.RespondShareWXBox under 14997 is reached through that type name, not
		// through this.
		mNetCommandCallbacks.Add(14997, ShareBoxUILogic.RespondShareWXBox);

		// 845 and 846 are numerically close to 847 and 848 but are added far from them.
		mNetCommandCallbacks.Add(845, CMD_SPR_GET_ADMIRE_Respond);
		mNetCommandCallbacks.Add(846, CMD_SPR_ADD_ADMIRE_Respond);

		// The SURFACE ids 15094 to 15102 are added with 15100 before 15098 and 15102 before 15101.
		mNetCommandCallbacks.Add(15094, CMD_SURFACE_LIST_Respond);
		mNetCommandCallbacks.Add(15095, CMD_SURFACE_LOAD_Respond);
		mNetCommandCallbacks.Add(15096, CMD_SURFACE_UNLOAD_Respond);
		mNetCommandCallbacks.Add(15097, CMD_SURFACE_SETTING_Respond);
		mNetCommandCallbacks.Add(15100, CMD_SURFACE_NORIFY_ARROUND_Respond);
		mNetCommandCallbacks.Add(15098, CMD_SURFACE_OVERTIME_Respond);
		mNetCommandCallbacks.Add(15102, CMD_SURFACE_NORIFY_ARROUND_EQUIP_Respond);
		mNetCommandCallbacks.Add(15101, CMD_SURFACE_SETTING_EQUIP_Respond);

		// The SURFACE_CHEST ids 15127 to 15132 and the S2C Surface ids 15139 to 15143 further down
		// are two separate groups, each id bound once.
		mNetCommandCallbacks.Add(15127, CMD_SURFACE_CHEST_LOAD_Respond);
		mNetCommandCallbacks.Add(15128, CMD_SURFACE_CHEST_UNLOAD_Respond);
		mNetCommandCallbacks.Add(15129, CMD_SURFACE_CHEST_OVERTIME_Respond);
		mNetCommandCallbacks.Add(15131, CMD_SURFACE_CHEST_LIST_Respond);
		mNetCommandCallbacks.Add(15132, CMD_SURFACE_CHEST_OPEN_POSITION_Respond);

		//元素之心相关命令回调
		mNetCommandCallbacks.Add(2013, CMD_SPR_ELEMENT_HEART_REFINE_Respond);
		// The element heart ids 2012 to 2019 are added starting with 2013, and each appears once
		// in this block. The entries 720 to 726 bind other handlers.
		mNetCommandCallbacks.Add(2014, CMD_SPR_ELEMENT_HEART_CULTIVATE_Respond);
		mNetCommandCallbacks.Add(2012, CMD_SPR_ELEMENT_HEART_TAKE_UNTAKE_Respond);
		mNetCommandCallbacks.Add(2016, CMD_SPR_ELEMENT_HEART_QUERY_INFO_Respond);
		mNetCommandCallbacks.Add(2017, CMD_SPR_ELEMENT_HEART_BAG_RESET_Respond);
		mNetCommandCallbacks.Add(2015, CMD_SPR_ELEMENT_POWDER_MONEY_CHANGE_Respond);
		mNetCommandCallbacks.Add(2018, CMD_SPR_ELEMENT_HEART_POS_OPEN_Respond);
		mNetCommandCallbacks.Add(2019, CMD_SPR_ELEMENT_HEART_SPLITE_GOODS_Respond);


		mNetCommandCallbacks.Add(3225, CMD_SPR_BANGHUI_PROSPERITY_INFOSRespond);
		// HuanYingSiYuanManager takes eight ids from 10212 to 10223 through its name, in mixed
		// order.
		mNetCommandCallbacks.Add(10212, HuanYingSiYuanManager.RespondError);
		mNetCommandCallbacks.Add(10215, HuanYingSiYuanManager.RespondTeamChange);
		mNetCommandCallbacks.Add(10223, HuanYingSiYuanManager.RespondActivityStatus);
		mNetCommandCallbacks.Add(10216, HuanYingSiYuanManager.RespondServerInfo);
		mNetCommandCallbacks.Add(10217, HuanYingSiYuanManager.RespondBattleInfo);
		mNetCommandCallbacks.Add(10220, HuanYingSiYuanManager.RespondSelfBattleInfo);
		mNetCommandCallbacks.Add(10218, HuanYingSiYuanManager.RespondBattleResult);
		mNetCommandCallbacks.Add(10219, HuanYingSiYuanManager.RespondRankInfo);


		mNetCommandCallbacks.Add(15124, QUERY_JingLianBindRespond);
		mNetCommandCallbacks.Add(15125, QUERY_DoJingLianRespond);
		mNetCommandCallbacks.Add(15126, QUERY_JingLianSaveRespond);

		mNetCommandCallbacks.Add(736, QUERY_WingZhuLingRespond);
		mNetCommandCallbacks.Add(737, QUERY_HolyShieldUpgradeRespond);
		mNetCommandCallbacks.Add(738, QUERY_HolyShieldRecoveryHPRespond);
		
		// The Thearchy entries share the 10224 to 10238 range with GETZHONGSHEN_GOODSLISTRespond
		// under 10226 and 10228 and the GODTREASURE entries under 10229, 10230 and 10234. A new id
		// in this range must avoid all of those.
		mNetCommandCallbacks.Add(10224, QUERY_ThearchyQueryRespond);
		mNetCommandCallbacks.Add(10225, QUERY_ThearchyDrawRespond);
		mNetCommandCallbacks.Add(10231, QUERY_ThearchyBuyGiftRespond);
		mNetCommandCallbacks.Add(10233, QUERY_ThearchyRecordRespond);
		mNetCommandCallbacks.Add(10236, QUERY_ThearchyEliteRespond);
		mNetCommandCallbacks.Add(10237, QUERY_ThearchyKeyRespond);
		mNetCommandCallbacks.Add(10238, QUERY_ThearchyBroadcastRespond);
		mNetCommandCallbacks.Add(10232, QUERY_ThearchyRankAwardRespond);
		mNetCommandCallbacks.Add(3240, UPDDATE_TowerDataRespond);
		mNetCommandCallbacks.Add(3241, TOWER_SWEEPRespond);

		// The FLOWER ids 10245 to 10248 are consecutive and added in order. One of the four
		// handlers uses a CMD_GS_ prefix.
		mNetCommandCallbacks.Add(10245, CMD_SPR_FLOWER_SENDRespond);
		mNetCommandCallbacks.Add(10246, CMD_GS_FLOWER_NOTICE_SENDRESULTINFORespond);
		mNetCommandCallbacks.Add(10247, CMD_SPR_FLOWER_GETLOGINFORespond);
		mNetCommandCallbacks.Add(10248, CMD_SPR_FLOWER_ROLEDATINFORespond);

		//饰品相关命令回调

		mNetCommandCallbacks.Add(3264, ShiPinManager.RespondOranmentInfo);
		mNetCommandCallbacks.Add(3266, ShiPinManager.RespondLingWenOfOranment);
		mNetCommandCallbacks.Add(3268, ShiPinManager.RespondUnLockHole);
		mNetCommandCallbacks.Add(3270, ShiPinManager.RespondOrnamentInlay);
		mNetCommandCallbacks.Add(3274, ShiPinManager.RespondOrnamentTakeOff);
		mNetCommandCallbacks.Add(3276, ShiPinManager.RespondShengJi);
		mNetCommandCallbacks.Add(3278, ShiPinManager.RespondShengXing);
		mNetCommandCallbacks.Add(3280, ShiPinManager.RespondHuiShou);
		mNetCommandCallbacks.Add(3258, ShiPinManager.RespondOrnamentValue);

		mNetCommandCallbacks.Add(3296, FriendsManager.RespondFriendItemDataChange);
		mNetCommandCallbacks.Add(15138, JuBaoRespond);

		// The CMD_SPR_CG_ ids 3070 to 3073 are added starting with 3073. Together with BINFEN's
		// 3068, 3069 and 3074 they fill 3068 to 3074 without overlap.
		mNetCommandCallbacks.Add(3073, CMD_SPR_CG_EXCHANGE_GOODSRespond);
		mNetCommandCallbacks.Add(3070, CMD_SPR_CG_GET_EXCHANGE_LIMITSRespond);
		mNetCommandCallbacks.Add(3072, CMD_SPR_CG_GET_GOODS_INFORespond);
		mNetCommandCallbacks.Add(3071, CMD_SPR_CG_GET_GOODS_BUYRespond);

		// The S2C Surface ids 15139 to 15143 are consecutive and added in order.
		mNetCommandCallbacks.Add(15139, CMD_S2C_SurfaceLevelUpRespond);
		mNetCommandCallbacks.Add(15140, CMD_S2C_SurfaceStarUpRespond);
		mNetCommandCallbacks.Add(15141, CMD_S2C_SurfaceRecycleRespond);
		mNetCommandCallbacks.Add(15142, CMD_S2C_SurfaceMoneyChangeRespond);
		mNetCommandCallbacks.Add(15143, CMD_S2C_SurfaceAllListRespond);

		// The bag ids 17215 to 17221 each appear once here, in mixed order, and
		// CMD_SPR_BAG_DESTORYRespond takes 17237.
		mNetCommandCallbacks.Add(17215, CMD_SPR_BAG_UNLOCKRespond);
		mNetCommandCallbacks.Add(17216, CMD_SPR_BAG_GET_GOODSRespond);
		mNetCommandCallbacks.Add(17220, CMD_SPR_BAG_MOVE_GOODSRespond);
		mNetCommandCallbacks.Add(17217, CMD_SPR_BAG_MOVE_ALLGOODSRespond);
		mNetCommandCallbacks.Add(17219, CMD_SPR_BAG_RESETRespond);
		mNetCommandCallbacks.Add(17218, CMD_SPR_BAG_GRID_UNLOCKRespond);
		mNetCommandCallbacks.Add(17221, CMD_SPR_BAG_GRIDTICKRespond);
		mNetCommandCallbacks.Add(17237, CMD_SPR_BAG_DESTORYRespond);

		//夺宝奇兵相关
		mNetCommandCallbacks.Add(10255, ShenYuanZhengBaDataManager.RespondGetMapInfo);
		// ShenYuanZhengBaDataManager takes 10255 to 10261 through its name, in order.
		mNetCommandCallbacks.Add(10256, ShenYuanZhengBaDataManager.RespondGetLingDiInfo);
		mNetCommandCallbacks.Add(10257, ShenYuanZhengBaDataManager.RespondEnterLingDiInfo);
		mNetCommandCallbacks.Add(10258, ShenYuanZhengBaDataManager.RespondGetAwardInfo);
		mNetCommandCallbacks.Add(10259, ShenYuanZhengBaDataManager.RespondSceneJieSuanInfo);
		mNetCommandCallbacks.Add(10260, ShenYuanZhengBaDataManager.RespondSceneInfoSync);
		mNetCommandCallbacks.Add(10261, ShenYuanZhengBaDataManager.RespondSceneQiZhiPos);

		// BaBieTaDataManager takes 3243 to 3246 and also 971, which is far below the others.
		mNetCommandCallbacks.Add(3244, BaBieTaDataManager.RespondUIData);
		mNetCommandCallbacks.Add(3243, BaBieTaDataManager.RespondRankUIData);
		mNetCommandCallbacks.Add(971, BaBieTaDataManager.RespondDamageData);
		mNetCommandCallbacks.Add(3245, BaBieTaDataManager.RespondFuBenInitData);
		mNetCommandCallbacks.Add(3246, BaBieTaDataManager.RespondAwardUIData);

		// The LingYuManager methods carry CMD_ style names, but the delegates resolve on
		// LingYuManager, not on PlayZone.
		mNetCommandCallbacks.Add(3075, LingYuManager.CMD_SPR_GET_WINGLINGYU_LIST_DOWNMSG);
		mNetCommandCallbacks.Add(3076, LingYuManager.CMD_SPR_WINGLINGYU_UPLEVEL_DOWNMSG);
		
		mNetCommandCallbacks.Add(15144, FashionFuLingManager.RespondFashionFuLing);

		// 3299 binds HeFuHuoDongDataManager, while 3297, 3298, 3300 and 3301 bind
		// HeFuRecordUpManager. The type name on each line decides whose method runs.
		mNetCommandCallbacks.Add(3297, HeFuRecordUpManager.CMD_SPR_MERGESERVER_INFOS_DownMsg);
		mNetCommandCallbacks.Add(3298, HeFuRecordUpManager.CMD_SPR_MERGESERVER_AWARD_DownMsg);
		mNetCommandCallbacks.Add(3299, HeFuHuoDongDataManager.RespondHeFuHuoDongOpenTime);
		mNetCommandCallbacks.Add(3300, HeFuRecordUpManager.ReturnHeFuHuoDongStoreBuyItem);
		mNetCommandCallbacks.Add(3301, HeFuRecordUpManager.ReturnHeFuHuoDongStoreItemBuyInfo);

		// Ids 17225 and 17226 share a handler, while 17227 and 17228 each have their own.
		mNetCommandCallbacks.Add(17225, CMD_SPR_ACTIVITY_GET_INFORespond);
		mNetCommandCallbacks.Add(17227, CMD_SPR_ACTIVITY_GET_LISTRespond);
		mNetCommandCallbacks.Add(17226, CMD_SPR_ACTIVITY_GET_INFORespond);
		mNetCommandCallbacks.Add(17228, CMD_SPR_ACTIVITY_REDPOINT_Respond);

		// ChengHaoDataManager.RespondActiveTitleData under 1374 and CMD_EPIGRAPH_ADVANCE_DownMsg
		// under 15145 are separate entries placed side by side.
		mNetCommandCallbacks.Add(1374, ChengHaoDataManager.RespondActiveTitleData);
		mNetCommandCallbacks.Add(15145, CMD_EPIGRAPH_ADVANCE_DownMsg);
		

		// ShenGeJueXingManager takes 3006 and 3008 to 3011. Its method names follow the CMD_SPR_
		// naming used elsewhere.
		mNetCommandCallbacks.Add(3006, ShenGeJueXingManager.CMD_SPR_GODHOODOPT_Respond);
		mNetCommandCallbacks.Add(3008, ShenGeJueXingManager.CMD_SPR_KEEPCOSTLLSETTING_Respond);
		mNetCommandCallbacks.Add(3009, ShenGeJueXingManager.CMD_SPR_GOD_HOOD_WAKEUP_Respond);
		mNetCommandCallbacks.Add(3010, ShenGeJueXingManager.CMD_SPR_GOD_HOOD_WAKEUP_STAGE_Respond);
		mNetCommandCallbacks.Add(3011, ShenGeJueXingManager.CMD_SPR_GOD_HOOD_RESET_CD_Respond);

		// CMD_S2C_MOHEOPEN_Result under 17239 and CMD_S2C_JinJiChangSweep_Result under 716 end in
		// Result and bind like any other handler.
		mNetCommandCallbacks.Add(17239, CMD_S2C_MOHEOPEN_Result);
		mNetCommandCallbacks.Add(716, CMD_S2C_JinJiChangSweep_Result);

		
		// These three GodHeadManager lines use the type name directly and read no Instance. The
		// two lines below bind through GodHeadManager.Instance.
		mNetCommandCallbacks.Add(15146, GodHeadManager.CMD_SHENGE_REFINING_DownMsg);
		mNetCommandCallbacks.Add(15147, GodHeadManager.CMD_SHENGE_REFINING_SAVE_DownMsg);
		mNetCommandCallbacks.Add(15152, GodHeadManager.CMD_SHENGE_DATA_DownMsg);

		// The delegate is created from the object that Instance returns at this moment. If
		// Instance is later replaced, these two ids keep calling the old object until this method
		// runs again.
		mNetCommandCallbacks.Add(15158, GodHeadManager.Instance.CMD_SHENGE_SET_MAIN_DownMsg);
		mNetCommandCallbacks.Add(15153, GodHeadManager.Instance.CMD_SHENGE_ADVANCE_DownMsg);
		// 15157 and 15162 go back to names without a type prefix, between the GodHeadManager lines
		// and the GodHeadLianLingManager block.
		mNetCommandCallbacks.Add(15157, CMD_SHENGE_LINGLI_CHANGE_Respond);
		mNetCommandCallbacks.Add(15162, CMD_CMD_SHENGE_ADVANCE_NOTIFYARROUND_Respond);

		mNetCommandCallbacks.Add(15154, GodHeadLianLingManager.RespondGoodLianLing);
		mNetCommandCallbacks.Add(15156, GodHeadLianLingManager.RespondExpLianLing);
		mNetCommandCallbacks.Add(15161, GodHeadLianLingManager.RespondLianLingRecord);

		// EquipRefineData takes 15165 to 15167, with 15167 before 15166, and EquipAwakenData takes
		// 15168. All four are reached through type names.
		mNetCommandCallbacks.Add(15165, EquipRefineData.CMD_EQUIPPOWER_CHANGE_Respond);
		mNetCommandCallbacks.Add(15167, EquipRefineData.CMD_EQUIPAWAKE_TODAYTILIAN_Respond);
		mNetCommandCallbacks.Add(15166, EquipRefineData.CMD_EQUIPAWAKE_TILIAN_Respond);
		
		mNetCommandCallbacks.Add(15168, EquipAwakenData.CMD_EQUIPAWAKE_Respond);
		
		// The ring ids 1072 and 1073 bind handlers without a type prefix. MarrySystemUIManager
		// then takes 1060 to 1071, with 1063 added before 1062.
		mNetCommandCallbacks.Add(1072, CMD_SPR_MARRY_RING_GETRINGINFO_RESPOND);
		mNetCommandCallbacks.Add(1073, CMD_SPR_MARRY_RING_UPLEVEL_RESPOND);
		mNetCommandCallbacks.Add(1060, MarrySystemUIManager.CMD_SPR_MARRY_INIT);
		mNetCommandCallbacks.Add(1061, MarrySystemUIManager.CMD_SPR_MARRY_REPLY);
		mNetCommandCallbacks.Add(1063, MarrySystemUIManager.CMD_SPR_MARRY_AUTO_REJECT);
		mNetCommandCallbacks.Add(1062, MarrySystemUIManager.CMD_SPR_MARRY_DIVORCE);
		mNetCommandCallbacks.Add(1064, MarrySystemUIManager.CMD_SPR_MARRY_NOTIFY);
		mNetCommandCallbacks.Add(1065, MarrySystemUIManager.CMD_SPR_MARRY_UPDATE);
		mNetCommandCallbacks.Add(1066, MarrySystemUIManager.CMD_SPR_MARRY_SPOUSE_DATA);
		mNetCommandCallbacks.Add(1067, MarrySystemUIManager.CMD_SPR_MARRY_APPLYCDENDTIME);
		mNetCommandCallbacks.Add(1069, MarrySystemUIManager.CMD_SPR_MARRY_GETSPINSTERHOOD);
		mNetCommandCallbacks.Add(1070, MarrySystemUIManager.CMD_SPR_MARRY_BUY_RINGGOODS);
		mNetCommandCallbacks.Add(1071, MarrySystemUIManager.CMD_SPR_MARRY_GETMARRYAPPLY);

		// WeddingPartyManager takes 1054 to 1059 in mixed order, plus 1100. Every method name here
		// must match its WeddingPartyManager member exactly.
		mNetCommandCallbacks.Add(1054, WeddingPartyManager.RETURN_CMD_SPR_MARRY_PARTY_QUERY);
		mNetCommandCallbacks.Add(1057, WeddingPartyManager.RETURN_CMD_SPR_MARRY_PARTY_JOIN);
		mNetCommandCallbacks.Add(1056, WeddingPartyManager.RETURN_CMD_SPR_MARRY_PARTY_CAN_CREATE_LUXURYPARTY);
		mNetCommandCallbacks.Add(1055, WeddingPartyManager.RETURN_CMD_SPR_MARRY_PARTY_CREATE);
		mNetCommandCallbacks.Add(1058, WeddingPartyManager.RETURN_CMD_SPR_MARRY_PARTY_PLAYER_JOINNUM);
		mNetCommandCallbacks.Add(1059, WeddingPartyManager.RETURN_CMD_SPR_MARYY_PARTY_LUXURYPARTY_STATUENAME);
		mNetCommandCallbacks.Add(1100, WeddingPartyManager.RETURN_CMD_SPR_MARYY_PARTY_OPEN_AND_CLOSE);

		// CMD_SPR_ACTIVITY_DownMsg under 17242 is separate from the ACTIVITY entries 17225 to
		// 17228 above.
		mNetCommandCallbacks.Add(17242, CMD_SPR_ACTIVITY_DownMsg);
		
		// Last registration. Any id added after a duplicate elsewhere in this method would never
		// be reached, because the exception from Add stops execution at the duplicate.
		mNetCommandCallbacks.Add(19100, CMD_SPR_FENXIANGAWARDRespond);
	}
}
