/*
 * Shows one department's detail panel: a department summary, doctor and nurse counts by level, and
 * the state of the upgrade, recruitment, resume and training buttons, all rebuilt from the
 * KeShiCellInfo in keshiinfo. Show(info) must run before any click handler, because every method
 * reads keshiinfo. Upgrade, training and recruitment each open a PopBox. Its onClickEvent callback
 * recomputes the cost, deducts money through GameDataManager, starts the action on keshiinfo and
 * calls UpdateInfo. Training and recruitment keep their target in curPeiXunPeoType and
 * curzhaopininfo between the prompt and the callback. Staff-list actions hand a CommonListUIInfo
 * to PeopleListUI and refresh when it closes, through OnClosePeoListUI.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 科室详情界面UI
/// </summary>
public class KeShiDetailUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// 标题
    /// </summary>
    [SerializeField]
    private Text titleText;
    /// <summary>
    /// 科室文本
    /// </summary>
    [SerializeField]
    private Text keshiText;
    /// <summary>
    /// 科室升级按钮
    /// </summary>
    [SerializeField]
    private Button keshiUplvlBtn;
    /// <summary>
    /// 医生文本
    /// </summary>
    [SerializeField]
    private Text doctorText0;
    /// <summary>
    /// Second doctor text. UpdateInfo fills it with the per-level doctor counts, while doctorText0
    /// holds the doctor total, the GetDoctorFmdStr line and the salary.
    /// </summary>
    [SerializeField]
    private Text doctorText1;
    /// <summary>
    /// 护士文本
    /// </summary>
    [SerializeField]
    private Text nurseText0;
    /// <summary>
    /// Second nurse text. UpdateInfo fills it with the per-level nurse counts, while nurseText0
    /// holds the nurse total, the GetNurseFmdStr line and the salary.
    /// </summary>
    [SerializeField]
    private Text nurseText1;
    /// <summary>
    /// 医生节点
    /// </summary>
    [SerializeField]
    private Transform doctornode;
    /// <summary>
    /// 护士节点
    /// </summary>
    [SerializeField]
    private Transform nursenode;

    /// <summary>
    /// 科室实例
    /// </summary>
    public KeShiCellInfo keshiinfo;
    /// <summary>
    /// 当前招聘信息
    /// </summary>
    private ZhaoPinInfo curzhaopininfo;
    /// <summary>
    /// 当前培训人员类型
    /// </summary>
    private PeoType curPeiXunPeoType;

    /// <summary>
    /// 默认
    /// </summary>
    public void Init()
    {
        // The panel starts hidden and only opens through Show.
        Hide();
    }

    /// <summary>
    /// 是否显示
    /// </summary>
    /// <returns></returns>
    public bool IsShowIng()
    {
        // activeSelf reads the object's own flag, so it stays true while a parent is inactive.
        // PeiXunBoxClick uses it to decide which view to refresh.
        return this.transform.gameObject.activeSelf;
    }

    /// <summary>
    /// 带数据显示
    /// </summary>
    /// <param name="info"></param>
    public void Show(KeShiCellInfo info)
    {
        // The department must be stored before Show, because Show calls UpdateInfo, which reads
        // keshiinfo. The parameterless Show reuses whatever department was stored last.
        keshiinfo = info;
        Show();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        // Moving the panel to the last sibling makes it draw above the other UI under the same
        // parent.
        this.transform.SetAsLastSibling();
        // Calling the parameterless Show before any Show(info) leaves keshiinfo null, and
        // UpdateInfo then throws.
        UpdateInfo();
        titleText.text = string.Format(LgManager.GetLgById(275), keshiinfo.GetName());
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新信息
    /// </summary>
    public void UpdateInfo()
    {
        //科室信息
        string showlvlstr = LgManager.GetKeyValue(328, LgManager.GetLvlStr(keshiinfo.GetShowLvl()));
        // Each money value is shown in three steps: MoneySplit formats its decimal string, the
        // result is wrapped in text template 331, and GetKeyValue adds the label for the line.
        // Salaries below follow the same steps.
        string weihucoststr = string.Format(LgManager.GetLgById(331), GlobaleData.MoneySplit(keshiinfo.GetWeiHuCost().ToString()));
        string weihucoststr1 = LgManager.GetKeyValue(329, weihucoststr);
        string totalPeoStr = LgManager.GetKeyValue(330, keshiinfo.GetTotalPeoSize());
        string totalxinzicost = string.Format(LgManager.GetLgById(331), GlobaleData.MoneySplit(keshiinfo.GetTotalXinZi().ToString()));
        string totalxinzistr = LgManager.GetKeyValue(281, totalxinzicost);
        // The department block is always four lines in this fixed order: level, maintenance cost,
        // staff total, total salary.
        keshiText.text = string.Format("{0}\n{1}\n{2}\n{3}", showlvlstr, weihucoststr1, totalPeoStr, totalxinzistr);
        //科室升级
        Text upgradetitle = keshiUplvlBtn.transform.Find("Text").GetComponent<Text>();
        Text upgradenum = keshiUplvlBtn.transform.Find("num").GetComponent<Text>();
        int temptime = keshiinfo.GetUpgradeTime();
        // A positive upgrade time means an upgrade is running, so the button swaps its title and
        // shows the remaining time through template 42. Zero or a negative value shows the idle
        // title and clears the number.
        if (0 < temptime)
        {
            upgradetitle.text = LgManager.GetLgById(39);
            upgradenum.text = string.Format(LgManager.GetLgById(42), temptime);
        }
        else
        {
            upgradetitle.text = LgManager.GetLgById(38);
            upgradenum.text = string.Empty;
        }
        //医生科室信息
        string tempDoctorSize1 = LgManager.GetKeyValue(332, keshiinfo.GetDoctorSize());
        string tempDoctorFbmStr = LgManager.GetKeyValue(280, keshiinfo.GetDoctorFmdStr());
        string tempDocXinZiAllStr1 = string.Format(LgManager.GetLgById(331), GlobaleData.MoneySplit(keshiinfo.GetDoctorXinZi().ToString()));
        string tempDocXinZiAllStr = LgManager.GetKeyValue(281, tempDocXinZiAllStr1);
        doctorText0.text = string.Format("{0}\n{1}\n{2}", tempDoctorSize1, tempDoctorFbmStr, tempDocXinZiAllStr);

        // The array length comes from GlobaleData.MaxDoctorLvl and GetDoctorDetailNum fills it.
        // The format below reads indices 0 to 3, so a maximum below four throws
        // IndexOutOfRangeException.
        int[] doctordetaillvlnum = new int[GlobaleData.MaxDoctorLvl()];
        keshiinfo.GetDoctorDetailNum(doctordetaillvlnum);
        doctorText1.text = string.Format("{0}\n{1}\n{2}\n{3}"
            , LgManager.GetKeyValue(312, doctordetaillvlnum[0])
            , LgManager.GetKeyValue(313, doctordetaillvlnum[1])
            , LgManager.GetKeyValue(314, doctordetaillvlnum[2])
            , LgManager.GetKeyValue(315, doctordetaillvlnum[3]));
        //护士科室信息
        string tempNurseSize1 = LgManager.GetKeyValue(LgManager.GetLgById(333), keshiinfo.GetNurseSize().ToString());
        string tempNurseFbmStr = LgManager.GetKeyValue(LgManager.GetLgById(280), keshiinfo.GetNurseFmdStr());
        string tempnurseXinZiAllStr1 = string.Format(LgManager.GetLgById(331), GlobaleData.MoneySplit(keshiinfo.GetNurseXinZi().ToString()));
        string tempnurseXinZiAllStr = LgManager.GetKeyValue(281, tempnurseXinZiAllStr1);
        nurseText0.text = string.Format("{0}\n{1}\n{2}", tempNurseSize1, tempNurseFbmStr, tempnurseXinZiAllStr);

        // The nurse counts work the same way, but indices 0 to 4 are read, so MaxNurseLvl must be
        // at least five.
        int[] nursedetaillvlnum = new int[GlobaleData.MaxNurseLvl()];
        keshiinfo.GetNurseDetailNum(nursedetaillvlnum);
        nurseText1.text = string.Format("{0}\n{1}\n{2}\n{3}\n{4}"
            , LgManager.GetKeyValue(316, nursedetaillvlnum[0])
            , LgManager.GetKeyValue(317, nursedetaillvlnum[1])
            , LgManager.GetKeyValue(318, nursedetaillvlnum[2])
            , LgManager.GetKeyValue(319, nursedetaillvlnum[3])
            , LgManager.GetKeyValue(320, nursedetaillvlnum[4]));

        //显示医生按钮
        UpdateZhaoPinBtn(keshiinfo, doctornode, PeoType.PeoType_doctor);
        UpdateJianLiBtn(PeoType.PeoType_doctor);
        //更新护士按钮
        UpdateZhaoPinBtn(keshiinfo, nursenode, PeoType.PeoType_nurse);
        UpdateJianLiBtn(PeoType.PeoType_nurse);
        //更新培训按钮
        UpdatePeiXunBtn(PeoType.PeoType_doctor);
        UpdatePeiXunBtn(PeoType.PeoType_nurse);
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void BackClick()
    {
        // The main game view is refreshed before the panel hides, so changes made here show up
        // behind it.
        Game.Instance.UpdateInfo();
        Hide();
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void UpLvlClick()
    {
        // A second upgrade is refused while one is running; the error message is shown and no
        // popup opens.
        if (0 < keshiinfo.GetUpgradeTime())
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(360), LogType.LogType_error);
            return;
        }
        long upmoney = 0;
        int uptime = 0;
        // UpgradeCost returns money and time through ref parameters, so both start at zero.
        keshiinfo.UpgradeCost(ref upmoney, ref uptime);

        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = string.Format(LgManager.GetLgById(361), keshiinfo.GetName(), uptime, GlobaleData.MoneySplit(upmoney));
        // Button index 0 starts the ad path in UpLvlBoxClick, and index 1 starts the paid path.
        info.btnTitle[0] = LgManager.GetLgById(250);
        info.btnTitle[1] = LgManager.GetLgById(249);
        info.isShowMoney = true;
        info.isShowClose = true;
        info.onClickEvent = UpLvlBoxClick;
        Game.Instance.PopBox.Show(info, 0);
    }
    /// <summary>
    /// 升级对话框点击
    /// </summary>
    /// <returns></returns>
    public int UpLvlBoxClick(int type)
    {
        // Index -1 does nothing. Index 0 returns 1 after starting an ad. Any other index returns
        // the result of BeginUpLvl: 0 on success, 1 when the money could not be deducted.
        if (type == -1)//默认
        {
            return 0;
        }
        else if (type == 0)//立即升级
        {
            // Nothing is charged or started here. The upgrade only begins in
            // PlayAdsCallBackUpgrade, once playback reports success.
            PalyAdsInfo palyAdsInfo = new PalyAdsInfo();
            palyAdsInfo.palyAdsCallBack = PlayAdsCallBackUpgrade;
            AdsManager.Instance.PlayAds(palyAdsInfo);
            return 1;
        }
        else//确定升级
        {
            return BeginUpLvl(false);
        }
    }
    /// <summary>
    /// 视频回调
    /// </summary>
    /// <param name="info"></param>
    private void PlayAdsCallBackUpgrade(PalyAdsInfo info)
    {
        // Only AdsState_playOk continues. Any other state leaves the popup open and the department
        // unchanged.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            // The popup is hidden here because the click handler returned before the ad finished.
            Game.Instance.PopBox.Hide();
            BeginUpLvl(true);
        }
    }
    /// <summary>
    /// 开始升级
    /// </summary>
    /// <param name="isads"></param>
    /// <returns></returns>
    private int BeginUpLvl(bool isads)
    {
        long upmoney = 0;
        int uptime = 0;
        // The cost is recomputed when the upgrade is confirmed, not taken from the values shown in
        // the prompt. Both the ad path and the paid path pass this cost to DeductMoney; isads only
        // goes to BeginUpgrade.
        keshiinfo.UpgradeCost(ref upmoney, ref uptime);
        if (Game.GameDataManager.DeductMoney(upmoney, true))
        {
            keshiinfo.BeginUpgrade(isads);
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(362), LogType.LogType_good);
            UpdateInfo();
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// 帮助事件
    /// </summary>
    public void Help_KeShi()
    {
        // The help text is the department name and its description, joined by a full-width colon.
        Game.Instance.HelpUI.Show(string.Format("{0}：{1}", keshiinfo.GetName(), keshiinfo.GetDes()));
    }

    /// <summary>
    /// 医生培训
    /// </summary>
    public void PeiXun_Doctor()
    {
        // Each public *_Doctor and *_Nurse handler is a button entry point. It forwards a fixed
        // PeoType to the shared private method; training always passes istips true so the
        // confirmation popup appears.
        PeiXun(PeoType.PeoType_doctor, true);
    }

    /// <summary>
    /// 医生招聘
    /// </summary>
    public void ZhaoPin_Doctor()
    {
        ZhaoPin(PeoType.PeoType_doctor);
    }

    /// <summary>
    /// 医生解雇
    /// </summary>
    public void JieGu_Doctor()
    {
        JieGu(PeoType.PeoType_doctor);
    }

    /// <summary>
    /// 医生员工
    /// </summary>
    public void YuanGong_Doctor()
    {
        YuanGong(PeoType.PeoType_doctor);
    }

    /// <summary>
    /// 医生帮助
    /// </summary>
    public void Help_Doctor()
    {
        Help(PeoType.PeoType_doctor);
    }
    /// <summary>
    /// 医生简历
    /// </summary>
    public void JianLi_Doctor()
    {
        JianLi(PeoType.PeoType_doctor);
    }
    /// <summary>
    /// 护士简历
    /// </summary>
    public void JianLi_Nurse()
    {
        JianLi(PeoType.PeoType_nurse);
    }

    /// <summary>
    /// 护士培训
    /// </summary>
    public void PeiXun_Nurse()
    {
        PeiXun(PeoType.PeoType_nurse, true);
    }

    /// <summary>
    /// 护士招聘
    /// </summary>
    public void ZhaoPin_Nurse()
    {
        ZhaoPin(PeoType.PeoType_nurse);
    }

    /// <summary>
    /// 护士解雇
    /// </summary>
    public void JieGu_Nurse()
    {
        JieGu(PeoType.PeoType_nurse);
    }

    /// <summary>
    /// 护士员工
    /// </summary>
    public void YuanGong_Nurse()
    {
        YuanGong(PeoType.PeoType_nurse);
    }

    /// <summary>
    /// 护士帮助
    /// </summary>
    public void Help_Nurse()
    {
        Help(PeoType.PeoType_nurse);
    }

    /// <summary>
    /// 培训
    /// </summary>
    public void PeiXun(PeoType type, bool istips)
    {
        // The staff count defaults to doctors and is replaced only for PeoType_nurse, so any other
        // type is checked against the doctor count.
        int totalpeo = keshiinfo.GetDoctorSize();
        if (type == PeoType.PeoType_nurse)
        {
            totalpeo = keshiinfo.GetNurseSize();
        }
        // Training an empty staff group is refused with an error message.
        if (totalpeo == 0)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(369), LogType.LogType_error);
            return;
        }
        int curpeixuntime = keshiinfo.GetPeiXunTime(type);
        // Training a group that is already training is refused; the same text 371 is used as the
        // running-training button title.
        if (0 < curpeixuntime)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(371), LogType.LogType_error);
            return;
        }
        // The type is stored because PeiXunBoxClick only receives a button index.
        curPeiXunPeoType = type;
        if (istips)
        {
            // The training cost is a BigInteger2.BigInteger, unlike the long used for upgrade and
            // recruitment costs.
            BigInteger2.BigInteger money = 0;
            int time = 0;
            keshiinfo.PeiXunCost(type, ref money, ref time);
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.btnTitle[0] = LgManager.GetLgById(34);
            info.btnTitle[1] = LgManager.GetLgById(35);
            info.isShowMoney = true;
            // With the close button hidden, the popup can only be left through its two buttons.
            info.isShowClose = false;
            info.IsShowNumBtn = false;
            info.des = string.Format(LgManager.GetLgById(367), keshiinfo.GetName(), totalpeo, LgManager.GetPeoTypeStr(type), time, GlobaleData.MoneySplit(money));
            info.onClickEvent = PeiXunBoxClick;
            Game.Instance.PopBox.Show(info, 0);
        }
        else
        {
            // Without a prompt, the call behaves as if button 0 was pressed, so money is deducted
            // at once.
            PeiXunBoxClick(0);
        }
    }

    /// <summary>
    /// 培训对话框点击
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int PeiXunBoxClick(int type)
    {
        // Only index 0 confirms. Any other index returns 0 without charging.
        if (type != 0)
        {
            return 0;
        }
        BigInteger2.BigInteger money = 0;
        int time = 0;
        // The cost is recomputed from the stored type at confirmation time.
        keshiinfo.PeiXunCost(curPeiXunPeoType, ref money, ref time);
        if (Game.GameDataManager.DeductMoney(money, true))
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(368), LogType.LogType_good);
            keshiinfo.BeginPeiXun(curPeiXunPeoType);
            // This point can be reached with istips false while the panel is hidden, so the game's
            // main view is refreshed instead of this panel.
            if (IsShowIng())
            {
                UpdateInfo();
            }
            else
            {
                Game.Instance.UpdateInfo();
            }
        }
        else
        {
            // Returns 1 only when DeductMoney fails. Successful training and non-confirm clicks
            // return 0.
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// 简历
    /// </summary>
    private void JianLi(PeoType type)
    {
        // Builds a multi-select list of applicants from GetJianLiPeo with FuncType_zhaopin, and
        // shows it in PeopleListUI.
        CommonListUIInfo info = new CommonListUIInfo();
        info.keshiinfo = keshiinfo;
        info.cellDataInfoList = new System.Collections.Generic.List<CellDataInfo>();
        if (type == PeoType.PeoType_doctor)
        {
            info.title = string.Format(LgManager.GetLgById(357), keshiinfo.GetName(), LgManager.GetLgById(278));
            keshiinfo.GetJianLiPeo(type, info.cellDataInfoList);
            info.peotype = PeoType.PeoType_doctor;
        }
        else
        {
            info.title = string.Format(LgManager.GetLgById(357), keshiinfo.GetName(), LgManager.GetLgById(279));
            keshiinfo.GetJianLiPeo(type, info.cellDataInfoList);
            // Any type other than doctor is passed through as it is, and the title uses text 279.
            info.peotype = type;
        }
        info.isCanMulSel = true;
        info.functype = FuncType.FuncType_zhaopin;
        // When the list closes, OnClosePeoListUI rebuilds this panel, so hires made in the list
        // show up in the counts.
        info.backEvent = OnClosePeoListUI;
        // The order of entries sets the displayed columns. The applicant list leaves out the
        // xingfudu and entrytime columns that the staff lists show.
        info.titleList = new System.Collections.Generic.List<TitelType>();
        info.titleList.Add(TitelType.TitelType_name);
        info.titleList.Add(TitelType.TitelType_zhiwei);
        info.titleList.Add(TitelType.TitelType_ability);
        info.titleList.Add(TitelType.TitelType_wages);
        info.titleList.Add(TitelType.TitelType_xueli);
        info.titleList.Add(TitelType.TitelType_kaoshizhishu);
        Game.Instance.PeopleListUI.Show(info);
    }

    /// <summary>
    /// 招聘
    /// </summary>
    private void ZhaoPin(PeoType type)
    {
        // The recruitment info is fetched once here. GetZhaoPinDes and ZhaoPingBoxClick both reuse
        // it, so they must run after this assignment.
        curzhaopininfo = GetZhaoPinInfo(keshiinfo, type);
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        // The quantity is fixed at one in both the description and the charge.
        info.des = GetZhaoPinDes(1);
        info.title = LgManager.GetPeoTypeStr(curzhaopininfo.ZhaoPinPeoType);
        // Only button index 0 is titled, and it is the one ZhaoPingBoxClick treats as confirm.
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isShowMoney = true;
        info.isShowClose = true;
        info.IsShowNumBtn = false;
        info.onClickEvent = ZhaoPingBoxClick;
        Game.Instance.PopBox.Show(info, 0);
    }
    /// <summary>
    /// 获取招聘描述
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private string GetZhaoPinDes(int num)
    {
        string des = string.Empty;
        ZhaoPinInfo info = curzhaopininfo;
        int temptime = 0;
        long money = 0;
        GetZhaoPinCost(num, ref temptime, ref money);
        // ZhaoPinType_PeoType uses template 56 with the staff-type name. Any other type uses
        // template 57 with info.GetName in two places.
        if (info.ZhaoPinType == ZhaoPinType.ZhaoPinType_PeoType)
        {
            des = string.Format(LgManager.GetLgById(56), LgManager.GetPeoTypeStr(curzhaopininfo.ZhaoPinPeoType), temptime, GlobaleData.MoneySplit(money));
        }
        else
        {
            des = string.Format(LgManager.GetLgById(57), info.GetName(), temptime, info.GetName(), GlobaleData.MoneySplit(money));
        }
        return des;
    }
    /// <summary>
    /// 获取招聘成本
    /// </summary>
    /// <param name="num"></param>
    /// <param name="time"></param>
    /// <param name="money"></param>
    private void GetZhaoPinCost(int num, ref int time, ref long money)
    {
        ZhaoPinInfo info = curzhaopininfo;
        int tempcost = info.GetCost();
        // Time and money both scale with num. For example, a GetCost of 500 with num 3 gives money
        // 1500 and three times GetContinueTime. The money product is computed in int and then
        // widened to long.
        time = ZhaoPinInfo.GetContinueTime() * num;
        money = tempcost * num;
    }
    /// <summary>
    /// 招聘对话框点击
    /// </summary>
    /// <returns></returns>
    private int ZhaoPingBoxClick(int type)
    {
        // Only index 0 recruits. Closing returns 0 without charging.
        if (type == 0)
        {
            ZhaoPinInfo info = curzhaopininfo;
            int curnum = 1;
            int temptime = 0;
            long money = 0;
            GetZhaoPinCost(curnum, ref temptime, ref money);
            if (Game.GameDataManager.DeductMoney(money, true))
            {
                // The success message id is 474 for doctors and 475 for any other staff type.
                int keyid = curzhaopininfo.ZhaoPinPeoType == PeoType.PeoType_doctor ? 474 : 475;
                string str = LgManager.GetLgById(keyid);
                Game.Instance.LogTextUI.Show(str, LogType.LogType_good);
                // Recruitment starts only after a successful deduction, using the same info and
                // count that were priced.
                keshiinfo.BeginZhaoPin(info, curnum);
                UpdateInfo();
            }
            else
            {
                return 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// 解雇
    /// </summary>
    private void JieGu(PeoType type)
    {
        // Lists the current doctors or nurses for firing, with multi-select and FuncType_jiegu,
        // and the wider column set that includes xingfudu and entrytime.
        CommonListUIInfo info = new CommonListUIInfo();
        info.keshiinfo = keshiinfo;
        info.cellDataInfoList = new System.Collections.Generic.List<CellDataInfo>();
        if (type == PeoType.PeoType_doctor)
        {
            info.title = string.Format(LgManager.GetLgById(310), keshiinfo.GetName(), LgManager.GetLgById(278));
            keshiinfo.GetDoctorList(info.cellDataInfoList);
            info.peotype = PeoType.PeoType_doctor;
        }
        else
        {
            info.title = string.Format(LgManager.GetLgById(310), keshiinfo.GetName(), LgManager.GetLgById(279));
            keshiinfo.GetNurseList(info.cellDataInfoList);
            info.peotype = PeoType.PeoType_nurse;
        }
        info.isCanMulSel = true;
        info.functype = FuncType.FuncType_jiegu;
        info.backEvent = OnClosePeoListUI;
        info.titleList = new System.Collections.Generic.List<TitelType>();
        info.titleList.Add(TitelType.TitelType_name);
        info.titleList.Add(TitelType.TitelType_zhiwei);
        info.titleList.Add(TitelType.TitelType_ability);
        info.titleList.Add(TitelType.TitelType_wages);
        info.titleList.Add(TitelType.TitelType_xueli);
        info.titleList.Add(TitelType.TitelType_xingfudu);
        info.titleList.Add(TitelType.TitelType_kaoshizhishu);
        info.titleList.Add(TitelType.TitelType_entrytime);
        Game.Instance.PeopleListUI.Show(info);
    }

    /// <summary>
    /// 员工
    /// </summary>
    private void YuanGong(PeoType type)
    {
        // Uses the same list, title text and columns as JieGu, but single-select with
        // FuncType_show, so it only displays staff.
        CommonListUIInfo info = new CommonListUIInfo();
        info.keshiinfo = keshiinfo;
        info.cellDataInfoList = new System.Collections.Generic.List<CellDataInfo>();
        if (type == PeoType.PeoType_doctor)
        {
            info.title = string.Format(LgManager.GetLgById(310), keshiinfo.GetName(), LgManager.GetLgById(278));
            keshiinfo.GetDoctorList(info.cellDataInfoList);
            info.peotype = PeoType.PeoType_doctor;
        }
        else
        {
            info.title = string.Format(LgManager.GetLgById(310), keshiinfo.GetName(), LgManager.GetLgById(279));
            keshiinfo.GetNurseList(info.cellDataInfoList);
            info.peotype = PeoType.PeoType_nurse;
        }
        info.isCanMulSel = false;
        info.functype = FuncType.FuncType_show;
        info.backEvent = OnClosePeoListUI;
        info.titleList = new System.Collections.Generic.List<TitelType>();
        info.titleList.Add(TitelType.TitelType_name);
        info.titleList.Add(TitelType.TitelType_zhiwei);
        info.titleList.Add(TitelType.TitelType_ability);
        info.titleList.Add(TitelType.TitelType_wages);
        info.titleList.Add(TitelType.TitelType_xueli);
        info.titleList.Add(TitelType.TitelType_xingfudu);
        info.titleList.Add(TitelType.TitelType_kaoshizhishu);
        info.titleList.Add(TitelType.TitelType_entrytime);
        Game.Instance.PeopleListUI.Show(info);
    }

    /// <summary>
    /// 帮助
    /// </summary>
    private void Help(PeoType type)
    {
        // Doctors show help text 434; every other type shows 435.
        if (type == PeoType.PeoType_doctor)
        {
            Game.Instance.HelpUI.Show(LgManager.GetLgById(434));
        }
        else
        {
            Game.Instance.HelpUI.Show(LgManager.GetLgById(435));
        }
    }

    /// <summary>
    /// 关闭员工界面
    /// </summary>
    private void OnClosePeoListUI()
    {
        // Rebuilding the whole panel picks up any hiring or firing done in the list.
        UpdateInfo();
    }

    /// <summary>
    /// 根据科室信息获取招聘信息
    /// </summary>
    /// <param name="tempkeshi"></param>
    /// <returns></returns>
    public static ZhaoPinInfo GetZhaoPinInfo(KeShiCellInfo tempkeshi, PeoType type)
    {
        // Static so that UpdateZPBtn can build recruitment buttons without an instance of this
        // panel; it only delegates to the department.
        return tempkeshi.GetZhaoPinInfo(type);
    }

    /// <summary>
    /// 更新招聘按钮
    /// </summary>
    private static void UpdateZhaoPinBtn(KeShiCellInfo tempkeshi, Transform rootnode, PeoType type)
    {
        // Expects a child path of btnlist1 and then zhaoping0 under the given node. A missing
        // child gives null and the next Find throws.
        Transform listnode = rootnode.Find("btnlist1");
        Transform btn = listnode.Find("zhaoping0");
        UpdateZPBtn(tempkeshi, btn, type);
    }
    /// <summary>
    /// 更新招聘按钮
    /// </summary>
    /// <param name="btnnode"></param>
    public static void UpdateZPBtn(KeShiCellInfo tempkeshi, Transform btnnode, PeoType type)
    {
        // The "num" label shows the GetCurAndMax text for the current count against
        // GetZhaopinSaveCount. While info.Time() is positive, a remaining-time part in template 42
        // is added in front, in the form "( time ) ( current and max )".
        Text btnnum = btnnode.transform.Find("num").GetComponent<Text>();
        ZhaoPinInfo info = GetZhaoPinInfo(tempkeshi, type);
        int curpeocount = info.GetCurPeopleCount();
        int totalpeocount = ZhaoPinInfo.GetZhaopinSaveCount();
        string nowandmaxnum = LgManager.GetCurAndMax(curpeocount, totalpeocount);
        if (0 < info.Time())
        {
            string timestr = string.Format(LgManager.GetLgById(42), info.Time());
            btnnum.text = string.Format("( {0} ) ( {1} )", timestr, nowandmaxnum);
        }
        else
        {
            btnnum.text = string.Format("( {0} )", nowandmaxnum);
        }
    }

    /// <summary>
    /// 更新培训按钮
    /// </summary>
    private void UpdatePeiXunBtn(PeoType type)
    {
        // Starts from doctornode and switches to nursenode for any type other than doctor.
        Transform node = doctornode;
        if (type == PeoType.PeoType_doctor)
        {
            node = doctornode;
        }
        else
        {
            node = nursenode;
        }
        // Training uses the btnlist/peixun path, a different list from the btnlist1 that holds
        // recruitment.
        Transform peixunbtn = node.Find("btnlist").Find("peixun");
        Text btntex = peixunbtn.transform.Find("Text").GetComponent<Text>();
        Text btnnum = peixunbtn.transform.Find("num").GetComponent<Text>();
        int curpeixuntime = keshiinfo.GetPeiXunTime(type);
        // A positive training time shows the running title and the remaining time. Otherwise the
        // idle title shows and the number clears.
        if (0 < curpeixuntime)
        {
            btntex.text = LgManager.GetLgById(371);
            btnnum.text = string.Format(LgManager.GetLgById(42), curpeixuntime);
        }
        else
        {
            btntex.text = LgManager.GetLgById(370);
            btnnum.text = string.Empty;
        }
    }
    /// <summary>
    /// 更新简历按钮
    /// </summary>
    private void UpdateJianLiBtn(PeoType type)
    {
        Transform node = doctornode;
        if (type == PeoType.PeoType_doctor)
        {
            node = doctornode;
        }
        else
        {
            node = nursenode;
        }
        // The resume button sits directly under the staff node, not inside a button list.
        Transform jianlibtn = node.Find("jianli");
        Text btnnum = jianlibtn.transform.Find("num").GetComponent<Text>();
        ZhaoPinInfo info = GetZhaoPinInfo(keshiinfo, type);
        // Shows the recruitment info's current people count, so 3 waiting people reads as "x3".
        int totalpeocount = info.GetCurPeopleCount();
        btnnum.text = string.Format("x{0}", totalpeocount);
    }
}
