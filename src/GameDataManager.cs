/*
 * Holds the game's hospital data, its Day counter and the sub-managers, and exposes them to the
 * rest of the game through the shared Game instance. Money and prestige changes go through this
 * class, which refreshes the UI via Game.Instance after deductions and prestige changes. Each
 * daily tick runs DailySettlement, which passes control to hosptialInfo, XuanChuanM, GameEventM
 * and ChengJiuM in a fixed order, while staff events are forwarded only to open KeShi entries. The
 * PingJi requirements for each hospital level are built in code and checked against live state.
 * Save slots are hand-built XML files under the persistent data path, read by OpenFileHeader for a
 * summary and by OpenFile for full state.
 */
using System;
using System.Collections.Generic;
using BigInteger2;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using File = System.IO.File;

public class GameDataManager : MonoBehaviour, IGameManager {

	/// <summary>
	/// Backing record for money, level, name and prestige; NewGame and OpenFile replace it with a
	/// new object, so references obtained from HospitalInfo() before those calls go stale.
	/// </summary>
	private HospitalInfo hosptialInfo = new HospitalInfo();
	private XuanChuanManager xuanchuanM = new XuanChuanManager();
	private SheChiPinManager shechipinM = new SheChiPinManager();
	private GameEventManager gameEventM = new GameEventManager();
	private ChengJiuManager chengjiuM = new ChengJiuManager();

	public void InitInfo() {
	}


	public XuanChuanManager XuanChuanM{
		get{
			return xuanchuanM;
		}
	}

	public SheChiPinManager ShechipinM{
		get{
			return shechipinM;
		}
	}


	public GameEventManager GameEventM{
		get{
			return gameEventM;
		}
	}

	public ChengJiuManager ChengJiuM{
		get{
			return chengjiuM;
		}
	}

	/// <summary>
	/// Absolute game-day counter from which GetTimeInfo derives the calendar; only NextDay, Reset,
	/// NewGame and OpenFile change it.
	/// </summary>
	public int Day {
		get;
		private set;
	}

	public void NextDay() {
		Day++;
	}

	public string HospitalName {
		get {
			return hosptialInfo.name;
		}
		set {
			hosptialInfo.name = value;
		}
	}

	// 获取医院信息
	public HospitalInfo HospitalInfo() {
		return hosptialInfo; 
	}

	// 获取医院名字
	public string GetHosptailName() {
		// Passes the stored name through LgManager for display, while HospitalName returns the raw
		// value that goes into the save header.
		return LgManager.GetHosptialName(HospitalName);
	}

	/// <summary>
	/// Unlike DeductMoney and AddPrestige, this does not itself call Game.Instance.UpdateInfo.
	/// </summary>
	public void AddMoney(long money) {
		HosptialMoney += money; 
	}

	public long Prestige() {
		return hosptialInfo.Prestige();
	}

	public void AddPrestige(int v) {
		hosptialInfo.AddPrestige(v);
		Game.Instance.UpdateInfo();
	}

	// 金钱
	public BigInteger HosptialMoney {
		get {
			return hosptialInfo.money;
		}
		private set {
			hosptialInfo.money = value;
		}
	}

	/// <summary>
	/// Checks funds before subtracting, so this method never takes money below zero. On a shortage
	/// nothing changes, message 69 is shown as an error unless istips is false, and it returns
	/// false. Example: holding 500, deducting 800 returns false and leaves 500, while deducting 300
	/// leaves 200 and refreshes the UI.
	/// </summary>
	public bool DeductMoney(BigInteger value, bool istips = true) {

		if (HosptialMoney < value) {
			if (istips) {
				Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
			}
			return false;
		}

		HosptialMoney -= value;
		Game.Instance.UpdateInfo();
		return true;
	}

	/// <summary>
	/// Widens the long to BigInteger and defers to the overload above, so both share the same check
	/// and tip behaviour.
	/// </summary>
	public bool DeductMoney(long value, bool istips = true) {
		BigInteger v = new BigInteger(value);
		return DeductMoney(v, istips);
	}


