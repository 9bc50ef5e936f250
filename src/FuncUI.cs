/*
 * Runs the main in-game panel. The top bar shows date, pause state, hospital name, level, money,
 * prestige, speed and the assistant and training counters, and a scroll list shows the departments
 * (KeShi). Init must run first, because it finds the text nodes, buttons and list by name and
 * binds the list callbacks. UpdateTime refreshes the top bar and sign-in button, and
 * UpdateKeShiList rebuilds the department cells that OnUpdateCellInfo fills. Clicks open other
 * panels through Game.Instance, unlock departments, rename the hospital after an ad, or run
 * one-click training over the open departments; selDataInfo and tempEditName carry a choice from
 * the click to its confirm callback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using BigInteger2;

/// <summary>
///功能管理界面
/// </summary>
public class FuncUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// Counter for the cycling pause text; UpdateTime keeps it in the range 0 to 3.
    /// </summary>
    int pauseIndex;

    [SerializeField]
    Text peixuncounttext;
    [SerializeField]
    Text zpzhushouday;

    [SerializeField]
    Transform neiceNode;
    Text timeText;
    Text weekText;
    Text pauseText;
    Text tipbegintext;
    Text hotelNameText;
    Text totolMoneyText;
    Text hotelLvlText;
    Text hotelShengWangText;
    [SerializeField]
    Text jiasutext;

    //功能按钮 0到5 从左到右
    const int funSize = 6;
    /// <summary>
    /// Bottom buttons fun0 to fun5, found in Init; each array index matches the number in the node
    /// name.
    /// </summary>
    Button[] funcBtn;

    ScroViewList scroViewList;

    /// <summary>
    /// Department from the last cell click, read by UnLockKeShiBoxClick when the unlock is
    /// confirmed.
    /// </summary>
    KeShiCellInfo selDataInfo;

    /// <summary>
    /// Name typed in the input box, held until the ad finishes and PlayAdsCallBack applies it.
    /// </summary>
    string tempEditName;
    [SerializeField]
    Button signinbtn;//签到按钮

    //更新签到按钮
    public void UpdateSignBtn()
    {
        // The sign-in button stays hidden while totalDay is below 30. After that it shows only
        // while IsSign returns false.
        if (Game.GameDataManager.GetTimeInfo().totalDay < 30)
        {
            signinbtn.gameObject.SetActive(false);
            return;
        }
        signinbtn.gameObject.SetActive(!Game.GameDataManager.HospitalInfo().IsSign());
    }

    //签到按钮点击
    public void SignInClick()
    {
        Game.Instance.SignInUI.Show();
    }

    public void JiaSuClick()
    {
        Game.Instance.JiaSuSet.Show();
    }

    /// <summary>
    /// 是否正在展示
    /// </summary>
    /// <returns></returns>
    public bool IsShowIng()
    {
        return transform.gameObject.activeSelf;
    }

    public void UpdateMoney()
    {
        string jinstr = LgManager.GetLgById(46);
        // Text 46 is used as a label-and-value template, filled here with text 19 and the money
        // grouped by MoneySplit.
        var text = string.Format(jinstr, LgManager.GetLgById(19), GlobaleData.MoneySplit(Game.GameDataManager.HosptialMoney));
        totolMoneyText.text = text;
    }

    public void UpdateShengWang()
    {
        hotelShengWangText.text = LgManager.GetKeyValue(112, (int)Game.GameDataManager.Prestige());
    }

    public void UpdateHotleInfo()
    {
        int hospitallvl = Game.GameDataManager.HospitalLvl;

        hotelNameText.text = Game.GameDataManager.GetHosptailName();
        string jinstr = LgManager.GetLgById(46);
        hotelLvlText.text = String.Format(jinstr, LgManager.GetLgById(21), LgManager.GetHospitalLvlStr(hospitallvl));
        UpdateMoney();
        UpdateShengWang();
        HospitalInfo hosinfo = Game.GameDataManager.HospitalInfo();
        // Speed is shown with an x prefix; for example, speed 2 gives "x2".
        jiasutext.text = string.Format("x{0}", hosinfo.GetSpeed());
        // The assistant day count shows only once the assistant is open; otherwise the text is
        // cleared.
        if (hosinfo.IsOpenZHuSHou())
        {
            zpzhushouday.text = string.Format(LgManager.GetLgById(66), hosinfo.GetZhuShouDay());
        }
        else
        {
            zpzhushouday.text = string.Empty;
        }

        // The training count appears from hospital level 1, the same level PeiXunCLick requires.
        if (1 <= hosinfo.level)
        {
            peixuncounttext.text = string.Format(LgManager.GetLgById(504), hosinfo.GetYiJianPeiXunCount());
        }
        else
        {
            peixuncounttext.text = string.Empty;
        }

    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void Init()
    {
        // Every node name looked up here must exist under this panel. Find returns null for a
        // missing one, and the following GetComponent call would then throw.
        Transform topnode = transform.Find("top");
        Transform downnode = transform.Find("down");

        timeText = topnode.Find("time").GetComponent<Text>();
        weekText = topnode.Find("week").GetComponent<Text>();
        pauseText = topnode.Find("pause").GetComponent<Text>();
        tipbegintext = topnode.Find("tips").GetComponent<Text>();
        hotelNameText = topnode.Find("hotel").GetComponent<Text>();

        Button name_btn = hotelNameText.transform.Find("editname").GetComponent<Button>();

        totolMoneyText = topnode.Find("totalMoney").GetComponent<Text>();
        hotelLvlText = topnode.Find("level").GetComponent<Text>();
        hotelShengWangText = topnode.Find("shengwang").GetComponent<Text>();

        funcBtn = new Button[funSize];

        for (int index = 0; index < funSize; index++)
        {
            Button btn = downnode.Find(string.Format("fun{0}", index)).GetComponent<Button>();
            funcBtn[index] = btn;
        }

        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();

        scroViewList.SpaceRow = 40;
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = KeShiClickEvent;
        neiceNode.gameObject.SetActive(false);

    }

    public void EditNameClick()
    {
        // The game is paused while the name is being edited.
        Game.TurnBased.IsPause = true;

        string oldname = Game.GameDataManager.HospitalName;
        Game.Instance.InputUI.Show(oldname);
        // The method group resolves to the two-argument EditNameClick overload below, chosen by
        // the delegate type of clickEvent.
        Game.Instance.InputUI.clickEvent = EditNameClick;
    }

    public int EditNameClick(int type, string newName)
    {
        // Type 0 keeps the typed name and opens a box asking to watch an ad before the name is
        // applied. It returns 1 after opening the box and 0 otherwise; InputUI decides what those
        // values mean.
        if (type == 0)
        {
            tempEditName = newName;
            PopBoxInfo popbox = new PopBoxInfo(string.Empty);
            popbox.title = LgManager.GetLgById(64);
            popbox.des = LgManager.GetLgById(156);
            // Only the OK button gets a title, and the box also shows its close button.
            popbox.btnTitle[0] = LgManager.GetLgById(34);
            popbox.isShowClose = true;
            popbox.onClickEvent = EditNamePopBoxClick;
            Game.Instance.PopBox.Show(popbox, (int)popBoxOpenType.popBoxType_show);
            return 1;
        }
        else
        {
            return 0;
        }
    }

    int EditNamePopBoxClick(int type)
    {
        // Confirm only starts the ad; the rename itself happens in PlayAdsCallBack.
        if (type == 0)
        {//确定
            PalyAdsInfo palyadsinfo = new PalyAdsInfo();
            palyadsinfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyadsinfo);
            return 1;
        }

        return 0;
    }

    void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Only a finished ad applies the stored name. In any other ad state the old name stays,
        // and the popbox and input box are not hidden here.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.GameDataManager.HospitalName = tempEditName;

            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            UpdateHotleInfo();
        }
    }


    /// <summary>
    /// 单cell 更新
    /// </summary>
    /// <param name="cell"></param>
    void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        KeShiCellInfo info = (KeShiCellInfo)dataInfo;

        // Locked departments show only the noopen overlay with an unlock hint and skip the rest of
        // the cell.
        Transform lock_node = cell.transform.Find("noopen");
        lock_node.gameObject.SetActive(!info.IsOpen);

        if (!info.IsOpen)
        {//未解锁
            Text unlocktext = lock_node.Find("unlock").GetComponent<Text>();

            int lockhospitallvl = info.GetLockLvl();
            int hospitallvl = Game.GameDataManager.HospitalLvl;

            // The default hint uses text 364 with the department name. While the hospital level is
            // still below the unlock level, text 365 is used instead and also names that level.
            string showtext = string.Format(LgManager.GetLgById(364), info.GetName());

            if (hospitallvl < lockhospitallvl)
            {
                showtext = string.Format(LgManager.GetLgById(365), LgManager.GetHospitalLvlStr(lockhospitallvl), info.GetName());
            }

            unlocktext.text = showtext;

            return;
        }

        int hospitallvl2 = Game.GameDataManager.HospitalLvl;

        Transform d_p = cell.transform.Find("d_p");
        Transform n_p = cell.transform.Find("n_p");

        // At hospital level 0 the doctor and nurse training panels are hidden.
        if (hospitallvl2 == 0)
        {
            d_p.gameObject.SetActive(false);
            n_p.gameObject.SetActive(false);
        }
        else
        {
            d_p.gameObject.SetActive(true);
            n_p.gameObject.SetActive(true);

            Text docter_peixun = d_p.transform.Find("num").GetComponent<Text>();
            int b_time = info.GetPeiXunTime(PeoType.PeoType_doctor);
            // A positive training time is shown as the remaining time. Otherwise the cost from
            // PeiXunCost is shown, and its time out-parameter is ignored.
            if (0 < b_time)
            {
                docter_peixun.text = String.Format(LgManager.GetLgById(42), b_time);
            }
            else
            {
                BigInteger tempmoney = 0;
                int tempint = 0;
                info.PeiXunCost(PeoType.PeoType_doctor, ref tempmoney, ref tempint);

                docter_peixun.text = GlobaleData.MoneySplit(tempmoney);
            }

            Text nurse_peixun = n_p.transform.Find("num").GetComponent<Text>();
            int n_time = info.GetPeiXunTime(PeoType.PeoType_nurse);
            if (0 < n_time)
            {
                nurse_peixun.text = String.Format(LgManager.GetLgById(42), n_time);
            }
            else
            {
                BigInteger tempmoney = 0;
                int tempint = 0;
                info.PeiXunCost(PeoType.PeoType_nurse, ref tempmoney, ref tempint);

                nurse_peixun.text = GlobaleData.MoneySplit(tempmoney);
            }
        }

        //1
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text text2 = cell.transform.Find("text2").GetComponent<Text>();

        //0 
        string nameStr = LgManager.GetKeyValue(276, info.GetName());
        //1
        string lvlStr = LgManager.GetKeyValue(277, LgManager.GetLvlStr(info.GetShowLvl()));
        //2
        string doctorSizeStr = LgManager.GetKeyValue(278, info.GetDoctorSize());
        //3 
        string doctorFmdStr = LgManager.GetKeyValue(280, info.GetDoctorFmdStr());
        //4
        string nurseSizeStr = LgManager.GetKeyValue(279, info.GetNurseSize());
        // Key 280 formats both the doctor and the nurse FMD strings.
        string nurseFmdStr = LgManager.GetKeyValue(280, info.GetNurseFmdStr());


        BigInteger tempXinZi = info.GetTotalXinZi();

        string jieZhenStr = LgManager.GetKeyValue(432, info.GetJieZhenPeoNum().ToString());

        // text1 holds five lines: name, level, doctor count, nurse count and the GetJieZhenPeoNum
        // value. text2 starts with two blank lines so its doctor and nurse FMD strings sit on the
        // same rows as the doctor and nurse counts.
        text1.text = string.Format("{0}\n{1}\n{2}\n{3}\n{4}", nameStr, lvlStr, doctorSizeStr, nurseSizeStr, jieZhenStr);
        text2.text = string.Format("\n\n{0}\n{1}\n", doctorFmdStr, nurseFmdStr);

        int day = Game.GameDataManager.GetTimeInfo().day;

        LineChat linechat = cell.transform.Find("linechatnode").Find("linechat").GetComponent<LineChat>();


        var datalist = new List<float>();

        // The rates are filled using the current day, and each becomes a point with its index as
        // x. For example, rates [0.5, 0.8] become (0, 0.5) and (1, 0.8).
        info.GetJieZhenRateList(datalist, day);

        Vector2[] showlist = new Vector2[datalist.Count];

        for (int index = 0; index < datalist.Count; index++)
        {
            Vector2 point;
            point = new Vector2();
            point.x = index;
            point.y = datalist[index];

            showlist[index] = point;
        }

        // The chart is cleared before the new points are added, so earlier points on this cell are
        // not kept.
        linechat.Clear();
        linechat.AddDatas(showlist);
    }

    /// <summary>
    /// type 0  点击科室单元格  1详情按钮  2 医生培训  3 护士培训 
    /// </summary>
    /// <param name="datainfo"></param>
    void KeShiClickEvent(CellDataInfo datainfo, int type)
    {
        // The cast assumes every cell's data is a KeShiCellInfo.
        selDataInfo = (KeShiCellInfo)datainfo;

        if (selDataInfo == null)
        {
            return;
        }

        // Any click type on a locked department goes to the unlock flow. Below the required
        // hospital level it only shows an error; otherwise a box offers the unlock at GetLockCost.
        if (!selDataInfo.IsOpen)
        {
            int lockhospitallvl = selDataInfo.GetLockLvl();
            int hospitallvl = Game.GameDataManager.HospitalLvl;
            long lockcost = selDataInfo.GetLockCost();


            if (hospitallvl < lockhospitallvl)
            {
                string showtext = string.Format(LgManager.GetLgById(365), LgManager.GetHospitalLvlStr(lockhospitallvl), selDataInfo.GetName());
                Game.Instance.LogTextUI.Show(showtext, LogType.LogType_error);
                return;
            }

            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = string.Empty;

            info.des = string.Format(LgManager.GetLgById(366), selDataInfo.GetName(), GlobaleData.MoneySplit(lockcost));

            info.btnTitle[0] = LgManager.GetLgById(34);
            info.btnTitle[1] = LgManager.GetLgById(35);
            info.isShowClose = false;
            info.onClickEvent = UnLockKeShiBoxClick;
            Game.Instance.PopBox.Show(info, (int)popBoxOpenType.popBoxType_show);
            return;
        }

        // Type 0 on an open department takes no action in this method.
        if (type == 1)
        {
            Game.Instance.KeShiDetailUI.Show(selDataInfo);
        }
        else if (type == 2)
        {//医生培训
            // Sets the detail UI's department and calls PeiXun directly, without showing the
            // detail panel.
            Game.Instance.KeShiDetailUI.keshiinfo = selDataInfo;

            Game.Instance.KeShiDetailUI.PeiXun(PeoType.PeoType_doctor, false);
        }
        else if (type == 3)
        {//护士培训
            Game.Instance.KeShiDetailUI.keshiinfo = selDataInfo;

            Game.Instance.KeShiDetailUI.PeiXun(PeoType.PeoType_nurse, false);
        }
    }

    /// <summary>
    /// 解锁科室
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int UnLockKeShiBoxClick(int type)
    {
        if (type == 0)
        {//确定
            // Money is checked and deducted in one DeductMoney call. On success the department is
            // unlocked, the top bar is refreshed, and the list is rebuilt, which shows open
            // departments plus the first locked one after them.
            long lockcost = selDataInfo.GetLockCost();

            if (Game.GameDataManager.DeductMoney(lockcost, true))
            {
                Game.GameDataManager.HospitalInfo().UnLockKeShi(selDataInfo);
                UpdateHotleInfo();
                UpdateKeShiList();
            }
            else
            {
                return 1;
            }

            return 0;
        }

        return 0;
    }

    /// <summary>
    /// 更新科室列表
    /// </summary>
    public void UpdateKeShiList()
    {
        List<CellDataInfo> tempkeshi = new List<CellDataInfo>();
        Game.GameDataManager.HospitalInfo().GetKeShiList(tempkeshi);

        // Sorting by the KeShi enum value fixes the list order, whatever order GetKeShiList
        // returns.
        tempkeshi.Sort(
        delegate (CellDataInfo x, CellDataInfo y)
        {
            KeShiCellInfo xinfo = (KeShiCellInfo)x;
            KeShiCellInfo yinfo = (KeShiCellInfo)y;

            int xint = (int)xinfo.KeShi;
            int yint = (int)yinfo.KeShi;

            return xint.CompareTo(yint);
        }
        );


        //显示科室list
        var datalist = new List<CellDataInfo>();
        // Departments are added up to and including the first locked one, then the loop stops. For
        // example, open, open, locked, open gives three cells, and the open one after the lock is
        // not shown.
        for (int index = 0; index < tempkeshi.Count; index++)
        {
            KeShiCellInfo tempinfo = (KeShiCellInfo)tempkeshi[index];
            if (!tempinfo.IsOpen)
            {
                datalist.Add(tempinfo);
                break;
            }
            datalist.Add(tempinfo);
        }

        // Passes false, so the list is not reset by this update.
        scroViewList.UpdateShow(datalist, false);
    }

    /// <summary>
    /// 界面显示
    /// </summary>
    public void Show()
    {
        transform.gameObject.SetActive(true);
        UpdateKeShiList();
    }

    /// <summary>
    /// 界面隐藏
    /// </summary>
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新时间
    /// </summary>
    public void UpdateTime()
    {
        TimeInfo timeinfo = Game.GameDataManager.GetTimeInfo();
        timeText.text = string.Format(LgManager.GetLgById(7), timeinfo.year, timeinfo.month, timeinfo.day, timeinfo.totalDay);

        weekText.text = LgManager.GetWeekName(timeinfo.weekDay);

        // While paused, the pause text steps through four strings, one per call (1, 2, 3, 0, ...),
        // and the date texts turn red. When unpaused, the pause and tip texts are hidden and the
        // date colors use UIColor_baise.
        if (Game.TurnBased.IsPause)
        {
            pauseText.gameObject.SetActive(true);

            pauseIndex++;
            pauseIndex = pauseIndex % 4;

            pauseText.text = LgManager.GetPauseStr(pauseIndex);

            tipbegintext.gameObject.SetActive(true);

            Color tempcolor = GlobaleData.GetUIColor(UIColor.UIColor_red);

            timeText.color = tempcolor;
            weekText.color = tempcolor;
            pauseText.color = tempcolor;
        }
        else
        {
            pauseText.gameObject.SetActive(false);
            tipbegintext.gameObject.SetActive(false);

            Color tempcolor = GlobaleData.GetUIColor(UIColor.UIColor_baise);

            timeText.color = tempcolor;
            weekText.color = tempcolor;
        }


        // Each time refresh also redraws the top bar and the sign-in button.
        UpdateHotleInfo();
        UpdateSignBtn();
    }


    public void UpLvlClick()
    {
        Game.Instance.PingJiUI.Show();
    }

    //宣传
    public void XuanChuanClick()
    {
        Game.Instance.XuanChuanUI.Show();
    }

    //更多
    public void MoreClick()
    {
        Game.Instance.MoreFunUI.Show();
    }

    //潮股
    public void ChaoGuClick()
    {
        HospitalInfo info = Game.GameDataManager.HospitalInfo();
        // ChaoGu needs hospital level 2; below that, an error names the required level.
        int needlvl = 2;//促销解锁功能需要的医院等级
        if (info.level < needlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(needlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363), lvlstr), LogType.LogType_error);
            return;
        }
        Game.Instance.ChaoGuUI.Show();
    }

    public void SetClick()
    {
        Game.Instance.SetUI.Show();
    }

    /// <summary>
    /// 去广告点击
    /// </summary>
    public void RemoveAdsClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.RemoveadsUI.Show();
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void RunClick()
    {
        Game.TurnBased.IsPause = !Game.TurnBased.IsPause;
    }

    public void SaveFileClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.SaveFileUI.Show(SaveType.saveFile);
    }

    public void FetchFileClick()
    {
        Game.TurnBased.IsPause = true;
        Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
    }

    public void ZhaoPinSetCLick()
    {
        //开启福利院的招聘助手
        HospitalInfo info = Game.GameDataManager.HospitalInfo();

        int needlvl = 1;//开启招聘设置需要的医院等级
        if (info.level < needlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(needlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363), lvlstr), LogType.LogType_error);
            return;
        }

        // The assistant is opened on first use of this button, so UpdateHotleInfo then shows its
        // day count.
        if (!info.IsOpenZHuSHou())
        {
            info.OpenZHuSHou();
        }

        Game.Instance.ZhaoPinSetUI.Show();
    }

    public void PeiXunCLick()
    {
        HospitalInfo hospitalInfo = Game.GameDataManager.HospitalInfo();

        int needlvl = 1;//开启培训功能需要的医院等级
        if (hospitalInfo.level < needlvl)
        {
            string lvlstr = LgManager.GetHospitalLvlStr(needlvl);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(363), lvlstr), LogType.LogType_error);
            return;
        }

        // With no one-click training uses left, a box offers to add GetSingleAddYiJianPeiXunCount
        // through an ad. Otherwise a preview run of YiJianPeiXunEvent with type 0 fills the cost
        // and counts shown in the confirm box.
        long yijianpeixuncount = hospitalInfo.GetYiJianPeiXunCount();

        if (yijianpeixuncount <=0)
        {
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.des = string.Format(LgManager.GetLgById(505), GlobaleData.GetSingleAddYiJianPeiXunCount());
           
            info.title = string.Empty;

            info.btnTitle[(int)buttonType.buttonType_ok] = LgManager.GetLgById(506);
            info.btnTitle[(int)buttonType.buttonType_cancel] = LgManager.GetLgById(35);

         
            info.isShowMoney = false;
            info.isShowClose = false;
            info.IsShowNumBtn = false;

            info.onClickEvent = YiJianPeiXunAddCountBoxCLick;

            Game.Instance.PopBox.Show(info, (int)popBoxOpenType.popBoxType_show);
        }
        else
        {
            BigInteger needmoney = 0;
            int totalcount = 0;
            int usecount = 0;
            YiJianPeiXunEvent(0, ref needmoney, ref totalcount, ref usecount);

            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.des = string.Format(LgManager.GetLgById(507), usecount, totalcount, GlobaleData.MoneySplit(needmoney));
            info.title = string.Empty;

            info.btnTitle[(int)buttonType.buttonType_ok] = LgManager.GetLgById(34);
            info.btnTitle[(int)buttonType.buttonType_cancel] = LgManager.GetLgById(35);

            info.isShowMoney = true;
            info.isShowClose = false;
            info.IsShowNumBtn = false;

            info.onClickEvent = YiJianPeiXunBoxCLick;

            Game.Instance.PopBox.Show(info, (int)popBoxOpenType.popBoxType_show);
        }
    }
    /// <summary>
    /// 一键培训点击
    /// </summary>
    /// <returns></returns>
    public int YiJianPeiXunBoxCLick(int type)
    {
        if (type == 0)
        {//确定
            BigInteger needmoney = 0;
            int totalcount = 0;
            int usecount = 0;
            // Confirm runs the real training, and its 0 or 1 result goes back to the box.
            return YiJianPeiXunEvent(1, ref needmoney, ref totalcount, ref usecount);
        }
        return 0;
    }



    //一键培训逻辑
    public int YiJianPeiXunEvent(int type, ref BigInteger peixinmoney, ref int totalpeinum, ref int canusepeinum)
    {
        // Type 0 only writes the cost and counts into the ref parameters. Type 1 also deducts the
        // total and starts training. Both return 0, except a failed deduction, which returns 1.
        List<CellDataInfo> tempkeshi = new List<CellDataInfo>();
        //所有科室
        Game.GameDataManager.HospitalInfo().GetKeShiList(tempkeshi);

        //只取开启了的科室
        List<KeShiCellInfo> openKeShiList = new List<KeShiCellInfo>();

        // Open departments are taken in GetKeShiList's own order, unsorted, up to the first locked
        // one.
        for (int index = 0; index < tempkeshi.Count; index++)
        {
            KeShiCellInfo tempinfo = (KeShiCellInfo)tempkeshi[index];
            if (!tempinfo.IsOpen)
            {
                break;
            }
            openKeShiList.Add(tempinfo);
        }

        BigInteger temppeixunneedmoney = 0;//需要花费的

        // Each open department has a doctor slot and a nurse slot, so three open departments give
        // 6. canuesnum counts only the slots with a positive cost, for example 4 of those 6.
        int totalpeixun = openKeShiList.Count * 2;//可培训的最多总人数
        int canuesnum = 0;
        //需要花多少栏
        for (int index = 0; index < openKeShiList.Count; index++)
        {
            KeShiCellInfo tempinfo = openKeShiList[index];

            BigInteger peixunmoney1 = 0;
            int peixuntime1 = 0;
            tempinfo.PeiXunCost(PeoType.PeoType_doctor, ref peixunmoney1, ref peixuntime1);

            if (0 < peixunmoney1)
            {
                canuesnum++;
            }

            BigInteger peixunmoney2 = 0;
            int peixuntime2 = 0;
            tempinfo.PeiXunCost(PeoType.PeoType_nurse, ref peixunmoney2, ref peixuntime2);

            if (0 < peixunmoney2)
            {
                canuesnum++;
            }

            // The total is the sum of both slot costs, so a zero cost adds nothing.
            temppeixunneedmoney += peixunmoney1 + peixunmoney2;
        }

        peixinmoney = temppeixunneedmoney;
        totalpeinum = totalpeixun;

        canusepeinum = canuesnum;

        if (type == 0)
        {
            return 0;
        }
        else
        {
            // On success, one use of the count is spent and training starts only where the
            // recomputed cost is still positive. If the money is short, nothing is started.
            if (Game.GameDataManager.DeductMoney(temppeixunneedmoney, true))
            {
                Game.GameDataManager.HospitalInfo().UsePeiXunCount();

                for (int index = 0; index < openKeShiList.Count; index++)
                {
                    KeShiCellInfo tempinfo = openKeShiList[index];


                    BigInteger peixunmoney1 = 0;
                    int peixuntime1 = 0;
                    tempinfo.PeiXunCost(PeoType.PeoType_doctor, ref peixunmoney1, ref peixuntime1);
                    if (0 < peixunmoney1)
                    {
                        tempinfo.BeginPeiXun(PeoType.PeoType_doctor);
                    }

                    BigInteger peixunmoney2 = 0;
                    int peixuntime2 = 0;
                    tempinfo.PeiXunCost(PeoType.PeoType_nurse, ref peixunmoney2, ref peixuntime2);
                    if (0 < peixunmoney2)
                    {
                        tempinfo.BeginPeiXun(PeoType.PeoType_nurse);
                    }

                    temppeixunneedmoney += peixunmoney1 + peixunmoney2;
                }
                // All game UI is refreshed after training starts.
                Game.Instance.UpdateInfo();

                return 0;
            }
            else
            {
                return 1;
            }
        }


    }

    


    /// <summary>
    /// 弹出框 是否增加 一键培训次数的点击
    /// </summary>
    public int YiJianPeiXunAddCountBoxCLick(int type)
    {
        // Type 0 plays an ad, and the count is added only in the callback once the ad finishes.
        // The method returns 0 either way.
        if (type == 0)//广告
        {
            PalyAdsInfo palyadsinfo = new PalyAdsInfo();
            palyadsinfo.palyAdsCallBack = YiJianPeiXunAddCountPlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyadsinfo);
        }
        return 0;
    }

    void YiJianPeiXunAddCountPlayAdsCallBack(PalyAdsInfo info)
    {
        // A finished ad closes the box, adds uses to the count and updates the top bar counter.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            Game.GameDataManager.HospitalInfo().AddYiJianPeiXunCount();
            UpdateHotleInfo();
        }
    }





}
