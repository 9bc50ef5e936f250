/*
 * Shared game vocabulary: enums for staff kinds, education levels, dishes, departments,
 * promotions, stocks, achievements, ads, sounds, events and list columns, plus small structs for
 * unlock costs and rewards. Values are implicit and sequential unless assigned, so inserting a
 * member mid-list shifts every later number wherever these integers are stored or used as indices.
 * Many enums end in a _count or Count member, and its integer equals the number of members
 * declared before it.
 */
using UnityEngine;


/// <summary>
/// PeoType_both is 2 and sits after the two single kinds.
/// </summary>
public enum PeoType
{
    PeoType_doctor,
    PeoType_nurse,
    PeoType_both,

}

/// <summary>
/// XueLiType_count is 5, the number of levels before it.
/// </summary>
public enum XueLiType
{
    XueLi_zhongguan,
    XueLi_dazhuan,
    XueLi_benke,
    XueLi_yanjiusheng,
    XueLi_boshi,
    XueLiType_count,
}

/// <summary>
/// Eight groups of ten members, numbered _001 to _010. For group g (from 0) and suffix n, the value
/// is g*10 + (n-1), so CaiType_chuancai_003 is 12.
/// </summary>
public enum CaiType
{
    CaiType_lucai_001,
    CaiType_lucai_002,
    CaiType_lucai_003,
    CaiType_lucai_004,
    CaiType_lucai_005,
    CaiType_lucai_006,
    CaiType_lucai_007,
    CaiType_lucai_008,
    CaiType_lucai_009,
    CaiType_lucai_010,
    CaiType_chuancai_001,
    CaiType_chuancai_002,
    CaiType_chuancai_003,
    CaiType_chuancai_004,
    CaiType_chuancai_005,
    CaiType_chuancai_006,
    CaiType_chuancai_007,
    CaiType_chuancai_008,
    CaiType_chuancai_009,
    CaiType_chuancai_010,  
    CaiType_yuecai_001,
    CaiType_yuecai_002,
    CaiType_yuecai_003,
    CaiType_yuecai_004,
    CaiType_yuecai_005,
    CaiType_yuecai_006,
    CaiType_yuecai_007,
    CaiType_yuecai_008,
    CaiType_yuecai_009,
    CaiType_yuecai_010,   
 
    /// <summary>
    /// Starts at 30; blank lines between groups do not change numbering.
    /// </summary>
    CaiType_jiangsucai_001,
    CaiType_jiangsucai_002,
    CaiType_jiangsucai_003,
    CaiType_jiangsucai_004,
    CaiType_jiangsucai_005,
    CaiType_jiangsucai_006,
    CaiType_jiangsucai_007,
    CaiType_jiangsucai_008,
    CaiType_jiangsucai_009,
    CaiType_jiangsucai_010,
  
    CaiType_mincai_001,
    CaiType_mincai_002,
    CaiType_mincai_003,
    CaiType_mincai_004,
    CaiType_mincai_005,
    CaiType_mincai_006,
    CaiType_mincai_007,
    CaiType_mincai_008,
    CaiType_mincai_009,
    CaiType_mincai_010,
  
    CaiType_zhejiangcai_001,
    CaiType_zhejiangcai_002,
    CaiType_zhejiangcai_003,
    CaiType_zhejiangcai_004,
    CaiType_zhejiangcai_005,
    CaiType_zhejiangcai_006,
    CaiType_zhejiangcai_007,
    CaiType_zhejiangcai_008,
    CaiType_zhejiangcai_009,
    CaiType_zhejiangcai_010,
  
    CaiType_xiangcai_001,
    CaiType_xiangcai_002,
    CaiType_xiangcai_003,
    CaiType_xiangcai_004,
    CaiType_xiangcai_005,
    CaiType_xiangcai_006,
    CaiType_xiangcai_007,
    CaiType_xiangcai_008,
    CaiType_xiangcai_009,
    CaiType_xiangcai_010,

    CaiType_weicai_001,
    CaiType_weicai_002,
    CaiType_weicai_003,
    CaiType_weicai_004,
    CaiType_weicai_005,
    CaiType_weicai_006,
    CaiType_weicai_007,
    CaiType_weicai_008,
    CaiType_weicai_009,
    CaiType_weicai_010,
    /// <summary>
    /// Equals 80, the total number of dish members, because it follows CaiType_weicai_010 (79).
    /// </summary>
    CaiType_weicai_count,
}

