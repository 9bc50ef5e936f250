/*
 * Drives a sortable, selectable list panel of people. Init caches the header buttons and texts
 * once; Show(CommonListUIInfo) then lays out one header per entry in info.titleList, aligns every
 * cell's text slots under those headers, hooks the scroll list's fill and click delegates, and
 * applies the default sort. Sorting and drawing share curSortType and isDescending, which persist
 * between header clicks. A cell click either toggles that row in multi-select mode or selects it
 * alone and opens a confirmation box. The box's answer fires, hires or rejects the selected people
 * through commonListUIInfo.keshiinfo; they are then removed from the list and the view is redrawn.
 * Init must run before Show, and Show before anything that reads commonListUIInfo.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
public class PeopleListUI : MonoBehaviour, IUIManager
{
    Text peoNumText;
    Text titleText;
    Text nodataText;
    ScroViewList scroViewList;
    CommonListUIInfo commonListUIInfo;
    RectTransform rectTransform;

    Button[] listTitles;

    TitelType curSortType = TitelType.TitelType_name;
    bool isDescending = false;
    RectTransform titlesRectT;

    /// <summary>
    /// Maps a header button index to its column type through titleList, so index must be below
    /// titleList.Count.
    /// </summary>
    TitelType GetCurCLickType(int index)
    {
        return commonListUIInfo.titleList[index];
    }

    /// <summary>
    /// The table is indexed by the enum's integer value, so its entries must follow the TitelType
    /// order. Each entry pairs a language-table id for the header label with the header width, both
    /// used by Show. A type past the fifteen entries throws IndexOutOfRangeException.
    /// </summary>
    TitleConfig GetTitleConfig(TitelType type)
    {
        TitleConfig[] titleConfigs = new TitleConfig[]{new TitleConfig(286,150),//姓名
            new TitleConfig(287,170),//职称
            new TitleConfig(288,95),//能力
            new TitleConfig(289,145),//工资
            new TitleConfig(290,90),//学历
            new TitleConfig(291,75),//年龄
            new TitleConfig(292,75),//性别
            new TitleConfig(298,80),//种类
            new TitleConfig(293,100),//入职时间 
            new TitleConfig(294,145),//招聘时间 
            new TitleConfig(295,145),//生日 
            new TitleConfig(296,120),//忠诚度
            new TitleConfig(299,210),//考试职数 
            new TitleConfig(300,145), //科室类型
            new TitleConfig(449,90) //考试结果
        };

        return titleConfigs[(int)type];
    }

    public bool IsShowIng()
    {
        return transform.gameObject.activeSelf;
    }

    public void Init()
    {
        // Eleven header buttons, named title0 to title10 under "listtitle", are cached. Show
        // indexes listTitles once per title, so no list can show more columns than this.
        int temcount = 11;
        listTitles = new Button[temcount];
        Transform titlesNode = transform.Find("listtitle");
        titlesRectT = titlesNode.GetComponent<RectTransform>();
        for(int i=0;i<temcount;i++)
        {
            string name = string.Format("title{0}",i);
            Button but = titlesNode.Find(name).GetComponent<Button>();
            
            listTitles[i] = but;
        }

        peoNumText = transform.Find("num").GetComponent<Text>();
        titleText  = transform.Find("title").GetComponent<Text>();
        nodataText = transform.Find("nopeople").GetComponent<Text>();
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        
        // The panel starts hidden until Show is called.
        Hide();
    }

    public void UpdatePeoNum(int num)
    {
        // The shown count is read from cellDataInfoList at call time and formatted into language
        // string 311.
        int totalPeoCount = commonListUIInfo.cellDataInfoList.Count;
        peoNumText.text = LgManager.GetKeyValue(LgManager.GetLgById(311),totalPeoCount.ToString());
    }

    public void TitleClick(int index)
    {
        TitelType newtitle = GetCurCLickType(index);
        TitleClick_Common(newtitle);
    }

    /// <summary>
    /// A combined header: type 0 sorts by sex, any other value sorts by age.
    /// </summary>
    public void SexAgeTitleCick(int type)
    {
        TitleClick_Common(type == 0 ? TitelType.TitelType_sex : TitelType.TitelType_age);
    }

    /// <summary>
    /// Re-clicking the current column flips the direction, and a new column always starts
    /// ascending. Example: with the list sorted by name, clicking ability sorts ascending, and
    /// clicking ability again sorts descending. DirUpdate(true) then redraws with a reset.
    /// </summary>
    void TitleClick_Common(TitelType newtitle)
    {
        if (newtitle != curSortType)
        {
            isDescending = false;
        }
        else
        {
            isDescending = !isDescending;
        }
        curSortType = newtitle;
        SortList();
        DirUpdate(true);
    }

    [SerializeField] Button mulselBtn;
    [SerializeField] Text muldestext;
    [SerializeField] Button allselbtn;
    [SerializeField] Transform zhaopinNode;
    [SerializeField] Transform jieguNode;

    /// <summary>
    /// Multi-select mode flag. Show clears it each time the panel opens.
    /// </summary>
    bool isMulModeing = false;

    /// <summary>
    /// Does nothing unless the list allows multi-select. Every selection is cleared before the mode
    /// flips, so no selection carries from one mode into the other.
    /// </summary>
    public void MulSelClick()
    {
        if(commonListUIInfo.isCanMulSel)
        {
            ResetAllSel();
            isMulModeing = !isMulModeing;


            UpdateMulSelInfo();
            scroViewList.DireUpdate();
        }
    }

    /// <summary>
    /// Counts entries whose IsSelected is set by scanning the whole list on each call.
    /// </summary>
    int GetMulSelNum()
    {
        int selNum = 0;
        for (int i = 0; i < commonListUIInfo.cellDataInfoList.Count; i++)
        {
            if(commonListUIInfo.cellDataInfoList[i].IsSelected)
            {
                selNum++;
            }
        }
        return selNum;
    }
    
    /// <summary>
    /// Wired as the scroll list's click delegate in Show. Clicks are ignored in show-only lists. In
    /// single-select use, every other flag is cleared first, so GetCurSelPeo later finds exactly
    /// this person. Fire lists open the fire dialog, and all other non-show lists open the recruit
    /// dialog.
    /// </summary>
    void CellSelClick(ScroViewCell cell,int type)
    {
        if(commonListUIInfo.functype == FuncType.FuncType_show)
		{
            return;
        }
        CellDataInfo info = cell.CellData;
        if (commonListUIInfo.isCanMulSel && isMulModeing)
        {
            info.IsSelected = !info.IsSelected;
            OnUpdatePeoCell(cell,info);
            UpdateMulSelInfo();
        }
        else
        {
            ResetAllSel();
            info.IsSelected = true;
            if(commonListUIInfo.functype == FuncType.FuncType_jiegu)
            {
                JieGuEvent();
            }
            else
            {
                JianLiEvent();
            }
        }
    }

    void UpdateMulSelText()
    {
        Text btnText = mulselBtn.transform.Find("title").GetComponent<Text>();
        int selnum = GetMulSelNum();
        int totalnum = commonListUIInfo.cellDataInfoList.Count;
        // Language string 350 receives the selected count and the total, for example 3 and 20 when
        // three of twenty rows are marked.
        muldestext.text = string.Format(LgManager.GetLgById(350),selnum,totalnum);
    }

    public void AllSelClick()
    {
        Debug.Log("AllSelClick 1");
        // Only acts in multi-select mode. Every entry is marked, and DirUpdate(false) redraws the
        // rows.
        if (commonListUIInfo.isCanMulSel && isMulModeing)
        {
            Debug.Log("AllSelClick 2");
            for (int i = 0; i < commonListUIInfo.cellDataInfoList.Count; i++)
            {
                CellDataInfo info = commonListUIInfo.cellDataInfoList[i];
                info.IsSelected = true;
            }
            DirUpdate(false);
            UpdateMulSelInfo();
        }
    }


    void UpdateMulSelInfo()
    {
        // All five controls are hidden first and then re-enabled by state, so the result depends
        // only on isCanMulSel, isMulModeing, the selection count and functype.
        mulselBtn.gameObject.SetActive(false);
        muldestext.gameObject.SetActive(false);
        zhaopinNode.gameObject.SetActive(false);
        jieguNode.gameObject.SetActive(false);
        allselbtn.gameObject.SetActive(false);
        if(commonListUIInfo.isCanMulSel)
        {
            mulselBtn.gameObject.SetActive(true);
            Text btnText = mulselBtn.transform.Find("title").GetComponent<Text>();
            if(isMulModeing)
            {
                btnText.text = LgManager.GetLgById(349);
                muldestext.gameObject.SetActive(true);
                allselbtn.gameObject.SetActive(true);
                UpdateMulSelText();
                int selNum = GetMulSelNum();
                // The action node appears only when at least one row is selected: the recruit node
                // for recruit lists, the fire node for fire lists, and none for any other type.
                if(0 < selNum)
                {
                    if(commonListUIInfo.functype == FuncType.FuncType_zhaopin)
                    {
                        zhaopinNode.gameObject.SetActive(true);
                    }
                    else if(commonListUIInfo.functype == FuncType.FuncType_jiegu)
                    {
                        jieguNode.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                btnText.text = LgManager.GetLgById(348);
            }
        }
    }

    /// <summary>
    /// Clears IsSelected on every entry.
    /// </summary>
    void ResetAllSel()
    {
        for (int i = 0; i < commonListUIInfo.cellDataInfoList.Count; i++)
        {
            commonListUIInfo.cellDataInfoList[i].IsSelected = false;
        }
    }
    
    public void Show(CommonListUIInfo info)
    {
        // Resets multi-select mode, stores info, and clears selection flags so no earlier
        // selection survives into the new view.
        isMulModeing = false;
        transform.gameObject.SetActive(true);
       
        commonListUIInfo = info;      

        List<Vector2> posList = new List<Vector2>();

        ResetAllSel();

        // All headers are hidden first, then the first titleList.Count are shown, so the active
        // headers are always a prefix of listTitles.
        for(int i=0;i<listTitles.Length;i++)
        {
            string titStr = string.Format("title_{0}",i);
            listTitles[i].gameObject.SetActive(false);
        }

        for(int i=0;i<info.titleList.Count;i++)
        {
            Button but = listTitles[i];
            but.gameObject.SetActive(true);
            Text text = but.transform.Find("text").GetComponent<Text>();
            TitleConfig titleConfig = GetTitleConfig(info.titleList[i]);
            text.text = LgManager.GetLgById(titleConfig.lgid);
            but.GetComponent<RectTransform>().sizeDelta = new Vector2(titleConfig.width,60);
            // Each button is rebuilt, and then the header container at 267, so anchoredPosition
            // reflects the final layout before positions are read below.
            LayoutRebuilder.ForceRebuildLayoutImmediate(but.GetComponent<RectTransform>());
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(titlesRectT);
        // Because only the first N headers are active, posList[j] holds the x position of column
        // j.
        for (int i = 0; i < listTitles.Length; i++)
        {
            if(listTitles[i].gameObject.activeSelf)
            {
                RectTransform rectT = listTitles[i].GetComponent<RectTransform>();
                Vector2 pos = rectT.anchoredPosition;
                posList.Add(pos);
            }
            
        }

        // The prefab and all existing cells are realigned, so pooled cells and cells made later
        // from the prefab match the headers. Slot textj takes header j's x with y 0 and is
        // emptied. Slots beyond the column count are hidden. The loop runs to the prefab's child
        // count, and names that Find does not locate are skipped.
        ScroViewCell singleCell = scroViewList.GetCellPrefab();
        int textNum = singleCell.transform.childCount;
        Debug.Log("textnum num = " + textNum);
        List<ScroViewCell> allSroCells = new List<ScroViewCell>();
        scroViewList.GetCellList(allSroCells);
        allSroCells.Add(singleCell);
        for (int i = 0; i < allSroCells.Count; i++)
        {
            ScroViewCell tmpCell = allSroCells[i];
            for (int j = 0; j < textNum; j++)
            {
                string textname = string.Format("text{0}",j);
                Transform textNode = tmpCell.transform.Find(textname);
                if(textNode)
                {
                    Text showtext = textNode.GetComponent<Text>();
                    showtext.text = string.Empty;
                    if (j < posList.Count)
                    {
                        textNode.gameObject.SetActive(true);
                        showtext.GetComponent<RectTransform>().anchoredPosition = new Vector2(posList[j].x, 0f);
                    }
                    else
                    {
                        textNode.gameObject.SetActive(false);
                    }
                }
            }
            
        }
        

		scroViewList.InitInfo();

		// OnUpdatePeoCell fills a row whenever the scroll list draws it, and CellSelClick handles
		// row clicks.
		scroViewList.onUpdateDelegate = new MyUpdateCellDelegate(OnUpdatePeoCell);
        scroViewList.onClickDelegate2 = new MyClickCellDelegate2(CellSelClick);

        UpdateMulSelInfo();
        // Show() brings the panel to the front and applies the default sort, which also draws the
        // list.
        Show();
    }
    /// <summary>
    /// Builds the display string for one column of one person. The name column gives the name, a
    /// newline, a sex icon and the age. The title column uses the list's people type to pick the
    /// doctor or nurse table; lists of any other type fall back to the person's own type. Example:
    /// an exam index of 75 shows "75%", and "--" appears when the person cannot take the next exam.
    /// </summary>
    public static string GetPeoCellDataStr(TitelType ttype,PeopleInfo info,PeoType peotype)
    {
        
        if(ttype == TitelType.TitelType_name)
        {
            return string.Format("{0}\n{1} {2}",info.GetName(),LgManager.GetSexIcon(info.Sex),info.Age);
        }
        else if (ttype == TitelType.TitelType_zhiwei)
        {
            if(peotype == PeoType.PeoType_doctor)
            {
                return LgManager.GetDoctorZhiCheng(info.ZhiCheng);
            }
            else if (peotype == PeoType.PeoType_nurse)
            {
                return LgManager.GetNurseZhiCheng(info.ZhiCheng);
            }
            else
            {
                if (info.PeoType == PeoType.PeoType_doctor)
                {
                    return LgManager.GetDoctorZhiCheng(info.ZhiCheng);
                }
                else
                {
                    return LgManager.GetNurseZhiCheng(info.ZhiCheng);
                }
            }
        }
        else if (ttype == TitelType.TitelType_ability)
        {
            return string.Format("{0}",(int)info.Ability);
        }
        else if (ttype == TitelType.TitelType_wages)
        {
            // Wages are converted to a string and passed through MoneySplit for display.
            return GlobaleData.MoneySplit(info.GetWages().ToString());
        }
        else if (ttype == TitelType.TitelType_xueli)
        {
            return LgManager.GetXueLitName(info.XueLi);
        }
        else if (ttype == TitelType.TitelType_age)
        {
            return string.Format("{0}",info.Age);
        }
        else if (ttype == TitelType.TitelType_sex)
        {
            return LgManager.GetSex(info.Sex);
        }
        else if (ttype == TitelType.TitelType_type)
        {
            return LgManager.GetLgById(info.PeoType == PeoType.PeoType_doctor ? 278 : 279);
        }
        else if (ttype == TitelType.TitelType_entrytime)
        {
            return info.GetEntryYearStr();
        }
        else if (ttype == TitelType.TitelType_jianlitime)
        {
            return "---";
        }
        else if (ttype == TitelType.TitelType_birthday)
        {
            return "---";
        }
        else if (ttype == TitelType.TitelType_xingfudu)
        {
            return info.Loyal().ToString();
        }
        else if (ttype == TitelType.TitelType_kaoshizhishu)
        {
            if(info.IsCanNextKaoShi())
            {
                return string.Format("{0}%", info.KaoShiYu());
            }
            return "--";
        }
        else if (ttype == TitelType.TitelType_keshi)
        {
            return LgManager.GetKeShiName(info.KeSHiType);
        }
        else if (ttype == TitelType.TitelType_kaoshijieguo)
        {
            return info.IsKaoGuo ? LgManager.GetLgById(461) : LgManager.GetLgById(462);
        }
        
        return "---";
    }
    /// <summary>
    /// Slot texti receives column i, the same index used for header alignment in Show.
    /// </summary>
    void OnUpdatePeoCell(ScroViewCell cell, CellDataInfo dataInfo)
    {
        // The cast assumes every entry is a PeopleInfo; any other CellDataInfo throws
        // InvalidCastException.
        PeopleInfo peoInfo = (PeopleInfo)dataInfo;
        for(int i=0;i<commonListUIInfo.titleList.Count;i++)
        {
            TitelType ttype = commonListUIInfo.titleList[i];
            string cellnode = string.Format("text{0}",i);
            Text cellText = cell.transform.Find(cellnode).GetComponent<Text>();
            if(cellText)
            {
                cellText.text = string.Format("{0}",  GetPeoCellDataStr(ttype,peoInfo,commonListUIInfo.peotype));
            }
        }

        // The "sel" marker is shown only for selected rows in multi-select mode, so single-click
        // selection draws no marker.
        Transform isSelTransform = cell.transform.Find("sel");
        isSelTransform.gameObject.SetActive(false);
        if (commonListUIInfo.isCanMulSel && isMulModeing && dataInfo.IsSelected)
        {
            isSelTransform.gameObject.SetActive(true);
        }
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        SetDufaultSort();
    }

    /// <summary>
    /// Sorts in place with List.Sort. t flips each comparison: ages 30 and 25 compare as 1
    /// ascending, putting 25 first, and as -1 descending. List.Sort is unstable, so rows with equal
    /// keys may change order between sorts.
    /// </summary>
    void SortList()
    {
        commonListUIInfo.cellDataInfoList.Sort((CellDataInfo x,CellDataInfo y)=>{
            PeopleInfo xinfo = (PeopleInfo)x;
            PeopleInfo yinfo = (PeopleInfo)y;
            int t = isDescending ? -1 : 1;
            if (curSortType == TitelType.TitelType_name)
            {
                // string.Compare uses the current culture's ordering for names.
                return t * string.Compare(xinfo.GetName(), yinfo.GetName());
            }
            else if (curSortType == TitelType.TitelType_zhiwei)
            {
                return t * xinfo.ZhiCheng.CompareTo(yinfo.ZhiCheng);
            }
            else if (curSortType == TitelType.TitelType_ability)
            {
                return t * xinfo.Ability.CompareTo(yinfo.Ability);
            }
            else if (curSortType == TitelType.TitelType_age)
            {
                return t * xinfo.Age.CompareTo(yinfo.Age);
            }
            else if (curSortType == TitelType.TitelType_wages)
            {
                return t * xinfo.GetWages().CompareTo(yinfo.GetWages());
            }
            else if (curSortType == TitelType.TitelType_xueli)
            {
                return t *  xinfo.XueLi.CompareTo(yinfo.XueLi);
            }
            else if (curSortType == TitelType.TitelType_sex)
            {
                return t * xinfo.Sex.CompareTo(yinfo.Sex);
            }
            else if (curSortType == TitelType.TitelType_type)
            {
                return t * xinfo.PeoType.CompareTo(yinfo.PeoType);
            }
            else if (curSortType == TitelType.TitelType_entrytime)
            {
                return t * xinfo.EntryTime.CompareTo(yinfo.EntryTime);
            }
            else if (curSortType == TitelType.TitelType_birthday)
            {
                // These columns show no value, so every pair compares equal.
                return 0;
            }
            else if (curSortType == TitelType.TitelType_jianlitime)
            {
                return 0;
            }
            else if (curSortType == TitelType.TitelType_xingfudu)
            {
                return t * xinfo.Loyal().CompareTo(yinfo.Loyal());
            }
            else if (curSortType == TitelType.TitelType_kaoshizhishu)
            {
                return t * xinfo.KaoShiYu().CompareTo(yinfo.KaoShiYu());
            }
            else if (curSortType == TitelType.TitelType_keshi)
            {
                return t * xinfo.KeSHiType.CompareTo(yinfo.KeSHiType);
            }
            else if (curSortType == TitelType.TitelType_kaoshijieguo)
            {
                // For bool, false sorts before true when ascending.
                return t * xinfo.IsKaoGuo.CompareTo(yinfo.IsKaoGuo);
            }
            else
            {
                return t;
            }

            
        });
    }

    /// <summary>
    /// TitelType_count matches no real column, so TitleClick(1) is always treated as a new column
    /// and sorts the second header ascending. This requires titleList to hold at least two entries.
    /// </summary>
    void SetDufaultSort()
    {
        curSortType = TitelType.TitelType_count;
        isDescending = false;
        TitleClick(1);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes the first count entries in the current sort order, capped at the list size. Example: 5
    /// entries and count 8 takes all 5, and a count of 0 or less takes none. The taken entries are
    /// appended to the caller's list. Every entry in willremoveList, including ones it held before,
    /// is then removed from the data list. The view is not redrawn here.
    /// </summary>
    public void RemoveDataInfoByCount(int count, List<CellDataInfo> willremoveList)
    {
        int peonum = commonListUIInfo.cellDataInfoList.Count;
        int removeCount = Mathf.Min(count, peonum);
        for (int i = 0; i < removeCount;i++)
        {
            willremoveList.Add(commonListUIInfo.cellDataInfoList[i]);
        }
        for(int j=0;j<willremoveList.Count;j++)
        {
            commonListUIInfo.cellDataInfoList.Remove(willremoveList[j]);
        }
    }

    /// <summary>
    /// Removes from the data only; the caller must call DirUpdate to redraw.
    /// </summary>
    public void RemveDataInfo(CellDataInfo info)
    {
        commonListUIInfo.cellDataInfoList.Remove(info);
    }

    /// <summary>
    /// isReset is passed to the scroll list: header clicks pass true, and selection changes pass
    /// false. The no-data text shows only when the list is empty.
    /// </summary>
    public void DirUpdate(bool isReset)
    {
        titleText.text = commonListUIInfo.title;
        scroViewList.UpdateShow(commonListUIInfo.cellDataInfoList, isReset);
        int peoCount = commonListUIInfo.cellDataInfoList.Count;
        nodataText.gameObject.SetActive(peoCount == 0);
        UpdatePeoNum(peoCount);
    }

    /// <summary>
    /// Hides the cells and the panel, then invokes backEvent if one is set.
    /// </summary>
    public void BackClick()
    {
        scroViewList.HideAllCell();
        Hide();
        if (commonListUIInfo.backEvent != null)
        {
            commonListUIInfo.backEvent();
        }
    }

    /// <summary>
    /// Appends the selected people in list order and returns the list's final count, which equals
    /// the number selected because every caller passes a new list.
    /// </summary>
    int GetCurSelPeo(List<PeopleInfo> selpeoinfolist)
    {
        
        for(int i=0;i<commonListUIInfo.cellDataInfoList.Count;i++)
        {
            CellDataInfo cellinfo = commonListUIInfo.cellDataInfoList[i];
            if(cellinfo.IsSelected)
            {
                selpeoinfolist.Add((PeopleInfo)cellinfo);
            }
        }

        return selpeoinfolist.Count;
    }
    
    /// <summary>
    /// No dialog opens when nothing is selected. The cost shown is the sum of FireWages over the
    /// selected people. One person uses string 351 with the name; several use string 352 with the
    /// first name and the count. The box's buttons report 0 or 1 to JieGuBoxClick.
    /// </summary>
    public void JieGuEvent()
    {
        List<PeopleInfo> selpeoinfolist = new List<PeopleInfo>();
        int curSelPeo = GetCurSelPeo(selpeoinfolist);
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(51);
        if(curSelPeo <= 0)
        {
            return;
        }

        long needMoney = 0;
        int testPrestige = 0;
        for(int i=0;i<selpeoinfolist.Count;i++)
        {
            PeopleInfo peoInfo = selpeoinfolist[i];
            needMoney += peoInfo.FireWages(ref testPrestige);
        }

        string sstr = string.Empty;
        string moneystr = GlobaleData.MoneySplit(needMoney);
        if (curSelPeo == 1)
        {
            sstr = string.Format(LgManager.GetLgById(351),selpeoinfolist[0].GetName()) ;
        }
        else
        {
            sstr = string.Format(LgManager.GetLgById(352), selpeoinfolist[0].GetName(), curSelPeo);
        }
        
        info.des = string.Format(LgManager.GetLgById(353), sstr, moneystr);

        info.btnTitle[0] = LgManager.GetLgById(59);
        info.btnTitle[1] = LgManager.GetLgById(60);
        info.isShowMoney = true;
        info.isShowClose = true;
        info.onClickEvent = new PopBoxDelegate(JieGuBoxClick);
        Game.Instance.PopBox.Show(info);
    }

    /// <summary>
    /// Each person is fired through keshiinfo, and each adds a random 0, 1 or 2 to the prestige
    /// loss. The loss is applied only when isForce is set; otherwise it is zeroed before logging.
    /// Example: three forced firings cost between 0 and 6 prestige.
    /// </summary>
    void FirePeo(List<PeopleInfo> selpeoinfolist,bool isForce)
    {
        int totalsubPrestige = 0;
        for (int i = 0; i < selpeoinfolist.Count; i++)
        {
            PeopleInfo peoInfo1 = selpeoinfolist[i];
            commonListUIInfo.keshiinfo.FirePeo(commonListUIInfo.peotype, peoInfo1);
            totalsubPrestige += Random.Range(0, 3);
        }
        if(isForce)
        {
            Game.GameDataManager.AddPrestige(-totalsubPrestige);
        }
        else
        {
            totalsubPrestige = 0;
        }
        string logstr = string.Format(LgManager.GetLgById(358), selpeoinfolist.Count,totalsubPrestige);
        Game.Instance.LogTextUI.Show(logstr, LogType.LogType_error);
        RemovePeoinfoList(selpeoinfolist);
    }

    /// <summary>
    /// The selection is re-read when the button is clicked. Type 0 recomputes and pays the summed
    /// cost; if DeductMoney fails it returns 1 and nobody is fired. Type 1 fires without paying but
    /// costs prestige. Any other value changes nothing and returns 0.
    /// </summary>
    int JieGuBoxClick(int type)
    {
        if (type == 0)
        {
            List<PeopleInfo> selpeoinfolist = new List<PeopleInfo>();
            int curSelPeo = GetCurSelPeo(selpeoinfolist);
            long needMoney = 0;
            int testPrestige = 0;
            for(int i=0;i<selpeoinfolist.Count;i++)
            {
                PeopleInfo peoInfo = selpeoinfolist[i];
                 needMoney += peoInfo.FireWages(ref testPrestige);
            }
        
            if (!Game.GameDataManager.DeductMoney(needMoney))
            {
                return 1;
            }

            FirePeo(selpeoinfolist,false);
            return 0;
        }
        else if (type == 1)
        {
            List<PeopleInfo> selpeoinfolist = new List<PeopleInfo>();
            int curSelPeo = GetCurSelPeo(selpeoinfolist);
            FirePeo(selpeoinfolist,true);
            
            return 0;
        }

        return 0;
    }

    /// <summary>
    /// UpdateMulSelInfo runs after removal, so the action node hides once the selection drops to
    /// zero. DirUpdate(false) then redraws the rows.
    /// </summary>
    void RemovePeoinfoList(List<PeopleInfo> removeinfolist)
    {
        for(int i=0;i<removeinfolist.Count;i++)
        {
            commonListUIInfo.cellDataInfoList.Remove(removeinfolist[i]);
        }
        UpdateMulSelInfo();
		DirUpdate(false);
    }

    /// <summary>
    /// Mirrors JieGuEvent for recruiting: string 354 is used for one person and 355 for several,
    /// and JianLiBoxClick handles the answer.
    /// </summary>
    public void JianLiEvent()
    {
        List<PeopleInfo> selpeoinfolist = new List<PeopleInfo>();
        int curSelPeo = GetCurSelPeo(selpeoinfolist);
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        if(curSelPeo <= 0)
        {
            return;
        }
        string sstr = string.Empty;
        if (curSelPeo == 1)
        {
            sstr = string.Format(LgManager.GetLgById(354),selpeoinfolist[0].GetName()); 
        }
        else
        {
            sstr = string.Format(LgManager.GetLgById(355), selpeoinfolist[0].GetName(), curSelPeo);
        }
        info.des = sstr;

        info.btnTitle[0] = LgManager.GetLgById(32);
        info.btnTitle[1] = LgManager.GetLgById(33);
        info.isShowMoney = true;
        info.isShowClose = true;
        info.onClickEvent = new PopBoxDelegate(JianLiBoxClick);
        Game.Instance.PopBox.Show(info);
    }

    int JianLiBoxClick(int type)
    {
        // -1 closes the box with no change.
        if(type == -1)
        {
            return 0;
        }
        List<PeopleInfo> selpeoinfolist = new List<PeopleInfo>();
        int curSelPeo = GetCurSelPeo(selpeoinfolist);
        // Type 0 hires each selected person and type 1 rejects each one. Every value other than -1
        // ends by removing the selected people from the list and redrawing.
        if (type == 0)
        {
            for (int i = 0; i < selpeoinfolist.Count; i++)
            {
                PeopleInfo peoInfo1 = selpeoinfolist[i];
                commonListUIInfo.keshiinfo.ZhaoPinPeo(commonListUIInfo.peotype, peoInfo1);
            }
            string logstr = string.Format(LgManager.GetLgById(220), selpeoinfolist.Count);
            Game.Instance.LogTextUI.Show(logstr, LogType.LogType_good);
        }
        else if (type == 1)
        {
            for (int i = 0; i < selpeoinfolist.Count; i++)
            {
                PeopleInfo peoInfo1 = selpeoinfolist[i];
                commonListUIInfo.keshiinfo.RemoveJianLi(commonListUIInfo.peotype, peoInfo1);
            }
            string logstr = string.Format(LgManager.GetLgById(222), selpeoinfolist.Count);
            Game.Instance.LogTextUI.Show(logstr, LogType.LogType_good);
        }
        
        RemovePeoinfoList(selpeoinfolist);
        return 0;
    }
    
    public void Accept_ZhaoPinEvent()
    {

    }

    public void Refuse_ZhaoPinEvent()
    {

    }
}
