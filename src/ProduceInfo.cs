using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// One cuisine of the canteen. Once opened it earns per paying customer, is raised in level by
/// timed upgrades, and unlocks its ten recipes one by one; recipe i needs level i * 10. Level,
/// upgrade days and unlocked recipes are saved to XML.
/// </summary>
public class ProduceInfo : CellDataInfo
{
    private ProduceType produceType;
    private int level = 1;
    private TempDatainfo upgradetime = new TempDatainfo(517);

    public ProduceInfo(ProduceType type)
    {
        produceType = type;
        IsOpen = false;
    }

    //是否已解锁
    public bool IsOpen
    {
        get;
        private set;
    }

    //已解锁的菜谱数，序号小于它的菜谱已拥有
    public int UnLockCaiPuIndex
    {
        get;
        private set;
    }

    public ProduceType GetProduceType()
    {
        return produceType;
    }

    public override string GetName()
    {
        return LgManager.GetCaiXiName(produceType);
    }

    //解锁菜系
    public void UnLockEvent()
    {
        IsOpen = true;
        // The first recipe comes with the cuisine. CaiPuUI shows an UnlockLvl of 0 as owned, so
        // recipe 0 could never be unlocked by hand.
        UnLockCaiPuIndex = Mathf.Max(1, UnLockCaiPuIndex);
    }

    public int GetProduceLvl()
    {
        return level;
    }

    // CaiPuUI hides the upgrade button once the level reaches this, so the last upgrade reaches
    // 99; recipe 9 needs 90.
    public int GetMaxProduceLvl()
    {
        return 99;
    }

    //基础收益，菜系越靠后越高
    public long GetInitProfit()
    {
        return 50 + (int)produceType * 10;
    }

    //每位付费顾客的收益
    public long GetProfit()
    {
        return GetInitProfit() + (level - 1) * 5;
    }

    //满意度(百分比)，每道解锁的菜谱加2
    public int GetSZD()
    {
        return UnLockCaiPuIndex * 2;
    }

    //解锁费用
    public long GetUnLockMoney()
    {
        long n = (int)produceType + 1;
        // For example the first cuisine costs 2,000,000 and the last 128,000,000.
        return 2000000L * n * n;
    }

    //升级费用，time 返回升级天数
    public long GetUpGradeCostInfo(ref int time)
    {
        time = 2 + level / 5;
        return 50000L * level * ((int)produceType + 1);
    }

    public long GetUpgradeTime()
    {
        return upgradetime.GetShowValue();
    }

    public bool IsUpgradeFinish()
    {
        return GetUpgradeTime() <= 0;
    }

    public void BeginUpgrade()
    {
        if (!IsUpgradeFinish())
        {
            return;
        }
        int time = 0;
        GetUpGradeCostInfo(ref time);
        upgradetime.SetValue(time);
    }

    public override void DailySettlement()
    {
        if (0 < GetUpgradeTime())
        {
            upgradetime.ChangeValue(-1);
            if (GetUpgradeTime() <= 0)
            {
                level++;
            }
        }
    }

    //菜谱列表：本菜系的十道菜
    public void GetCaiPuList(List<CellDataInfo> list)
    {
        int begin = (int)produceType * 10;
        for (int i = begin; i < begin + 10; i++)
        {
            list.Add(new CaiCellInfo((CaiType)i));
        }
    }

    //解锁下一道菜谱
    public void UnLockCaiPu()
    {
        UnLockCaiPuIndex = Mathf.Min(10, UnLockCaiPuIndex + 1);
    }

    public string Save()
    {
        return string.Format("<produceinfo type=\"{0}\" isopen=\"{1}\" lvl=\"{2}\" upgradetime=\"{3}\" caipuindex=\"{4}\" />"
            , (int)produceType, IsOpen ? 1 : 0, level, GetUpgradeTime(), UnLockCaiPuIndex);
    }

    public void Open(XmlElement dataelm)
    {
        IsOpen = int.Parse(dataelm.GetAttribute("isopen")) == 1;
        level = int.Parse(dataelm.GetAttribute("lvl"));
        upgradetime.SetValue(long.Parse(dataelm.GetAttribute("upgradetime")));
        UnLockCaiPuIndex = int.Parse(dataelm.GetAttribute("caipuindex"));
    }
}
