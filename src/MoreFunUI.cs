/*
 * Menu panel that opens the hospital's extra facility and feature panels. Most buttons first
 * compare the hospital level with a fixed requirement. If the level is too low, they show an error
 * naming the required level and leave the target panel closed. The achievements button opens its
 * panel with no check. Closing refreshes the main game display before hiding.
 */
using UnityEngine;

public class MoreFunUI : MonoBehaviour, IUIManager
{
    

    public bool IsShowIng()
	{
		return this.gameObject.activeSelf;
	}
	public void Init()
	{   
		Hide();
	}
    public void Show()
    {
        this.gameObject.SetActive(true);
        // Moved to the last sibling so it draws above other UI on the same parent.
        this.transform.SetAsLastSibling();
        this.UpdateInfo(true);
    }
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

    void UpdateInfo(bool b)
    {

    }


    public void BackClick()
    {
        // The main display is refreshed first, so it is up to date once this menu closes.
        Game.Instance.UpdateInfo();
        this.Hide();
    }


    public void ParkLotClick()
    {
        HospitalInfo hosinfo = Game.GameDataManager.HospitalInfo();
        int reqlvl = 1;
        // Level gate: the hospital level must be at least reqlvl. Example: level 0 against 1
        // fails, so text 363 is formatted with the level string, shown as an error, and the method
        // returns early.
        if (hosinfo.level < reqlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(reqlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363),lvlstr), LogType.LogType_error);
            return;
        }
        Game.Instance.ParkLotUI.Show();
    }

    public void CanTeenClick()
    {
        HospitalInfo hosinfo = Game.GameDataManager.HospitalInfo();
        int reqlvl = 2;
        if (hosinfo.level < reqlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(reqlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363), lvlstr), LogType.LogType_error);
            return;
        }
        Game.Instance.CanTeenUI.Show();
    }

    public void FenYuanClick()
    {
        HospitalInfo hosinfo = Game.GameDataManager.HospitalInfo();
        // The branch needs level 7, the highest requirement here, so a level-6 hospital still gets
        // the error.
        int reqlvl = 7;
        if (hosinfo.level < reqlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(reqlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363), lvlstr), LogType.LogType_error);
            return;
        }
        Game.Instance.FenYuanUI.Show();
    }

    public void FuPinClick()
    {
        HospitalInfo hosinfo = Game.GameDataManager.HospitalInfo();
        int reqlvl = 3;
        if (hosinfo.level < reqlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(reqlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363), lvlstr), LogType.LogType_error);
            return;
        }
        Game.Instance.FuPinUi.Show();
    }

    public void ChengJiuClick()
    {
        Game.Instance.ChengJiuUI.Show();
    }

    /// <summary>
    /// The int is cast directly to SheChiType and passed on unchecked. This button uses the same
    /// level-2 requirement as the canteen.
    /// </summary>
    public void SheCHiPinClick(int type)
    {
        HospitalInfo hosinfo = Game.GameDataManager.HospitalInfo();
        int reqlvl = 2;
        if (hosinfo.level < reqlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(reqlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363), lvlstr), LogType.LogType_error);
            return;
        }

        Game.Instance.SheChiPingUI.Show((SheChiType)type);
    }
}
