/*
 * Stores rating conditions: each PingJiTerm pairs a condition kind with two long values and
 * renders them as a localized sentence, and PingJiTerms collects them.
 */
using UnityEngine;

public struct PingJiTerm
{
	public PingJiTermType termtype;
	public long data0;
	public long data1;
	public PingJiTerm(PingJiTermType type, long v0, long v1 = 0)
	{
		termtype = type;
		data0 = v0;
		data1 = v1;
	}

	/// <summary>
	/// The meaning of data0 and data1 depends on the kind. For unlock, data0 is the department; for
	/// keshilvl, data1 adds the level. Money, car positions and prestige read only data0. The
	/// doctor and nurse limits take the title from data0 and the count from data1.
	/// </summary>
	public string GetDes()
	{
		if(termtype == PingJiTermType.PingJiTerm_unlock)
		{
			return string.Format(LgManager.GetLgById(345),LgManager.GetKeShiName((KeShiType)(int)data0));
		}
		else if (termtype == PingJiTermType.PingJiTerm_keshilvl)
		{
			return string.Format(LgManager.GetLgById(346), LgManager.GetKeShiName((KeShiType)(int)data0), LgManager.GetLvlStr((int)data1));
		}
		else if (termtype == PingJiTermType.PingJiTerm_money)
		{
			return string.Format(LgManager.GetLgById(347), GlobaleData.MoneySplit(data0.ToString()));
		}
		else if (termtype == PingJiTermType.PingJiTerm_doctorlimit)
		{
			return string.Format(LgManager.GetLgById(436), data1, LgManager.GetDoctorZhiCheng((int)data0));
		}
		else if (termtype == PingJiTermType.PingJiTerm_nurselimit)
		{
			return string.Format(LgManager.GetLgById(437), data1, LgManager.GetNurseZhiCheng((int)data0));
		}
		else if (termtype == PingJiTermType.PingJiTerm_carpos)
		{
			return string.Format(LgManager.GetLgById(438), data0);
		}
		else if (termtype == PingJiTermType.PingJiTerm_prestige)
		{
			return string.Format(LgManager.GetLgById(439), data0);
		}
		
		return "xxxxx";
	}
}

public struct PingJiTerms
{

	public System.Collections.Generic.List<PingJiTerm> pingjitermlist;

	/// <summary>
	/// A default PingJiTerms holds a null list, so InitInfo must run before AddTerm. Copies of the
	/// struct share the same list.
	/// </summary>
	public void InitInfo()
	{
		pingjitermlist = new System.Collections.Generic.List<PingJiTerm>();
	}

	public void AddTerm(PingJiTerm term)
	{
		pingjitermlist.Add(term);
	}
}
