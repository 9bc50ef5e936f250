/*
 * Lists entries from GameDataManager.GetChengJiuList, each showing its description, progress
 * against MaxValue and reward, with a finished/total counter above the list. Clicking a finished
 * but unclaimed entry claims it once, pays its reward, saves through ChengJiuM and redraws the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChengJiuUI : MonoBehaviour, IUIManager
{
    Text titleText;
    Text numText;
    ScroViewList scroViewList;

    public bool IsShowIng() { return this.transform.gameObject.activeSelf; }

    public void Init()
    {
        // Children are looked up by the names title, num and list, so the prefab must keep them.
        // Init must run before Show, which writes to titleText.
        titleText = transform.Find("title").GetComponent<Text>();
        numText = transform.Find("num").GetComponent<Text>();
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = OnCellClick;
        Hide();
    }

    void OnCellClick(CellDataInfo dataInfo, int type)
    {
        ChengJiuInfo info = (ChengJiuInfo)dataInfo;
        // IsGet is set before GetReward and Save, so a second click on the same entry skips this
        // block. Clicks on any other entry only redraw the list without a reset.
        if(info.IsFinish && !info.IsGet)
        {
            info.IsGet = true;
            info.GetReward();
            Game.GameDataManager.ChengJiuM.Save();
            string str = string.Format(LgManager.GetLgById(269), info.GetName());
            Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
        }
        UpdateList(false);
    }

    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        ChengJiuInfo info = (ChengJiuInfo)dataInfo;
        Text nameText = cell.transform.Find("name").GetComponent<Text>();
        Text textText1 = cell.transform.Find("text1").GetComponent<Text>();
        GameObject geticonGo = cell.transform.Find("geticon").gameObject;
        // The claimed icon follows IsGet, and the reward marker shows only for entries that are
        // finished but not yet claimed.
        geticonGo.SetActive(info.IsGet);
        GameObject rewardGo = cell.transform.Find("reward").gameObject;
        rewardGo.SetActive(false);
        if (info.IsFinish && !info.IsGet)
            rewardGo.SetActive(true);

        // keystr is a two-argument template used for the description, count and reward lines,
        // which are then joined with newlines.
        string keystr = LgManager.GetLgById(46);
        string name = info.GetName();
        nameText.text = name;

        string desstr = string.Format(keystr, LgManager.GetLgById(145), info.GetDes());
        RewardInfo rewardInfo = new RewardInfo();
        // GetCurValue also fills a RewardInfo through ref, but only its returned count is used
        // here, shown as curnum/MaxValue.
        long curnum = info.GetCurValue(ref rewardInfo);
        string countstr = string.Format("{0}/{1}", curnum, info.MaxValue);
        string numstr = string.Format(keystr, LgManager.GetLgById(150), countstr);
        string rewardstr = string.Format(keystr, LgManager.GetLgById(270), info.GetRewardStr());
        string str = string.Format("{0}\n{1}\n{2}", desstr, numstr, rewardstr);
        textText1.text = str;
    }

    public void Show()
    {
        titleText.text = LgManager.GetLgById(147);
        this.transform.gameObject.SetActive(true); this.transform.SetAsLastSibling();
        UpdateList(true);
    }

    void UpdateList(bool isreset)
    {
        List<CellDataInfo> datelist = new List<CellDataInfo>();
        int finishCount = Game.GameDataManager.GetChengJiuList(datelist);
        scroViewList.UpdateShow(datelist, isreset);

        // finishCount is GetChengJiuList's return value, and the total is the number of entries it
        // added to datelist.
        numText.text = string.Format("{0}:{1}/{2}", LgManager.GetLgById(148), finishCount, datelist.Count);
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        // All list cells are hidden before the panel itself is hidden.
        scroViewList.HideAllCell();
        Hide();
    }
}
