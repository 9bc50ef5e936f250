using UnityEngine;
using DG.Tweening;
using System;
/**
 * 游戏入口
 */
[RequireComponent(typeof(GameDataManager), typeof(TurnBased))]
public class Game : MonoBehaviour
{
    public static Game Instance;

    [SerializeField]
    private MainUI mainUI;
    [SerializeField]
    private FuncUI funcUI;
    [SerializeField]
    private PopBox popBox;
    [SerializeField]
    private PayOffBox payoffbox;
    [SerializeField]
    private LogTextUI logTextUI;
    [SerializeField]
    private MonthSettleUI monthSettleUI;
    [SerializeField]
    private SaveFileUI savefileUI;
    [SerializeField]
    private PeopleListUI peopleListUI;
    [SerializeField]
    private ChengJiuUI chengjiuUI;
    [SerializeField]
    private XuanChuanUI xuanchuanUI;
    [SerializeField]
    private SheChiPingUI shechipingui;
    [SerializeField]
    private SetUI setUI;
    [SerializeField]
    private PingJiUI pingjiui;
    [SerializeField]
    private MoreFunUI morefunui;
    [SerializeField]
    private ParkLotUI parklotui;
    [SerializeField]
    private CanTeenUI cantingUI;
    [SerializeField]
    private FenYuanUI fenyuanui;
    [SerializeField]
    private FuPinUi fupinui;
    [SerializeField]
    private ChaoGuUI chaoguui;
    [SerializeField]
    private GuPiaoPriceUI gupiaopriceui;
    [SerializeField]
    private CaiPuUI caipuui;
    [SerializeField]
    private HelpUI helpui;
    [SerializeField]
    private PoChanUI pochanUI;
    [SerializeField]
    private InputUI inputUI;
    [SerializeField]
    private KeShiDetailUI keshidetailui;
    [SerializeField]
    private SignInUI signinui;
    [SerializeField]
    private JiaSuSet jiasusetui;
    [SerializeField]
    private NetWorkTime networktime;
    [SerializeField]
    private RemoveadsUI removeadsui;
    [SerializeField]
    private ZhaoPinSetUI zhaopinsetui;
    GameState gameState;
    DateTime playAdsTime;
    public static GameDataManager GameDataManager { get; private set; }
    public static TurnBased TurnBased { get; private set; }
    public GameState GetGameState()
    {
        return gameState;
    }

    public MyPlatformType PlatformType { get; private set; }
    void Awake()
    {
        PlatformType = MyPlatformType.Platform_Tap;
        // The network time helper is initialised before anything else so later setup and
        // offline-earnings checks can rely on it.
        NetWorkTime.Init();
        Instance = this;
        // Order matters: data is loaded and the save's base info opened before TurnBased and the
        // panels initialise, since those read game data.
        GameDataManager = GetComponent<GameDataManager>();
        GameDataManager.InitInfo();
        GameDataManager.ChengJiuM.InitInfo();
        GameDataManager.OpenGameBaseInfo();
        TurnBased = GetComponent<TurnBased>();
        TurnBased.InitInfo();

        // Every panel's Init runs here in Awake, before Start shows the main menu, so all panels
        // exist before any Show or Hide call.
        MainUI.Init();
        FuncUI.Init();
        PopBox.Init();
        PayOffbox.Init();
        LogTextUI.Init();
        MonthSettleUI.Init();
        SaveFileUI.Init();
        PeopleListUI.Init();
        ChengJiuUI.Init();
        XuanChuanUI.Init();
        SheChiPingUI.Init();
        SetUI.Init();
        PingJiUI.Init();
        MoreFunUI.Init();
        ParkLotUI.Init();
        CanTeenUI.Init();
        FenYuanUI.Init();
        FuPinUi.Init();
        ChaoGuUI.Init();
        GuPiaoPriceUI.Init();
        CaiPuUI.Init();
        HelpUI.Init();
        PoChanUI.Init();
        InputUI.Init();
        KeShiDetailUI.Init();
        signinui.Init();
        JiaSuSet.Init();
        RemoveadsUI.Init();
        ZhaoPinSetUI.Init();

    }
    /// <summary>
    /// 设置游戏状态
    /// </summary>
    /// <param name="state"></param>
    public void SetGameState(GameState state)
    {
        // Only the menu and play states are handled; any other value leaves every panel as it is.
        switch (state)
        {
            // The menu state hides every popup a running game might have left open, so returning
            // to the menu leaves no stale dialog.
            case GameState.GameState_mainUI:
                {
                    MainUI.Show();
                    FuncUI.Hide();
                    PopBox.Hide();
                    PayOffbox.Hide();
                    InputUI.Hide();
                    PoChanUI.Hide();
                    SetUI.Hide();
                    PingJiUI.Hide();
                    MoreFunUI.Hide();
                    ParkLotUI.Hide();
                    CanTeenUI.Hide();
                    FenYuanUI.Hide();
                    FuPinUi.Hide();
                    ChaoGuUI.Hide();
                    GuPiaoPriceUI.Hide();
                    caipuui.Hide();
                    ZhaoPinSetUI.Hide();
                }
                break;
            case GameState.GameState_funcUI:
                MainUI.Hide();
                FuncUI.Show();
                SetUI.Hide();
                break;
        }
    }
    /// <summary>
    /// 从新开始
    /// </summary>
    public void BackToMainUI()
    {
        // The turn loop is paused before the data reset so no event runs against half-cleared
        // data.
        TurnBased.IsPause = true;
        GameDataManager.Reset();
        SetGameState(GameState.GameState_mainUI);

    }
    public MainUI MainUI
    {
        get { return mainUI; }
    }
    public FuncUI FuncUI
    {
        get { return funcUI; }
    }
    public PopBox PopBox
    {
        get { return popBox; }
    }
    public PayOffBox PayOffbox
    {
        get { return payoffbox; }
    }
    public LogTextUI LogTextUI
    {
        get { return logTextUI; }
    }

