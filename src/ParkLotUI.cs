/*
 * Parking lot panel: it unlocks the lot, shows its level, spaces, fee and upkeep, and starts timed
 * upgrades and space expansions. While the lot is closed, Show opens a purchase box instead of the
 * panel, and UnLockCost pays the cost and calls Show again. UpLvlClick and AddCarPosClick refuse
 * while a job of the same kind is still running; otherwise they show a confirmation box with cost
 * and days. Their box callbacks re-read the cost, deduct money and start the job. UpdateInfo
 * redraws the texts and button states from the lot data after each successful action.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkLotUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// These fields are assigned in the inspector. uplvlBtn and carposBtn each need children named
    /// "Text" and "num".
    /// </summary>
    [SerializeField]
    Text levelText;
    [SerializeField]
    Text desInfoText;
    [SerializeField]
    Button uplvlBtn;
    [SerializeField]
    Button carposBtn;

	public bool IsShowIng()
	{
		return this.gameObject.activeSelf;
	}
	public void Init()
	{

		Hide();
	}

	/// <summary>
	/// Pop box callback. Type 0 is the first button (btnTitle[0]). Any other type does nothing and
	/// returns 0. It returns 1 only when the money cannot be deducted, and then the lot stays
	/// locked.
	/// </summary>
	private int UnLockCost(int type)
	{
        if (type == 0)
        {
            HospitalInfo info = Game.GameDataManager.HospitalInfo();
            ParkLotInfo parklotinfo = info.parklotinfo;

            long cost = parklotinfo.GetUnLockCost();
            if (Game.GameDataManager.DeductMoney(cost, true))
            {
                parklotinfo.UnLock();
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(384), LogType.LogType_good);
                this.UpdateInfo(true);
                // Show checks IsOpen again, so once the lot is unlocked the panel itself opens
                // straight away.
                this.Show();
            }
            else
            {
                return 1;
            }
        }
        return 0;
	}

	public void Show()
	{
        HospitalInfo info = Game.GameDataManager.HospitalInfo();
        ParkLotInfo parklotinfo = info.parklotinfo;

        // While the lot is closed, the panel stays inactive and only the unlock box appears.
        if (parklotinfo.IsOpen == false)
        {
            PopBoxInfo tempinfo = new PopBoxInfo(string.Empty);
            tempinfo.title = string.Empty;
            tempinfo.des = string.Format(LgManager.GetLgById(383), GlobaleData.MoneySplit(parklotinfo.GetUnLockCost()));
            tempinfo.btnTitle[0] = LgManager.GetLgById(34);
            tempinfo.btnTitle[1] = LgManager.GetLgById(35);
            tempinfo.isShowMoney = true;
            tempinfo.isShowClose = false;
            tempinfo.onClickEvent = new PopBoxDelegate(this.UnLockCost);
            Game.Instance.PopBox.Show(tempinfo, 0);
            return;
        }

        this.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        this.UpdateInfo(true);
	}


	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

    void UpdateInfo(bool b)
    {
        HospitalInfo info = Game.GameDataManager.HospitalInfo();
        ParkLotInfo parklotinfo = info.parklotinfo;
        string levelkey = LgManager.GetKeyValue(277, LgManager.GetLvlStr(parklotinfo.Level()));
        levelText.text = levelkey;

        string carposstr = LgManager.GetKeyValue(374, parklotinfo.CarPos());
        string shouru =LgManager.GetKeyValue(375, string.Format(LgManager.GetLgById(376), GlobaleData.MoneySplit((long)parklotinfo.GetShouFei())));
        string weihu =LgManager.GetKeyValue(329, string.Format(LgManager.GetLgById(331), GlobaleData.MoneySplit(parklotinfo.GetWeiHuCost())));
        desInfoText.text = string.Format("{0}\n{1}\n{2}", carposstr, shouru, weihu);

        // A positive remaining time means an upgrade is under way. The button then shows text 39
        // and the count formatted with template 42; otherwise it shows text 38 and an empty count.
        int nuplvltime = parklotinfo.UpLvlTime();
        Text btntext = uplvlBtn.transform.Find("Text").GetComponent<Text>();
        Text numtext = uplvlBtn.transform.Find("num").GetComponent<Text>();
        if (0 < nuplvltime)
        {
            btntext.text = LgManager.GetLgById(39);
            numtext.text = string.Format(LgManager.GetLgById(42), nuplvltime);
        }
        else
        {
            btntext.text = LgManager.GetLgById(38);
            numtext.text = string.Empty;
        }

        // The expansion button follows the same rule: text 379 with a count while an expansion is
        // running, text 378 with no count otherwise.
        int nAddCarPosTime = parklotinfo.AddCarPosTime();
        Text carposbtntext = carposBtn.transform.Find("Text").GetComponent<Text>();
        Text carposnumtext = carposBtn.transform.Find("num").GetComponent<Text>();
        if (0 < nAddCarPosTime)
        {
            carposbtntext.text = LgManager.GetLgById(379);
            carposnumtext.text = string.Format(LgManager.GetLgById(42), nAddCarPosTime);
        }
        else
        {
            carposbtntext.text = LgManager.GetLgById(378);
            carposnumtext.text = string.Empty;
        }
    }


    public void BackClick()
    {
        Game.Instance.UpdateInfo();
        this.Hide();
    }

    public void UpLvlClick()
    {
        HospitalInfo info = Game.GameDataManager.HospitalInfo();
        ParkLotInfo parklotinfo = info.parklotinfo;
        int nuplvltime = parklotinfo.UpLvlTime();
        // No upgrade past the maximum level.
        if (parklotinfo.IsArriveMaxLvl())
        {
            return;
        }
        // An upgrade already in progress blocks a new one and shows an error.
        if (0 < nuplvltime)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(360), LogType.LogType_error);
            return;
        }

        long cost = 0;
        int day = 0;
        // cost and day start at 0 and are filled in by reference.
        parklotinfo.GetUplvlCost(ref cost, ref day);

        PopBoxInfo tempinfo = new PopBoxInfo(string.Empty);
        tempinfo.title = string.Empty;
        // The message shows the days first, then the formatted cost.
        tempinfo.des = string.Format(LgManager.GetLgById(380), day, GlobaleData.MoneySplit(cost));
        tempinfo.btnTitle[0] = LgManager.GetLgById(34);
        tempinfo.btnTitle[1] = LgManager.GetLgById(35);
        tempinfo.isShowMoney = true;
        tempinfo.isShowClose = false;
        tempinfo.onClickEvent = new PopBoxDelegate(this.UpLvlBoxClick);
        Game.Instance.PopBox.Show(tempinfo, 0);
    }
    /// <summary>
    /// The cost is read again here at confirm time, not carried over from UpLvlClick, so the charge
    /// matches what GetUplvlCost returns now.
    /// </summary>
    public int UpLvlBoxClick(int type)
    {
        if (type == 0)
        {
            long cost = 0;
            int day = 0;
            HospitalInfo info = Game.GameDataManager.HospitalInfo();
            ParkLotInfo parklotinfo = info.parklotinfo;
            parklotinfo.GetUplvlCost(ref cost, ref day);

            if (Game.GameDataManager.DeductMoney(cost, true))
            {
                // The upgrade starts only after the money is taken. If the deduction fails, the
                // method returns 1 and the lot is unchanged.
                parklotinfo.BeginUpLvl();
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(362), LogType.LogType_good);
                this.UpdateInfo(true);
            }
            else
            {
                return 1;
            }
        }
        return 0;
    }

    public void AddCarPosClick()
    {
        HospitalInfo info = Game.GameDataManager.HospitalInfo();
        ParkLotInfo parklotinfo = info.parklotinfo;
        int nAddCarPosTime = parklotinfo.AddCarPosTime();
        // A running expansion blocks a new one. The error reuses text 379, the same text the
        // button shows while an expansion is running.
        if (0 < nAddCarPosTime)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(379), LogType.LogType_error);
            return;
        }

        long cost = 0;
        int day = 0;
        parklotinfo.GetAddCarPosCost(ref cost, ref day);

        PopBoxInfo tempinfo = new PopBoxInfo(string.Empty);
        tempinfo.title = string.Empty;
        // The message arguments are the spaces added per expansion, the days, and the formatted
        // cost.
        tempinfo.des = string.Format(LgManager.GetLgById(381), parklotinfo.EachAddCarPosNum(), day, GlobaleData.MoneySplit(cost));
        tempinfo.btnTitle[0] = LgManager.GetLgById(34);
        tempinfo.btnTitle[1] = LgManager.GetLgById(35);
        tempinfo.isShowMoney = true;
        tempinfo.isShowClose = false;
        tempinfo.onClickEvent = new PopBoxDelegate(this.AddCarPosBoxClick);
        Game.Instance.PopBox.Show(tempinfo, 0);
    }
    public int AddCarPosBoxClick(int type)
    {
        if (type == 0)
        {
            long cost = 0;
            int day = 0;
            HospitalInfo info = Game.GameDataManager.HospitalInfo();
            ParkLotInfo parklotinfo = info.parklotinfo;
            parklotinfo.GetAddCarPosCost(ref cost, ref day);

            if (Game.GameDataManager.DeductMoney(cost, true))
            {
                // The expansion starts only after a successful deduction, and the texts are then
                // redrawn.
                parklotinfo.BeginAddCarPos();
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(382), LogType.LogType_good);
                this.UpdateInfo(true);
            }
            else
            {
                return 1;
            }
        }
        return 0;
    }
}