	/// <summary>
	/// Checks one requirement against live state. data0 and data1 mean different things for each
	/// term type, and an unrecognised type yields false.
	/// </summary>
	public bool IsFinishPingJiTerm(PingJiTerm term) {
		
		PingJiTermType termtype = term.termtype;
		long data0 = term.data0;
		long data1 = term.data1;
		// Unlock: data0 is a KeShiType and the term holds when that entry IsOpen; data1 is
		// ignored.
		if (termtype == PingJiTermType.PingJiTerm_unlock) {
			
			bool isOpen = hosptialInfo.GetKeShiInfo((KeShiType)data0).IsOpen;
			return isOpen;

		} else if (termtype == PingJiTermType.PingJiTerm_keshilvl) {
			// Level: data0 is the KeShiType and data1 the minimum shown level, so (waike, 5)
			// passes at shown level 5 or above.
			bool isFinished = (data1 <= hosptialInfo.GetKeShiInfo((KeShiType)data0).GetShowLvl());
			return isFinished;
		} else if (termtype == PingJiTermType.PingJiTerm_money) {
			// Money: data0 is the minimum balance, compared as a BigInteger.
			bool isFinished = (new BigInteger(data0) <= HosptialMoney);
			return isFinished;
		} else if (termtype == PingJiTermType.PingJiTerm_doctorlimit) {
			// Doctor limit: data0 is a DoctorLvlType index into the per-level count array and
			// data1 the minimum count. Every open KeShi must meet it, closed ones are skipped, and
			// with no open KeShi the term passes. Example (jieriye, 2): one open KeShi holding a
			// single such doctor fails the whole term.
			List<CellDataInfo> keshilist = new List<CellDataInfo>();
			hosptialInfo.GetKeShiList(keshilist);
			for (int i = 0; i < keshilist.Count; i++) {
				KeShiCellInfo keshiInfo = (KeShiCellInfo)keshilist[i];
				if (keshiInfo.IsOpen) {
					int[] arr = new int[GlobaleData.MaxDoctorLvl()];
					keshiInfo.GetDoctorDetailNum(arr);
					if (arr[term.data0] < term.data1) {
						return false;
					}
				}
			}

			return true;
		} else if (termtype == PingJiTermType.PingJiTerm_nurselimit) {
			// Same rule as the doctor limit, using nurse counts and NurseLvlType indices.
			List<CellDataInfo> keshilist = new List<CellDataInfo>();
			hosptialInfo.GetKeShiList(keshilist);
			for (int i = 0; i < keshilist.Count; i++) {
				KeShiCellInfo keshiInfo = (KeShiCellInfo)keshilist[i];
				if (keshiInfo.IsOpen) {
					int[] arr = new int[GlobaleData.MaxNurseLvl()];
					keshiInfo.GetNurseDetailNum(arr);
					if (arr[term.data0] < term.data1) {
						return false;
					}
				}
			}

			return true;
		} else if (termtype == PingJiTermType.PingJiTerm_carpos) {
			// For carpos and prestige the threshold sits in data0 and data1 is unused, so a carpos
			// term of 1000 passes when CarPos() is at least 1000.
			bool isFinished = (data0 <= hosptialInfo.parklotinfo.CarPos());
			return isFinished;
		} else if (termtype == PingJiTermType.PingJiTerm_prestige) {
			bool isFinished = (data0 <= Prestige());
			return isFinished;
		}

		return false;
	}


