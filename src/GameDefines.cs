/*
 * Declares shared enums, callback delegate signatures, an ad-playback result struct and two
 * manager interfaces. The delegates fix callback shapes: cell clicks and refreshes, and pop-up
 * button, slider and text-input handlers that return int. Game events and ad results that carry a
 * PalyAdsInfo also use these delegates.
 */
using UnityEngine;

#region 枚举

public enum SaveType
{
    saveFile,
    fetchFile,
}

public enum MyPlatformType
{
    Platform_Tap,
    Platform_Ios,
    Platform_haouyou,
    Platform_4399,
    Platform_Pc,
}

public enum UIColor
{
    UIColor_bg,
    UIColor_cell,
    UIColor_baise,
    UIColor_context,
    UIColor_red,
    UIColor_huise,
    UIColor_jinse,
    UIColor_count,
}

public enum TimeState
{
    state_init,
    state_success,
    state_fail,
}

public enum LogType
{
    LogType_good,
    LogType_error,
    // 普通提示（白色）
    LogType_normal,
}

/// <summary>
/// PopBox.Show 的打开方式；popBoxType_show 为 0，与直接传 0 的调用相同。
/// </summary>
public enum popBoxOpenType
{
    popBoxType_show = 0,
}

/// <summary>
/// Index into PopBoxInfo.btnTitle, matching the PopBox button children "0" and "1".
/// </summary>
public enum buttonType
{
    buttonType_ok = 0,
    buttonType_cancel = 1,
}

#endregion

#region 委托

/// <summary>
/// Receives one of state_init, state_success or state_fail.
/// </summary>
public delegate void NetWorkTimeDel(TimeState info);
public delegate void CommonClickEvent();
public delegate void MyClickCellDelegate(CellDataInfo dateInfo, int type);
public delegate void MyUpdateCellDelegate(ScroViewCell cell, CellDataInfo dateInfo);
public delegate void MyMulCellDelegate(int max);
public delegate void MyClickCellDelegate2(ScroViewCell cell, int type);

public delegate int PopBoxDelegate(int type);
public delegate int PopBoxSliderDelegate(long num);
public delegate int InputInfoBoxDelegate(int type, string inpoutStr);
public delegate void GameEventHandle();
public delegate void PalyAdsDelegate(PalyAdsInfo info);

#endregion

#region 结构体

/// <summary>
/// The struct holds a delegate that itself takes this struct type, so a holder can invoke
/// palyAdsCallBack with an updated copy of the result.
/// </summary>
public struct PalyAdsInfo
{
    public AdsState asdState;
    public string tempData;
    public PalyAdsDelegate palyAdsCallBack;
    public bool isPlayOk;
}

#endregion


#region 接口

/// <summary>
/// IsShowIng reports visibility alongside Init, Show and Hide.
/// </summary>
public interface IUIManager
{
    void Init();
    void Show();
    void Hide();
    bool IsShowIng();
}

public interface IGameManager
{
    void InitInfo();
}
#endregion