/// <summary>
/// KeShiType_zhongliu (12) is declared after KeShiType_other (11), so other is not the last
/// department, and KeShi_Count is 13.
/// </summary>
public enum KeShiType
{
    KeShiType_guke,
    KeShiType_neike,
    KeShiType_waike,
    KeShiType_erke,
    KeShiType_jinshenxinli,
    KeShiType_fuchan,
    KeShiType_kouqiang,
    KeShiType_erbi,
    KeShiType_yanke,
    KeShiType_yixue,
    KeShiType_mazui,
    KeShiType_other,
    KeShiType_zhongliu,
  
    KeShi_Count,

   
}

/// <summary>
/// XuanChuanType_count is 4.
/// </summary>
public enum XuanChuanType
{
    XuanChuanType_fachuandan,
    XuanChuanType_gongjiaocheads,
    XuanChuanType_ditieads,
    XuanChuanType_mingxindaiyan,
    XuanChuanType_count,
}
/// <summary>
/// GuPiao_error is set to -1, so GuPiao_001 starts at 0 and GuPiao_020 is 19. The trailing
/// GeneType_count is 20, which counts the valid stock values but not the error entry.
/// </summary>
public enum GuPiaoType
{
    GuPiao_error = -1,
    GuPiao_001,
    GuPiao_002,
    GuPiao_003,
    GuPiao_004,
    GuPiao_005,
    GuPiao_006,
    GuPiao_007,
    GuPiao_008,
    GuPiao_009,
    GuPiao_010,
    GuPiao_011,
    GuPiao_012,
    GuPiao_013,
    GuPiao_014,
    GuPiao_015,
    GuPiao_016,
    GuPiao_017,
    GuPiao_018,
    GuPiao_019,
    GuPiao_020,

    GeneType_count,
}

public enum GuPiaoOpeType
{
    GuPiaoOpeType_buy,
    GuPiaoOpeType_sell,
}
/// <summary>
/// ChengJiuCount is 20, one past ChengJiuType_caixi_8 (19).
/// </summary>
public enum ChengJiuType
{
    ChengJiuType_playads_5,
    ChengJiuType_playads_15,
    ChengJiuType_playads_40,
    ChengJiuType_playads_80,
    ChengJiuType_playads_214,
    ChengJiuType_playads_512,
    ChengJiuType_playads_1314,
    ChengJiuType_nzj_10,
    ChengJiuType_tuixiu_10,
    ChengJiuType_tuixiu_peo_8888,
    ChengJiuType_diyitongjin_500,
    ChengJiuType_xiaomubiao,
    ChengJiuType_buy_mtc,
    ChengJiuType_buy_paoche,
    ChengJiuType_buy_feiji,
    ChengJiuType_buy_lunchuan,
    ChengJiuType_buy_bieshu,
    ChengJiuType_buy_daoyu,
    ChengJiuType_carpos_8888,
    ChengJiuType_caixi_8,
    ChengJiuCount,
}

/// <summary>
/// ProduceType_Count is 8.
/// </summary>
public enum ProduceType
{
    ProduceType_0,
    ProduceType_1,
    ProduceType_2,
    ProduceType_3,
    ProduceType_4,
    ProduceType_5,
    ProduceType_6,
    ProduceType_7,
    ProduceType_Count,
}
/// <summary>
/// FuncType_null is 0, so an unset FuncType field, such as CommonListUIInfo.functype in a default
/// struct, reads as FuncType_null.
/// </summary>
public enum FuncType
{
    FuncType_null,
    FuncType_jiegu,
    FuncType_zhaopin,
    FuncType_show,
}
public enum RewardType
{
    RewardType_money,
    RewardType_sw,
}
/// <summary>
/// ShiChiType_count is 6.
/// </summary>
public enum SheChiType
{
    ShiChiType_motuoche,
    ShiChiType_car,
    ShiChiType_feiji,
    ShiChiType_lunchuan,
    ShiChiType_bieshu,
    ShiChiType_daoyu,
    ShiChiType_count,
}
/// <summary>
/// Only one member precedes the count, so ZhaoPingType_count is 1.
/// </summary>
public enum ZhaoPingType
{
    ZhaoPingType_putong,