    public MonthSettleUI MonthSettleUI
    {
        get { return monthSettleUI; }
    }
    public SaveFileUI SaveFileUI
    {
        get { return savefileUI; }
    }
    public PeopleListUI PeopleListUI
    {
        get { return peopleListUI; }
    }
    public ChengJiuUI ChengJiuUI
    {
        get { return chengjiuUI; }
    }
    public XuanChuanUI XuanChuanUI
    {
        get { return xuanchuanUI; }
    }
    public SheChiPingUI SheChiPingUI
    {
        get { return shechipingui; }
    }

    public SetUI SetUI
    {
        get { return setUI; }
    }
    public PingJiUI PingJiUI
    {
        get { return pingjiui; }
    }
    public MoreFunUI MoreFunUI
    {
        get { return morefunui; }
    }
    public ParkLotUI ParkLotUI
    {
        get { return parklotui; }
    }
    public CanTeenUI CanTeenUI
    {
        get { return cantingUI; }
    }
    public FenYuanUI FenYuanUI
    {
        get { return fenyuanui; }
    }
    public FuPinUi FuPinUi
    {
        get { return fupinui; }
    }
    public ChaoGuUI ChaoGuUI
    {
        get { return chaoguui; }
    }
    public GuPiaoPriceUI GuPiaoPriceUI
    {
        get { return gupiaopriceui; }
    }
    public CaiPuUI CaiPuUI
    {
        get { return caipuui; }
    }
    public HelpUI HelpUI
    {
        get { return helpui; }
    }
    public PoChanUI PoChanUI
    {
        get { return pochanUI; }
    }
    public InputUI InputUI
    {
        get { return inputUI; }
    }
    public KeShiDetailUI KeShiDetailUI
    {
        get { return keshidetailui; }
    }
    public SignInUI SignInUI
    {
        get { return signinui; }
    }
    public JiaSuSet JiaSuSet
    {
        get { return jiasusetui; }
    }
    /// <summary>
    /// 是否去广告
    /// </summary>
    public RemoveadsUI RemoveadsUI
    {
        get { return removeadsui; }
    }
    /// <summary>
    /// 招聘
    /// </summary>
    public ZhaoPinSetUI ZhaoPinSetUI
    {
        get { return zhaopinsetui; }
    }
    /// <summary>
    /// 时间操作
    /// </summary>
    public NetWorkTime NetWorkTime
    {
        get { return networktime; }
    }
    /// <summary>
    /// 天的转换 ， 每天运行一次，在缴费界面会先运行一次
    /// </summary>
    public void DailySettlement()
    {
        // This also runs once when the bill screen opens, so it must give the same result if
        // called twice on one day.
        GameDataManager.DailySettlement();

        FuncUI.UpdateTime();
        FuncUI.UpdateKeShiList();

    }
    public void NextDay()
    {
        TurnBased.NextDay();
        GameDataManager.NextDay();

        FuncUI.UpdateTime();
    }
    /// <summary>
    /// 暂停一天游戏
    /// </summary>
    public void PauseDay()
    {
        FuncUI.UpdateTime();
    }
    void Start()
    {
        SetGameState(GameState.GameState_mainUI);
      
    }
    /// <summary>
    /// 打开游戏网址
    /// </summary>
    public void GamesUrl()
    {
        Application.OpenURL("https://developer.example/apps");
    }
    void Update()
    {

    }
    /// <summary>
    /// 更新医院信息
    /// </summary>
    public void UpdateInfo()
    {
        FuncUI.UpdateHotleInfo();
        FuncUI.UpdateKeShiList();

    }



