/*
 * Grants a daily sign-in reward, either plain or multiplied after an ad plays. The rewards scale
 * with HospitalLvl through three formulas. UpdateShow previews them and SignInEvent applies them,
 * and both read the ad toggle at the moment they run. Signing stores the day of the month from
 * network time in the hospital info, and Show returns at once while that info reports signed.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignInUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private Text adsdestext;

    [SerializeField]
    private Transform moneyNode;

    [SerializeField]
    private Transform swNode;

    [SerializeField]
    private Toggle isSelAdsNode;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    private int beginnum;

    public bool IsAutoOpened { get; set; }

    public void Init()
    {
        Hide();
    }

    public void Show()
    {
        if (Game.GameDataManager.HospitalInfo().IsSign())
        {
            return;
        }
        // Set to true on every successful open. Nothing in this class sets it back to false.
        IsAutoOpened = true;
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
        isSelAdsNode.isOn = true;
        UpdateShow();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();
    }

    /// <summary>
    /// The multiplier for the ad option. At level 3 it is (3 + 10) * 2 = 26.
    /// </summary>
    public int GetAddBuffRate()
    {

        return (Game.GameDataManager.HospitalLvl+10)*2;
    }

    /// <summary>
    /// At level 3 this gives (3 * 2 + 2) * 10000 = 80000 money, or 2080000 with the multiplier of
    /// 26.
    /// </summary>
    public int GetAddMoneyValue()
    {
        return (Game.GameDataManager.HospitalLvl * 2 + 2) * 10000;
    }

    /// <summary>
    /// At level 3 this gives 7, or 182 with the multiplier. The prestige is only granted on the ad
    /// path.
    /// </summary>
    public int GetAddSw()
    {

        return (Game.GameDataManager.HospitalLvl * 2 + 1);

        
    }

    public void SureClick()
    {
        if (isSelAdsNode.isOn)
        {

            PalyAdsInfo palyinfo;
            palyinfo = new PalyAdsInfo();
            palyinfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyinfo);
        }
        else
        {
            SignInEvent();
        }
    }

    /// <summary>
    /// Any ad state other than playOk grants nothing and leaves the window open.
    /// </summary>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            SignInEvent();
        }
    }

    private void SignInEvent()
    {

        // The toggle is read again here, so its state when the ad finishes decides both the
        // message and the multiplier.
        var isbufferadds = isSelAdsNode.isOn;
        if (isbufferadds)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(445));
        }
        else
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(444));
        }
        long moneyvalue = GetAddMoneyValue();
        long addsw = GetAddSw();
        if (isbufferadds)
        {
            moneyvalue *= GetAddBuffRate();
            addsw *= GetAddBuffRate();
            Game.GameDataManager.AddPrestige((int)addsw);
        }
        Game.GameDataManager.AddMoney( moneyvalue);


        // Only the day of the month is stored, and it comes from network time rather than the
        // device clock.
        Game.GameDataManager.HospitalInfo().SetSignDay(Game.Instance.NetWorkTime.GetCurrentTime().Day);
        Game.Instance.UpdateInfo();
        Hide();
       

    }

    public void IsSelPlayAds(bool b)
    {
        UpdateShow();
    }

    private void UpdateShow()
    {
        var isbufferadds = isSelAdsNode.isOn;
        long moneyvalue = GetAddMoneyValue();
        long addsw = GetAddSw();
        if (isbufferadds)
        {
            moneyvalue = moneyvalue * GetAddBuffRate();
            addsw = addsw * GetAddBuffRate();

        }
        // The prestige line is shown only with the ad option, matching SignInEvent, which adds
        // prestige only then.
        swNode.gameObject.SetActive(isbufferadds);

        Text moneytext = moneyNode.Find("value").GetComponent<Text>();
        Text swtext = swNode.Find("value").GetComponent<Text>();

        moneytext.text = string.Format("{0}+ {1}",LgManager.GetLgById(372), GlobaleData.MoneySplit(moneyvalue));
        swtext.text = string.Format("{0}+ {1}",LgManager.GetLgById(112), addsw);

        adsdestext.text = string.Format(LgManager.GetLgById(446), GetAddBuffRate());

    }
}
