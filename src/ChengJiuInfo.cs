/*
 * Describes one achievement, identified by ChengJiuType, and tracks whether it has been finished
 * and whether its reward has been claimed. GetCurValue is the core: one switch maps each
 * achievement to its live progress counter, its target (stored in MaxValue) and its reward, filled
 * into a RewardInfo passed by ref. GetDes, GetRewardInfo, GetReward, GetRewardStr and CheckUpdate
 * all call it first, so MaxValue and the reward always match the current ChengJiuType. CheckUpdate
 * marks the achievement finished once progress reaches the target, GetReward pays out through
 * Game.GameDataManager, and Save writes only finished achievements to XML.
 */
using System.Xml;
using UnityEngine;

/// <summary>
/// Progress comes from game-wide managers rather than stored fields, so an instance keeps only its
/// type and the two status flags.
/// </summary>
public class ChengJiuInfo : CellDataInfo
{
    public ChengJiuInfo()
    {

    }

    public ChengJiuType ChengJiuType
    {
        get;
        set;
    }

    //是否完成了,但是还没有领取
    public bool IsFinish
    {
        get;
        set;
    }
    //是否领取
    public bool IsGet
    {
        get;
        set;
    }

    /// <summary>
    /// The display name is looked up by type in the language tables on each call.
    /// </summary>
    public override string GetName()
    {
        return LgManager.GetChenhgJiuName(ChengJiuType);
    }

    public string GetDes()
    {
        RewardInfo info = new RewardInfo();
        // Called for its side effect: it sets MaxValue for this ChengJiuType, which the format
        // string below needs.
        long curvalue = GetCurValue(ref info);
        string desFormat = LgManager.GetChenhgJiuDes(ChengJiuType);
        string desvalue = string.Format(desFormat, MaxValue);
        return desvalue;
    }

    /// <summary>
    /// Set only inside GetCurValue, so it holds 0 or the previous type's target until that method
    /// has run for the current type.
    /// </summary>
    public long MaxValue
    {
        get;
        private set;
    }

    //领取
    public void GetReward()
    {
        // Marks the reward as claimed before paying. The reward is granted on every call, with no
        // check of IsFinish or IsGet here.
        IsGet = true;
        
        RewardInfo info = GetRewardInfo();

        // Only a money reward goes to AddMoney; every other reward type is treated as prestige and
        // cast to int.
        if (info.type == RewardType.RewardType_money)
        {
            Game.GameDataManager.AddMoney(info.rewardvalue);
        }
        else
        {
            Game.GameDataManager.AddPrestige((int)info.rewardvalue);
        }
        Debug.Log("GetReward :" + GetName());
    }

    public RewardInfo GetRewardInfo()
    {
        RewardInfo info = new RewardInfo();
        // The return value is discarded; the call is made to fill info with this achievement's
        // reward type and amount.
        long curvalue = GetCurValue(ref info);

        return info;
    }

    public string GetRewardStr()
    {
        string rewardstr = string.Empty;
        RewardInfo info = GetRewardInfo();

        // Money amounts go through GlobaleData.MoneySplit for display; prestige is shown as
        // language string 112 followed by the raw number. Any other reward type yields an empty
        // string.
        if (info.type == RewardType.RewardType_money)
        {
            rewardstr = string.Format("{0}", GlobaleData.MoneySplit(info.rewardvalue));
        }
        else if(info.type == RewardType.RewardType_sw)
        {
            rewardstr = string.Format("{0}{1}", LgManager.GetLgById(112), info.rewardvalue);
        }
        return rewardstr;

    }

    public string Save()
    {
        string xml = string.Empty;
        // Unfinished achievements produce an empty string, so only finished ones appear in the
        // saved XML. The type is written as its integer enum value and the flags as 1 or 0.
        if (IsFinish)
        {
            xml = string.Format("<chengjiu type=\"{0}\" isfinish=\"{1}\" isget=\"{2}\" />"
                , (int)ChengJiuType, IsFinish ? 1 : 0, IsGet ? 1 : 0);
        }
        return xml;
    }

    public void Open(XmlElement chengjiuElm)
    {
       
    }

    //获取当前数值,以及最大数值 type表示回报类型