    ZhaoPingType_count,
}
/// <summary>
/// Kind of a recruitment pool: ZhaoPinType_PeoType recruits one staff type (doctor or nurse) and
/// is named after it. Not the same as ZhaoPingType, which is the recruitment plan.
/// </summary>
public enum ZhaoPinType
{
    ZhaoPinType_PeoType,
}
/// <summary>
/// Doctor ranks (ZhiCheng), lowest first; every value is below GlobaleData.MaxDoctorLvl() (4).
/// </summary>
public enum DoctorLvlType
{
    jieriye,    // 住院医师
    zhuzhiyi,   // 主治医师
    fuzhuren,   // 副主任医师
    zhuren,     // 主任医师
}
/// <summary>
/// Nurse ranks (ZhiCheng), lowest first; every value is below GlobaleData.MaxNurseLvl() (5).
/// </summary>
public enum NurseLvlType
{
    SHIXIN,         // 护士
    zhuhushi,       // 护师
    zhuguancihushi, // 主管护师
    fuzhuren,       // 副主任护师
    zhuren,         // 主任护师
}
public enum GameState
{
    GameState_mainUI,
    GameState_funcUI,
}
/// <summary>
/// Values run 0 to 3, with AdsType_splashAd at 2.
/// </summary>
public enum AdsType
{
    // 全屏视频广告
    AdsType_fullScreenVideoAd,
    // 激励视频广告
    AdsType_rewardVideo,
    AdsType_splashAd,
    // 横幅广告
    AdsType_banner,
}
public enum AdsState
{
    AdsState_loadOk,
    AdsState_loadError,
    AdsState_playOk,
    AdsState_playError,
    AdsState_close,
}
public enum SoundType
{
    SoundType_cell,
    SoundType_btn,
    SoundType_refresh,
    SoundType_bgm,
}
public enum BtnState
{
    BtnState_n,
    BtnState_p,
    BtnState_h,
    BtnState_d,
}
public enum PingJiTermType
{
    PingJiTerm_unlock,
    PingJiTerm_keshilvl,
    PingJiTerm_money,
    PingJiTerm_doctorlimit,
    PingJiTerm_nurselimit,
    PingJiTerm_carpos,
    PingJiTerm_prestige,
}
/// <summary>
/// Levels are spaced 10 apart (0, 10, 20, 30). C# still allows any int, such as 15, to be cast to
/// this type.
/// </summary>
public enum EventPriority
{
    very_low = 0,
    low = 10,
    medium = 20,
    high = 30,
}

/// <summary>
/// event_null is 0, which is the default for an unset field of this type.
/// </summary>
public enum GameEventType
{
    event_null,
    event_payoff, // 发工资
    event_pause, // 暂停游戏
    event_nextday, //下一天
    event_dailySettlement, // 日结算
    event_leaveJob, // 辞职
    event_palyAds,//播放广告

    //UI相关
    event_updateStar,// 刷新分院
    event_nianzhongjiang,//一年终奖
    event_tuixiu,// 退休事件
    event_jiasu, // 游戏加速
    event_nursekaoshi,//护士资格证
    event_doctorkaoshi,//医生资格证
    event_zpzhushou,
    event_fenyuanupdateStar,
}
/// <summary>
/// Money is a long while the other three fields are int; all four fields are 0 in a default
/// instance.
/// </summary>
public struct FenYuanLockInfo
{
    public long Money;
    public int time;
    public int costshengwang;
    public int needshengwang;
}
/// <summary>
/// TitelType_count is 15, one past TitelType_kaoshijieguo (14); the blank line does not break
/// numbering.
/// </summary>
public enum TitelType
{
    TitelType_name,
    TitelType_zhiwei,
    TitelType_ability,
    TitelType_wages,
    TitelType_xueli,
    TitelType_age,
    TitelType_sex,
    TitelType_type,

    TitelType_entrytime,
    TitelType_jianlitime,
    TitelType_birthday,
    TitelType_xingfudu,
    TitelType_kaoshizhishu,
    TitelType_keshi,
    TitelType_kaoshijieguo,
    TitelType_count,
}

/// <summary>
/// type says which of RewardType's two kinds rewardvalue counts; a default instance is
/// RewardType_money with a value of 0.
/// </summary>
public struct RewardInfo
{
    public RewardType type;
    public long rewardvalue;
}

/// <summary>
/// Internal, so it is visible only inside its own assembly; LoadState_ready is 0 and is the
/// default.
/// </summary>
internal enum LoadState
{
    LoadState_ready,
    LoadState_ing,
    LoadState_finish,
}