    /// <summary>
    /// 开始新游戏
    /// </summary>
    /// <param name="hotelName"></param>
    public void BeginGame(string hotelName)
    {
        GameDataManager.NewGame(hotelName);
        TurnBased.Reset();
        SetGameState(GameState.GameState_funcUI);
        FuncUI.UpdateTime();

    }
    /// <summary>
    /// 读取游戏
    /// </summary>
    /// <param name="index"></param>
    public void LoadGame(int index)
    {
        // The save is opened before TurnBased resets so the turn clock starts from the loaded day.
        GameDataManager.OpenFile(index);
        TurnBased.Reset();
        SetGameState(GameState.GameState_funcUI);
        FuncUI.UpdateTime();
        // Time stays paused after loading until the player closes the offline-earnings box or the
        // game is resumed elsewhere.
        TurnBased.IsPause = true;
        HospitalInfo info = GameDataManager.HospitalInfo();
        if (info.IsOffLineProfit())
        {//检查离线收益
            // The box is opened one frame later from a coroutine so the play screen shown just
            // above is in place first.
            StartCoroutine(CheackOffLine());
        }

    }
    /// <summary>
    /// 检查离线收益
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator CheackOffLine()
    {
        // Waits one frame so panels switched on this frame have finished before the box opens.
        yield return null;
        HospitalInfo hospital = GameDataManager.HospitalInfo();
        int offlinetime = hospital.GetOfflinetime();
        long offlinemoney = hospital.GetOfflineProfit();
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(466);
        info.des = string.Format(LgManager.GetLgById(464), GlobaleData.TimeToStr(offlinetime), GlobaleData.MoneySplit(offlinemoney));
        info.btnTitle[0] = LgManager.GetLgById(465);
        info.btnTitle[1] = LgManager.GetLgById(34);
        // The close button is hidden, so the player has to pick one of the two buttons.
        info.isShowClose = false;
        info.onClickEvent = OffLineRevenueBox;
        Instance.PopBox.Show(info, 0);

    }
    /// <summary>
    /// 离线收益面板
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    int OffLineRevenueBox(int type)
    {
        // Button 1 takes the plain payout; any other button plays an ad for the tripled payout.
        if (type == 1)
        {
            OffLineSure(false);
            return 0;
        }
        // The ad start time is recorded so the callback can measure how long the ad actually
        // played.
        playAdsTime = DateTime.Now;
        PalyAdsInfo info =new PalyAdsInfo();
        info.palyAdsCallBack = OffLinePlayAdsCallBack;
        AdsManager.Instance.PlayAds(info);
        return 1;
    }
    void OffLinePlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            DateTime date = DateTime.Now;
            double second = (date - playAdsTime).TotalSeconds;
            // An ad that reports success within 5 seconds of starting sets IsPirate, but the
            // tripled reward is still paid.
            if (second < 5)
            {//看广告太快了，没有领奖
                GameDataManager.ChengJiuM.IsPirate = true;
            }
            OffLineSure(true);
        }
    }
    /// <summary>
    /// 接受离线收益
    /// </summary>
    public void OffLineSure(bool isads)
    {
        // The profit is read again when collected, not taken from the value shown in the box.
        long money = GameDataManager.HospitalInfo().GetOfflineProfit();
        if (isads)
        {
            // Ad reward triples the base amount, for example 20,000 offline profit becomes 60,000.
            money = money * 3;
        }
        GameDataManager.AddMoney(money);
        Instance.PopBox.Hide();

        Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(467), GlobaleData.MoneySplit(money)), LogType.LogType_good);
        UpdateInfo();

    }

    /// <summary>
    /// Dialog callback that unpauses time; it always returns 0.
    /// </summary>
    int BoxCallBack(int type)
    {
        TurnBased.IsPause = false;
        return 0;
    }
}