    public long GetCurValue(ref RewardInfo rewardinfo)
    {
        // Returns the current progress and, as side effects, sets MaxValue and fills rewardinfo. A
        // type with no case here returns 0 and leaves MaxValue and rewardinfo unchanged.
        long cur = 0;

        switch(ChengJiuType)
        {
                //成就足相关
            case(ChengJiuType.ChengJiuType_playads_5):
                cur = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                // All seven ad-count achievements read the same counter and differ only in target
                // and reward, so they complete in order as the count rises.
                MaxValue = 5;
                rewardinfo.type = RewardType.RewardType_money;  
                rewardinfo.rewardvalue = 200000;
                
                break;
            case (ChengJiuType.ChengJiuType_playads_15):
                cur = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 15;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 20;
                break;
            case (ChengJiuType.ChengJiuType_playads_40):
                cur = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 40;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 1000000;
                break;
            case (ChengJiuType.ChengJiuType_playads_80):
                cur = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 80;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 60;
                break;
            case (ChengJiuType.ChengJiuType_playads_214):
                cur = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 214;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 6000000;
                break;
            case (ChengJiuType.ChengJiuType_playads_512):
                cur = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 512;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 88888888;
                break;
            case (ChengJiuType.ChengJiuType_playads_1314):
                cur = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                MaxValue = 1314;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 888888888;
                break;


            //员工数相关
            case (ChengJiuType.ChengJiuType_nzj_10):
                cur = Game.GameDataManager.ChengJiuM.GetNZJCount();
                MaxValue = 10;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 888888;
                break;

                //专家相关
            case (ChengJiuType.ChengJiuType_tuixiu_10):
                cur = Game.GameDataManager.ChengJiuM.GetTXJCount();
                MaxValue = 10;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 88888888;
                break;
            
            //患者 相关
            case (ChengJiuType.ChengJiuType_tuixiu_peo_8888):
                 cur = Game.GameDataManager.ChengJiuM.GetTXJPeoCount();
                MaxValue = 8888;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 88;
                break;

                //赚到第一个500W 
            case (ChengJiuType.ChengJiuType_diyitongjin_500):
                // Only the money cases set MaxValue before reading progress, because it is needed
                // for the clamp below.
                MaxValue = 5000000;

                BigInteger2.BigInteger money = Game.GameDataManager.ChengJiuM.GetMoney();
                // The BigInteger is capped at MaxValue before long.Parse, so the parsed value
                // cannot exceed 5,000,000. For example, 7,300,000 in money gives cur = 5,000,000.
                cur = money > MaxValue ? MaxValue : long.Parse(money.ToString());
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 1000000;
                break;
            
                //收集1亿金豆
            case (ChengJiuType.ChengJiuType_xiaomubiao):
                MaxValue = 100000000;
                BigInteger2.BigInteger money2 = Game.GameDataManager.ChengJiuM.GetMoney();
                // Same clamp with a target of 100,000,000: a balance of 250,000,000 yields
                // 100,000,000.
                cur = money2 > MaxValue ? MaxValue : long.Parse(money2.ToString());
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 8888888;
                break;
                
            //买一辆摩托车
            case (ChengJiuType.ChengJiuType_buy_mtc):
                // Luxury-purchase achievements have a target of 1, so owning one item of the
                // matching SheChiType is enough.
                cur = Game.GameDataManager.ShechipinM.GetOwnNumByType(SheChiType.ShiChiType_motuoche);
                MaxValue = 1;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 5;
                break;
                //买一辆跑车
            case (ChengJiuType.ChengJiuType_buy_paoche):
                cur = Game.GameDataManager.ShechipinM.GetOwnNumByType(SheChiType.ShiChiType_car);
                MaxValue = 1;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 10;
                break;

            case (ChengJiuType.ChengJiuType_buy_feiji):
                cur = Game.GameDataManager.ShechipinM.GetOwnNumByType(SheChiType.ShiChiType_feiji);
                MaxValue = 1;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 10;
                break;
            case (ChengJiuType.ChengJiuType_buy_lunchuan):
                cur = Game.GameDataManager.ShechipinM.GetOwnNumByType(SheChiType.ShiChiType_lunchuan);
                MaxValue = 1;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 10;
                break;
            case (ChengJiuType.ChengJiuType_buy_bieshu):
                cur = Game.GameDataManager.ShechipinM.GetOwnNumByType(SheChiType.ShiChiType_bieshu);
                MaxValue = 1;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 10;
                break;
            case (ChengJiuType.ChengJiuType_buy_daoyu):
                cur = Game.GameDataManager.ShechipinM.GetOwnNumByType(SheChiType.ShiChiType_daoyu);
                MaxValue = 1;
                rewardinfo.type = RewardType.RewardType_sw;
                rewardinfo.rewardvalue = 10;
                break;
            //车位数相关
            case (ChengJiuType.ChengJiuType_carpos_8888):
                // Car spaces and unlocked cuisines are read from the hospital's parking lot and
                // canteen data.
                cur = Game.GameDataManager.HospitalInfo().parklotinfo.CarPos();
                MaxValue = 8888;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 6666666;
                break;
                //菜系相关
            case (ChengJiuType.ChengJiuType_caixi_8):
                cur = Game.GameDataManager.HospitalInfo().canteeninfo.GetUnLockNum();
                MaxValue = 8;
                rewardinfo.type = RewardType.RewardType_money;
                rewardinfo.rewardvalue = 8888888;
                break;
           
        }

        return cur;
    }

    //检查更新函数,如果完成就返回true;
    public bool CheckUpdate(int day)
    {
        // Refreshes MaxValue and the progress value through GetCurValue; the RewardInfo filled
        // here is not used.
        RewardInfo info = new RewardInfo();
        long curvalue = GetCurValue(ref info);

        // Finished means progress has reached or passed the target; for example, 15 ads against a
        // target of 15 sets IsFinish.
        if(MaxValue <= curvalue)
        {
            // This method only ever sets the flag to true, so once it is finished, a drop in
            // progress does not undo it.
            IsFinish = true;
        }
        return IsFinish;
    }

 



}
