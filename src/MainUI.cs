/*
 * Drives the start screen. The first Show runs the loading flow, and later Shows jump straight to
 * finished. SetLoadState(ready) resets progress and calls HandleData, which asks NetWorkTime for
 * the time with GetTimeResult as its callback. Success moves to the ing state, where Update adds
 * one percent per frame until 100 and then finishes, revealing opengamenode and readying ads.
 * Failure opens a PopBox whose button retries HandleData; Begin, Load and the GameClick handlers
 * are the screen's buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

/// <summary>
/// 主界面
/// </summary>
public class MainUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// Hidden while loading and shown only once loading finishes.
    /// </summary>
    [SerializeField]
    private GameObject opengamenode;
    /// <summary>
    /// gameob and gameob2 are only shown on iOS, one at a time, chosen by the parity of the day.
    /// </summary>
    [SerializeField]
    private GameObject gameob;
    [SerializeField]
    private GameObject gameob2;
    [SerializeField]
    private Text processText;
    [SerializeField]
    private Image processImg;

    /// <summary>
    /// 步长
    /// </summary>
    private float stepTime = 0.1f;

    /// <summary>
    /// 加载状态
    /// </summary>
    private LoadState loadsate;
    /// <summary>
    /// 当前进度
    /// </summary>
    private int curprocess;
    /// <summary>
    /// 当前步长
    /// </summary>
    private float curStep;
    /// <summary>
    /// 是否已经请求成功网络时间
    /// </summary>
    private bool isHaveReqTime;
    /// <summary>
    /// 开始时间
    /// </summary>
    private DateTime begintime;

    /// <summary>
    /// 是否显示
    /// </summary>
    /// <returns></returns>
    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    /// <summary>
    /// 默认
    /// </summary>
    public void Init()
    {
        // Start time for the elapsed-seconds log in Begin.
        begintime = DateTime.Now;
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        // isHaveReqTime becomes true when loading finishes, so later Shows skip the time request.
        if (!isHaveReqTime)
        {
            SetLoadState(LoadState.LoadState_ready);//就绪
        }
        else
        {
            SetLoadState(LoadState.LoadState_finish);//完成
        }
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        UpdateGameShow();
    }

    /// <summary>
    /// 状态
    /// </summary>
    /// <param name="state"></param>
    private void SetLoadState(LoadState state)
    {
        loadsate = state;
        if (state == LoadState.LoadState_ready)//就绪
        {
            // Progress is reset to 0 and the open-game node hidden before the time request starts.
            opengamenode.gameObject.SetActive(false);
            curStep = 0f;
            SetProcess(0);
            HandleData();
        }
        else if (state == LoadState.LoadState_ing)//数据加载中
        {
            
        }
        else if (state == LoadState.LoadState_finish)//加载完成
        {
            isHaveReqTime = true;
            SetProcess(100);
            opengamenode.gameObject.SetActive(true);
            // Ads are readied here on the loading path; Begin and Load ready them again.
            AdsManager.Instance.Ready();
        }
    }

    /// <summary>
    /// 数据操作
    /// </summary>
    private void HandleData()
    {
        GetTimeResult(TimeState.state_init);
        NetWorkTime netWorkTime = Game.Instance.NetWorkTime;
        // The callback is assigned before InitTime so that any result reaches GetTimeResult. It is
        // reassigned on every retry.
        netWorkTime.onNetWorkTimeDelCallBack = GetTimeResult;
        netWorkTime.InitTime();
    }
    /// <summary>
    /// 完成处理数据
    /// </summary>
    private void FinishHandleData()
    {
        // Only advances from the ready state, so a repeated success while ing or finish changes
        // nothing.
        if (loadsate == LoadState.LoadState_ready)
        {
            SetLoadState(LoadState.LoadState_ing);
        }
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    private void SetProcess(int v)
    {
        curprocess = v;
        // Progress is capped at 100 and mapped to a 0 to 1 fill; 37 gives a fillAmount of 0.37 and
        // the text "37%".
        curprocess = Mathf.Min(100, curprocess);
        processImg.fillAmount = (float)curprocess / 100;
        processText.text = string.Format("{0}%", curprocess);
    }

    // Update is called once per frame
    void Update()
    {
        // Progress rises by one per frame, independent of time, so the ing state lasts about 100
        // frames before finishing.
        if (loadsate == LoadState.LoadState_ing)
        {
            curStep += 0.02f;
            if(stepTime <= curStep)
            {
                curStep = 0f;
            }
            curprocess += 1;
            SetProcess(curprocess);
            if(100 <= curprocess)
            {
                SetLoadState(LoadState.LoadState_finish);
            }
        }
    }

    /// <summary>
    /// 获取时间回调
    /// </summary>
    private void GetTimeResult(TimeState state)
    {
        if(state == TimeState.state_init)
        {
            
        }
        else if(state == TimeState.state_success)
        {
            FinishHandleData();
        }
        else if(state == TimeState.state_fail)
        {
            // On failure a coroutine shows the error popup after waiting one frame.
            StartCoroutine(GetDataError());
        }
    }
    /// <summary>
    /// 获取数据异常
    /// </summary>
    /// <returns></returns>
    private IEnumerator GetDataError()
    {
        yield return null;
        Debug.Log("get time fail");
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = LgManager.GetLgById(442);
        info.btnTitle[0] = LgManager.GetLgById(443);
        info.isShowClose = false;
        info.onClickEvent = GetDataErrorBoxClick;
        Game.Instance.PopBox.Show(info, 0);
    }
    /// <summary>
    /// 获取数据失败对话框点击
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private int GetDataErrorBoxClick(int type)
    {
        // Index 0 retries the time request. The state stays ready, so a later success still
        // advances the loading.
        if (type == 0)
        {
            HandleData();
        }
        return 0;
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    void Start()
    {
    }

    /// <summary>
    /// 开始
    /// </summary>
    public void Begin()
    {
        // Logs the seconds since Init before opening the name input.
        DateTime now = DateTime.Now;
        double elapsedSeconds = (now - begintime).TotalSeconds;
        Debug.Log("~~~~时间差:" + elapsedSeconds);
        AdsManager.Instance.Ready();
        Game.Instance.InputUI.Show(string.Empty);
        // The callback is set right after Show. BeginEvent only starts the game on index 0,
        // passing the typed string.
        Game.Instance.InputUI.clickEvent = BeginEvent;
    }
    private int BeginEvent(int type, string inputStr)
    {
        if (type == 0)
        {
            string tempstr = string.Format("{0}{1}", inputStr, LgManager.GetLgById(20));
            Game.Instance.BeginGame(inputStr);
        }
        return 0;
    }

    /// <summary>
    /// 读取
    /// </summary>
    public void Load()
    {
        AdsManager.Instance.Ready();
        // Opens the save file UI in fetchFile mode.
        Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
    }

    /// <summary>
    /// 更新游戏显示状态
    /// </summary>
    private void UpdateGameShow()
    {
        //暂时提前同时显示另一个游戏
        MyPlatformType mtype = Game.Instance.PlatformType;
        // Other platforms hide both entries. On iOS an even day shows gameob and an odd day shows
        // gameob2; day 14, for example, shows gameob.
        if (mtype != MyPlatformType.Platform_Ios)
        {
            gameob.SetActive(false);
            gameob2.SetActive(false);
        }
        else
        {
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int day = DateTime.Now.Day;
            Debug.Log(string.Format("{0}-{1}-{2}", year, month, day));
            if (day % 2 == 0)
            {
                gameob.SetActive(true);
                gameob2.SetActive(false);
            }
            else
            {
                gameob.SetActive(false);
                gameob2.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 打开游戏
    /// </summary>
    public void GameClick()
    {
        // Starts from a default link and overrides it for iOS, Tap, haouyou and 4399; any other
        // platform opens the default.
        string url = "https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_1";
        MyPlatformType mtype = Game.Instance.PlatformType;
        if (mtype == MyPlatformType.Platform_Ios)
        {
            url = "https://apps.apple.com/app/idYOUR_APPSTORE_APP_ID_1";
        }
        else if (mtype == MyPlatformType.Platform_Tap)
        {
            url = "https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_2";
        }
        else if(mtype == MyPlatformType.Platform_haouyou)
        {
            url = "https://www.3839.com/a/YOUR_3839_APP_ID_1.htm";
        }
        else if (mtype == MyPlatformType.Platform_4399)
        {
            url = "http://a.4399.cn/game-id-YOUR_4399_APP_ID_1.html";
        }
        Application.OpenURL(url);
    }
    /// <summary>
    /// 打开游戏
    /// </summary>
    public void GameClick2()
    {
        string url = "https://www.taptap.com/app/YOUR_TAPTAP_APP_ID_3";
        MyPlatformType mtype = Game.Instance.PlatformType;
        // Platform_Tap and unlisted platforms keep the initial link; only iOS, haouyou and 4399
        // replace it.
        switch (mtype)
        {
            case MyPlatformType.Platform_Tap:
                break;
            case MyPlatformType.Platform_Ios:
                url = "https://apps.apple.com/app/idYOUR_APPSTORE_APP_ID_2";
                break;
            case MyPlatformType.Platform_haouyou:
                url = "https://www.3839.com/a/YOUR_3839_APP_ID_2.htm";
                break;
            case MyPlatformType.Platform_4399:
                url = "http://a.4399.cn/game-id-YOUR_4399_APP_ID_2.html";
                break;
            default:
                break;
        }
        Application.OpenURL(url);
    }
}
