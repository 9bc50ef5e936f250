/*
 * A speed-setting panel with four toggles that map to multipliers 1, 2, 4 and 5. The chosen index
 * and a balance of remaining days are stored on the HospitalInfo from Game.GameDataManager.
 * UpdateShow redraws the balance text and the toggle states from them when the panel is shown and
 * after either value changes. A successfully played ad from AdsManager adds 500 days. The two
 * higher toggles can only be picked while the balance is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class JiaSuSet : MonoBehaviour, IUIManager
{
    [SerializeField]
    private Text jiasudaytext;
    [SerializeField]
    private Text adsdestext;

    private Toggle[] toggles;

    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    public void Init()
    {
        // The index order matters: each slot's index goes to GetJiaSuValue, is stored as
        // JiaSuIndex, and indices 2 and 3 are the ones that need days.
        toggles = new Toggle[4];
        Transform trans = transform.Find("plane");
        toggles[0] = trans.Find("Panel").Find("Panel").Find("Toggle1").GetComponent<Toggle>();
        toggles[1] = trans.Find("Panel").Find("Panel2").Find("Toggle1").GetComponent<Toggle>();
        toggles[2] = trans.Find("Panel2").Find("Panel").Find("Toggle1").GetComponent<Toggle>();
        toggles[3] = trans.Find("Panel2").Find("Panel2").Find("Toggle1").GetComponent<Toggle>();

        for (int i = 0; i < toggles.Length; i++)
        {
            UpdateToggle(toggles[i], i);
        }

        this.Hide();
    }


    /// <summary>
    /// The index must be 0 to 3; any other value throws IndexOutOfRangeException.
    /// </summary>
    public static int GetJiaSuValue(int index)
    {
        int[] jiasu = new int[] { 1, 2, 4, 5 };
        return jiasu[index];
    }
    public int GetJiaSuDay()
    {
        return 500;
    }

    private void UpdateToggle(Toggle tog, int index)
    {
        Text desText = tog.transform.Find("Background").Find("Label").GetComponent<Text>();
        desText.text = string.Format(LgManager.GetLgById(451), GetJiaSuValue(index));
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        UpdateShow();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void SureClick()
    {
        Game.Instance.UpdateInfo();
        this.Hide();
    }

    private DateTime playAdsTime;
    public void PlayAdsClick()
    {
        // The start time is kept so the callback can measure how long the ad took.
        playAdsTime = DateTime.Now;
        PalyAdsInfo varInfo = new PalyAdsInfo();
        varInfo.palyAdsCallBack = PlayAdsCallBack;
        AdsManager.Instance.PlayAds(varInfo);
    }

    private void PlayAdsCallBack(PalyAdsInfo info)
    {

        if (info.asdState == AdsState.AdsState_playOk)
        {
            DateTime nowTime = DateTime.Now;
            double cha = (nowTime - playAdsTime).TotalSeconds;
            // A successful result that arrives less than five seconds after the request sets
            // ChengJiuM.IsPirate. The days are added in either case.
            if (cha < 5)
            {
                Game.GameDataManager.ChengJiuM.IsPirate = true;
            }
            AddDayEvent();
        }
    }

    private void AddDayEvent()
    {
        int varDay = this.GetJiaSuDay();
        HospitalInfo hosInfo = Game.GameDataManager.HospitalInfo();
        hosInfo.AddJiaSuDay(varDay);
        Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(452), varDay), LogType.LogType_good);
        this.UpdateShow();
    }


    public void TogClick(int index)
    {
        HospitalInfo hosInfo = Game.GameDataManager.HospitalInfo();
        long jiasuDay = hosInfo.GetJiaSuDay();
        // A refused choice resets the toggles to the stored index instead of leaving the clicked
        // toggle on.
        if (2 <= index && jiasuDay <= 0)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(453), LogType.LogType_good);
            Updatetog(hosInfo.JiaSuIndex);
            return;
        }
        hosInfo.JiaSuIndex = index;
        Updatetog(hosInfo.JiaSuIndex);
        this.UpdateShow();
    }

    void Updatetog(int index)
    {
        for (int i = 0; i < toggles.Length; i++)
        {
            // Exactly one toggle ends up on, or none if the index is outside 0 to 3.
            toggles[i].isOn = i == index;
        }
    }

    void UpdateShow()
    {
        HospitalInfo hosInfo = Game.GameDataManager.HospitalInfo();
        jiasudaytext.text = string.Format(LgManager.GetLgById(450), hosInfo.GetJiaSuDay());

        int index = hosInfo.JiaSuIndex;
        Updatetog(index);
    }

}