	/// <summary>
	/// Every term must hold. The loop stops at the first failing term, and an empty list counts as
	/// complete.
	/// </summary>
	public bool IsFinishPingJiTerms(PingJiTerms term) {
		int count = term.pingjitermlist.Count;
		for (int i = 0; i < count; i++) {
			PingJiTerm ping = term.pingjitermlist[i];
			bool f = IsFinishPingJiTerm(ping);
			if (!f) {
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Appends exactly one PingJiTerms for the given level and does not clear the list. Levels 1 to
	/// 9 have their own sets; every other value, including 0, negatives and 10 or more, gets the
	/// final set.
	/// </summary>
	public void GetPingJiTermsList(int lvl, List<PingJiTerms> pingjitermslist) {

		if (lvl == 1) {
			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			// Unlock terms pass 0 as data1 because IsFinishPingJiTerm ignores it for that type.
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_guke, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_neike, 0));
			pingjitermslist.Add(terms);
			return;
		} else if (lvl == 2) {

			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_waike, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_erke, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_keshilvl, (int)KeShiType.KeShiType_waike, 5));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_keshilvl, (int)KeShiType.KeShiType_erke, 5));
			pingjitermslist.Add(terms);
			return;

		} else if (lvl == 3) {

			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_jinshenxinli, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_fuchan, 0));
			// Doctor and nurse terms store the level enum, cast to int, in data0, where
			// IsFinishPingJiTerm uses it as an array index. data1 holds the required count per
			// open KeShi.
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 1));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.SHIXIN, 1));
			pingjitermslist.Add(terms);
			return;

		} else if (lvl == 4) {

			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_kouqiang, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_erbi, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 2));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.zhuzhiyi, 1));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.SHIXIN, 2));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuhushi, 1));
			pingjitermslist.Add(terms);
			return;

		} else if (lvl == 5) {

			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_yanke, 0));
			// Here 1000 is the carpos threshold in data0, not a KeShiType.
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_carpos, 1000, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 5));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.zhuzhiyi, 1));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuhushi, 5));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuguancihushi, 1));
			pingjitermslist.Add(terms);
			return;

		} else if (lvl == 6) {
			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_yixue, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_mazui, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 6));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.zhuzhiyi, 2));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.fuzhuren, 1));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuguancihushi, 2));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuren, 1));
			pingjitermslist.Add(terms);
			return;

		} else if (lvl == 7) {

			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_keshilvl, (int)KeShiType.KeShiType_neike, 20));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 8));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.zhuzhiyi, 3));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.fuzhuren, 1));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuhushi, 10));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuguancihushi, 3));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuren, 1));
			pingjitermslist.Add(terms);
			return;
		} else if (lvl == 8) {

			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_other, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_unlock, (int)KeShiType.KeShiType_zhongliu, 0));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 12));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.zhuzhiyi, 4));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.fuzhuren, 2));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.SHIXIN, 18));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuhushi, 12));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuguancihushi, 5));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuren, 2));
			pingjitermslist.Add(terms);
			return;
		} else if (lvl == 9) {

			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 30));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.zhuzhiyi, 12));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.fuzhuren, 6));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.SHIXIN, 30));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuhushi, 20));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuguancihushi, 12));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuren, 6));
			pingjitermslist.Add(terms);
			return;
		} else {

			// The final set, also reached for any level outside 1 to 9; it is the only set with a
			// prestige term, requiring Prestige() of at least 8888.
			PingJiTerms terms = new PingJiTerms();
			terms.InitInfo();
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.jieriye, 50));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.zhuzhiyi, 20));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_doctorlimit, (int)DoctorLvlType.fuzhuren, 10));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.SHIXIN, 60));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuhushi, 40));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuguancihushi, 20));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_nurselimit, (int)NurseLvlType.zhuren, 10));
			terms.AddTerm(new PingJiTerm(PingJiTermType.PingJiTerm_prestige, 8888, 0));
			pingjitermslist.Add(terms);

			return;
		}
	}

	/// <summary>
	/// Appends the sets for levels 1 to 10 in order, so index i holds level i+1 and index 9 comes
	/// from the fallback branch; the list is not cleared first.
	/// </summary>
	public void GetPingJiTermsList(List<PingJiTerms> pingjitermslist) {
		for (int i = 1; i <= 10; i++) {
			GetPingJiTermsList(i, pingjitermslist);
		}
	}

	/// <summary>
	/// Shows message 174 as an error for negative changes and message 134 as good otherwise, zero
	/// included, each formatted with the value. It then applies the change through the shared
	/// Game.GameDataManager instance, whose AddPrestige also refreshes the UI.
	/// </summary>
	public void SWJiangChange(int v) {
		int swval = v;
		string lg = string.Empty;
		if (swval < 0) {
			lg = string.Format(LgManager.GetLgById(174), swval);
			Game.Instance.LogTextUI.Show(lg, LogType.LogType_error);
		} else {
			lg = string.Format(LgManager.GetLgById(134), swval);
			Game.Instance.LogTextUI.Show(lg, LogType.LogType_good);
		}
		Game.GameDataManager.AddPrestige(swval);
	}

	public int HospitalLvl {
		get {
			return hosptialInfo.level;
		}
		private set {
			hosptialInfo.level = value;
		}
	}

	/// <summary>
	/// Raises the level by one, with no upper bound and no UI refresh.
	/// </summary>
	public void HospitalUpLvl() {
		hosptialInfo.level++;
	}

	/// <summary>
	/// Clears state in place and restarts at day 1. Unlike NewGame, it keeps the same HospitalInfo
	/// object and leaves XuanChuanM and ShechipinM untouched.
	/// </summary>
	public void Reset() {
		hosptialInfo.ResetAllData();
		GameEventM.RemoveAllEvent();
		ChengJiuM.Reset();
		Day = 1;
	}

	public int GetChengJiuList(List<CellDataInfo> infoList) {
		return ChengJiuM.GetChengJiuList(infoList);
	}

	/// <summary>
	/// Both checks rely on the day field from GlobaleData.GetTimeInfo; month end is recognised only
	/// when that day equals 30.
	/// </summary>
	public bool IsMonthBegin() {
		if (GetTimeInfo().day == 1) {
			return true;
		}
		return false;
	}

	public bool IsMonthEnd() {
		if (GetTimeInfo().day == 30) {
			return true;
		}
		return false;
	}

	public TimeInfo GetTimeInfo() {
		return GlobaleData.GetTimeInfo(Day);
	}


	public int GetTotalPeoPleCount() {
		return 0;
	}

	public int GetTotalRoomCount() {
		return 0;
	}

	/// <summary>
	/// A new HospitalInfo is built from the entered name, GameEventM, ChengJiuM and XuanChuanM are
	/// reinitialised in place, and ShechipinM is replaced with a new instance.
	/// </summary>
	public void NewGame(string inputName) {
		Day = 1;
		hosptialInfo = new HospitalInfo();
		hosptialInfo.InitInfo(inputName);
		GameEventM.InitInfo();
		ChengJiuM.InitInfo();
		XuanChuanM.InitInfo();
		shechipinM = new SheChiPinManager();
	}

	/// <summary>
	/// Scales curVal onto a 0 to 12 range relative to max and caps the result at 12. Example: with
	/// max 100, curVal 50 gives 6, and curVal 150 gives 18, capped to 12.
	/// </summary>
	private float ConverLineChatRate(float curVal, float max) {
		float maxH = 12;
		float result = maxH / max * curVal;
		result = Mathf.Min(maxH, result);
		return result;
	}

	/// <summary>
	/// Forwards the list to each open KeShi in turn, reaching the hospital through
	/// Game.GameDataManager rather than the field; closed entries never see it. KaoShiEvent and
	/// TuiXiuEvent follow the same pattern.
	/// </summary>
	public void LeaveJobEvent(List<PeopleInfo> leaveJobList) {
		GameDataManager gameData = Game.GameDataManager;
		HospitalInfo hosptialInfo = gameData.HospitalInfo();
		List<CellDataInfo> keShiList = new List<CellDataInfo>();
		hosptialInfo.GetKeShiList(keShiList);
		for (int i = 0; i < keShiList.Count; i++) {
			KeShiCellInfo cellinfo = (KeShiCellInfo)keShiList[i];
			if (cellinfo.IsOpen) {
				cellinfo.LeaveJobEvent(leaveJobList);
			}
		}
	}

	public void KaoShiEvent(List<PeopleInfo> peoList, PeoType peoType) {
		GameDataManager gameData = Game.GameDataManager;
		HospitalInfo hosptialInfo = gameData.HospitalInfo();
		List<CellDataInfo> keShiList = new List<CellDataInfo>();
		hosptialInfo.GetKeShiList(keShiList);
		for (int i = 0; i < keShiList.Count; i++) {
			KeShiCellInfo cellinfo = (KeShiCellInfo)keShiList[i];
			if (cellinfo.IsOpen) {
				cellinfo.KaoShiEvent(peoList, peoType);
			}
		}
	}

	/// <summary>
	/// Both ref counters are zeroed first, so incoming values are discarded; afterwards they hold
	/// sums over the open KeShi entries. It returns true if any entry's AutoYingPin returned true.
	/// Example: two open entries reporting totals 3 and 0 give totalpeo 3.
	/// </summary>
	public bool AutoZhaoPinEvent(ref int totalpeo, ref int hegepeo) {
		totalpeo = 0;
		hegepeo = 0;
		GameDataManager gameData = Game.GameDataManager;
		HospitalInfo hosptialInfo = gameData.HospitalInfo();
		List<CellDataInfo> keShiList = new List<CellDataInfo>();
		hosptialInfo.GetKeShiList(keShiList);
		bool isPeoCome = false;
		for (int i = 0; i < keShiList.Count; i++) {
			KeShiCellInfo cellinfo = (KeShiCellInfo)keShiList[i];
			if (cellinfo.IsOpen) {
				int keshiTotalPeo = 0;
				int keshiHegePeo = 0;
				bool isZhao = cellinfo.AutoYingPin(ref keshiTotalPeo, ref keshiHegePeo);
				if (isZhao) {
					isPeoCome = true;
				}
				totalpeo += keshiTotalPeo;
				hegepeo += keshiHegePeo;
			}
		}
		return isPeoCome;
	}

	public void HuaiYuanGongEvent(List<PeopleInfo> badList) {

	}

	public void TuiXiuEvent(List<PeopleInfo> tuiixiuList) {
		GameDataManager gameData = Game.GameDataManager;
		HospitalInfo hosptialInfo = gameData.HospitalInfo();
		List<CellDataInfo> keShiList = new List<CellDataInfo>();
		hosptialInfo.GetKeShiList(keShiList);
		for (int i = 0; i < keShiList.Count; i++) {
			KeShiCellInfo cellinfo = (KeShiCellInfo)keShiList[i];
			if (cellinfo.IsOpen) {
				cellinfo.TuiXiuEvent(tuiixiuList);
			}
		}
	}

	public void BirthdayEvent(List<PeopleInfo> birthdayList) {

	}

	/// <summary>
	/// Runs once per game day. The month-begin hook fires before the daily passes, then XuanChuanM,
	/// hosptialInfo, GameEventM and ChengJiuM settle in that order.
	/// </summary>
	public void DailySettlement() {
		TimeInfo tm = GetTimeInfo();
		Debug.Log("更新日常工作= " + tm.totalDay);

		if (GlobaleData.IsWeekend(tm)) {
			//周末	

		}

		// 月初
		if (IsMonthBegin()) {
			hosptialInfo.MonthBeginEvent();
		}

		XuanChuanM.DailySettlement();
		// hosptialInfo receives the total day from TimeInfo, while the two managers below receive
		// Day directly.
		hosptialInfo.DailySettlement(tm.totalDay);
		GameEventM.DailySettlement(Day);
		ChengJiuM.DailySettlement(Day);

		// Within the first 30 total days, money above 100000000 or prestige above 2000 sets
		// ChengJiuM.IsPirate; this method sets the flag but never clears it.
		if (tm.totalDay < 30) {
			if (new BigInteger(100000000) < HosptialMoney || 2000 < Prestige()) {
				ChengJiuM.IsPirate = true;
			}
		}

	}

	/// <summary>
	/// The slot index is put into the file name under the persistent data path; index 0 gives
	/// hospital_0.xml there.
	/// </summary>
	private string GetFilePath(int index) {
		string path = string.Format("{0}{1}{2}{3}", Application.persistentDataPath, "/hospital_", index, ".xml");
		return path;
	}

	/// <summary>
	/// Reads only the root attributes written by SaveFileHeader, so a slot summary needs no child
	/// parsing. The fields are reset first, so a missing file leaves IsNull true, timeLong 0 and
	/// isNew false. The method returns false on both paths, so the outcome is carried by IsNull.
	/// </summary>
	public bool OpenFileHeader(FileInfo fileinfo) {
		int index = fileinfo.Index;
		string path = GetFilePath(index);
		fileinfo.IsNull = true;
		fileinfo.timeLong = 0;
		fileinfo.isNew = false;
		if (File.Exists(path)) {
			var datas = new XmlDocument();
			// A null XmlResolver stops the loader from resolving external entities or DTDs.
			datas.XmlResolver = null;
			datas.Load(path);
			XmlElement root = (XmlElement)datas.SelectSingleNode("kakaku");
			string name = root.GetAttribute("tempname");
			int lvl = int.Parse(root.GetAttribute("templvl"));
			int gameday = int.Parse(root.GetAttribute("gameday"));
			// Money is parsed from a base-10 string, so it can exceed the long range.
			BigInteger money = new BigInteger(root.GetAttribute("tempmoney"), 10);
			int shengwang = int.Parse(root.GetAttribute("tempsw"));
			string time = root.GetAttribute("time");
			// time2 holds the DateTime.ToFileTime value, a plain number stored alongside the
			// readable time string.
			long time2 = long.Parse(root.GetAttribute("time2"));
			fileinfo.name = name;
			fileinfo.lvl = lvl;
			fileinfo.day = gameday;
			fileinfo.money = money;
			fileinfo.shengwang = shengwang;
			fileinfo.time = time;
			fileinfo.timeLong = time2;
			fileinfo.IsNull = false;
		}
		return false;
	}

	/// <summary>
	/// ChengJiuM and the HospitalInfo are reset before the existence check, so a missing file still
	/// leaves a fresh hospital and returns false. Child elements are dispatched by name; ChengJiu
	/// data is not read from this file.
	/// </summary>
	public bool OpenFile(int index) {
		ChengJiuM.InitInfo();
		hosptialInfo = new HospitalInfo();
		string path = GetFilePath(index);
		if (File.Exists(path)) {
			var datas = new XmlDocument();
			datas.XmlResolver = null;
			datas.Load(path);
			XmlNode xmlNode = datas.SelectSingleNode("kakaku");
			// Day is restored from the root attribute before the child nodes are read.
			Day = int.Parse(xmlNode.Attributes["gameday"].Value);
			XmlNodeList nodes = datas.SelectSingleNode("kakaku").ChildNodes;
			foreach (XmlElement xe1 in nodes) {
				if (xe1.Name == "gameeventlist") {
					gameEventM.Open(xe1);
				} else if (xe1.Name == "hospital") {
					hosptialInfo.Open(xe1);
				} else if (xe1.Name == "shichipininfo") {
					ShechipinM.Open(xe1);
				} else if (xe1.Name == "xuanchuaninfo") {
					XuanChuanM.Open(xe1);
				} else {
					// The trailing tail element written by SaveFile lands here and is only logged.
					Debug.Log("other node :" + xe1.Name);
				}
			}
			return true;
		} else {
			Debug.Log("File not exists");
		}
		return false;
	}

	public void DeleteFile(int index) {
		string path = GetFilePath(index);
		if (File.Exists(path)) {
			File.Delete(path);
		}
	}

	public void SaveChengJiu() {
		ChengJiuM.Save();
	}

	/// <summary>
	/// Always writes slot 0, then saves ChengJiu data separately through its own manager.
	/// </summary>
	public void SaveGame() {
		SaveFile(0);
		SaveChengJiu();

	}

	/// <summary>
	/// Builds the file by string formatting: the header opens the kakaku root, each part's Save
	/// output is inserted in a fixed order, and the closing tag is appended here. Every Save must
	/// therefore return a well-formed XML fragment.
	/// </summary>
	public void SaveFile(int index) {
		string path = GetFilePath(index);
		string header = SaveFileHeader();
		string hospital = hosptialInfo.Save();
		string events = GameEventM.Save();
		string shechipin = ShechipinM.Save();
		string xuanchuan = XuanChuanM.Save();
		string tail = SaveFileTail();
		Debug.Log("filePath = " + path);
		// The order written here does not matter to OpenFile, which matches children by name.
		string s = string.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n</kakaku>", header, hospital, events, shechipin, xuanchuan, tail);
		File.WriteAllText(path, s);
	}

	private string SaveGameEventInfo() {
		string a = gameEventM.Save();
		return a;
	}

	private string SaveFileHeader() {
		DateTime nowtime = DateTime.Now;
		// Besides version and day, the header repeats name, level, money and prestige so
		// OpenFileHeader can summarise a slot. time uses a sortable local-time format, and time2
		// holds its file-time number.
		string a = string.Format("<kakaku  官方QQ群=\"{0}\" 郑重声明=\"为了避免存档失效，请勿随意修改存档\" version=\"{1}\" gameday=\"{2}\" time=\"{3}\" time2=\"{4}\" tempname=\"{5}\" templvl=\"{6}\" tempmoney=\"{7}\" tempsw=\"{8}\" >", GlobaleData.GetQQString(), GlobaleData.GetGameVersion(), Day, nowtime.ToString("yyyy-MM-dd HH:mm:ss"), nowtime.ToFileTime().ToString(), HospitalName, HospitalLvl, HosptialMoney.ToString(), Prestige());
		return a;
	}

	private string SaveFileTail() {
		string a = string.Format("<tail/>");
		return a;
	}

	/// <summary>
	/// Number of save slots, starting at 2 and capped at 20 both when raised and when read; it is
	/// stored in its own base file, not in any slot.
	/// </summary>
	private int fileCount=2;

	/// <summary>
	/// Example: at 20 the increment gives 21, which is clamped back to 20; the value is written to
	/// disk straight away.
	/// </summary>
	public void AddFileCount() {
		fileCount++;
		fileCount = Mathf.Min(20, fileCount);
		SaveGameBaseInfo();
	}

	public int GetFileCount() {
		fileCount = Mathf.Min(20, fileCount);
		return fileCount;
	}

	/// <summary>
	/// Writes a minimal root with only the filecount attribute and a tail element, overwriting the
	/// whole base file.
	/// </summary>
	public void SaveGameBaseInfo() {
		string path = GetTotalDataPath();
		string a = string.Format("<kakaku filecount=\"{0}\">", fileCount);
		string b = string.Empty;
		string f = string.Format("<tail/>");
		string s = string.Format("{0}\n{1}\n{2}</kakaku>", a, b, f);
		Debug.Log(" --------path = " + path);
		File.WriteAllText(path, s);
	}

	/// <summary>
	/// Leaves fileCount unchanged when the base file is absent, so the default of 2 applies until
	/// one is saved.
	/// </summary>
	public void OpenGameBaseInfo() {
		string path = GetTotalDataPath();
		if (File.Exists(path)) {
			var datas = new XmlDocument();
			datas.XmlResolver = null;
			datas.Load(path);
			XmlElement root = (XmlElement)datas.SelectSingleNode("kakaku");
			fileCount = int.Parse(root.GetAttribute("filecount"));
		}
	}

	private string GetTotalDataPath() {
		string path = string.Format("{0}{1}{2}", Application.persistentDataPath, "/hotelbase", ".xml");
		return path;
	}

}
