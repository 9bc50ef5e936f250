using UnityEngine;
using System.Globalization;
using System.Security;
using System.Xml;

/// <summary>
/// A doctor or nurse, as an applicant in a recruitment pool or as staff of a department.
/// Age grows by one every 360 days of daily settlement (so staff reach retirement age), the exam
/// index grows by one every 30 days and by training, and a passed exam raises the rank (ZhiCheng).
/// Saved as one &lt;peopleinfo .../&gt; element.
/// </summary>
public class PeopleInfo : CellDataInfo
{
    static readonly string[] xingList = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "徐", "孙", "胡", "朱", "高", "林", "何", "郭", "马", "罗" };
    static readonly string[] nanMingList = { "伟", "强", "磊", "军", "勇", "杰", "涛", "斌", "超", "明", "刚", "平", "辉", "鹏", "华", "飞", "鑫", "波", "宁", "浩" };
    static readonly string[] nvMingList = { "芳", "娜", "敏", "静", "丽", "艳", "娟", "霞", "燕", "玲", "婷", "雪", "慧", "颖", "琳", "倩", "洁", "梅", "莉", "欣" };

    private string name = string.Empty;
    //当前年龄里已经过去的天数（满 360 天长一岁）
    private int ageDay = 0;
    private int loyal = 100;
    //考试指数（通过率，百分比）
    private int kaoshiyu = 0;
    //距离下次可以考试的天数（一年只考一次）
    private int kaoshiCD = 0;

    public PeopleInfo()
    {
    }

    /// <summary>
    /// A new applicant of the given staff type with random name, sex, age, education and skill.
    /// </summary>
    public PeopleInfo(PeoType type)
    {
        PeoType = type;
        Sex = Random.Range(0, 2) == 0;
        name = xingList[Random.Range(0, xingList.Length)];
        string[] ming = Sex ? nanMingList : nvMingList;
        int len = Random.Range(1, 3);
        for (int i = 0; i < len; i++)
        {
            name += ming[Random.Range(0, ming.Length)];
        }

        int xueli;
        if (type == PeoType.PeoType_doctor)
        {
            // 应聘者不到退休年龄（女 55 岁）
            Age = Random.Range(24, Mathf.Min(56, GlobaleData.GetTuiXiuAge(Sex)));
            xueli = Random.Range((int)XueLiType.XueLi_dazhuan, (int)XueLiType.XueLiType_count);
            Ability = 10 + xueli * 3 + Random.Range(0f, 8f);
        }
        else
        {
            Age = Random.Range(20, 51);
            xueli = Random.Range((int)XueLiType.XueLi_zhongguan, (int)XueLiType.XueLi_yanjiusheng);
            Ability = 8 + xueli * 2 + Random.Range(0f, 6f);
        }
        XueLi = (XueLiType)xueli;
        ageDay = Random.Range(0, 360);

        // 年纪越大，职称可能越高
        int maxZhiCheng = 0;
        if (40 <= Age)
        {
            maxZhiCheng = 2;
        }
        else if (30 <= Age)
        {
            maxZhiCheng = 1;
        }
        ZhiCheng = Random.Range(0, maxZhiCheng + 1);

        loyal = Random.Range(88, 106);
        kaoshiyu = Mathf.Min(100, 10 + xueli * 5 + Random.Range(0, 21));
    }

    public override string GetName()
    {
        return name;
    }

    //true = 男
    public bool Sex { get; private set; }

    public int Age { get; private set; }

    public XueLiType XueLi { get; private set; }

    //职称，0 为最低
    public int ZhiCheng { get; private set; }

    public float Ability { get; private set; }

    public PeoType PeoType { get; private set; }

    //所在科室（离职、退休、考试名单用）
    public KeShiType KeSHiType { get; set; }

    //今年考试是否通过
    public bool IsKaoGuo { get; set; }

    //入职的日期（Day）
    public int EntryTime { get; set; }

    //月薪
    public long GetWages()
    {
        if (PeoType == PeoType.PeoType_doctor)
        {
            return 5000 + 2500 * ZhiCheng + 600 * (int)XueLi + (long)(Ability * 40);
        }
        return 3500 + 1500 * ZhiCheng + 400 * (int)XueLi + (long)(Ability * 30);
    }

    //忠诚度
    public int Loyal()
    {
        return loyal;
    }

    public void AddLoyal(int v)
    {
        loyal = Mathf.Max(0, Mathf.Min(200, loyal + v));
    }

    //工龄（年）
    public int EntryYear()
    {
        return (Game.GameDataManager.Day - EntryTime) / 360;
    }

    public string GetEntryYearStr()
    {
        return LgManager.GetTimeStr(EntryTime);
    }

    private int GetMaxZhiCheng()
    {
        if (PeoType == PeoType.PeoType_doctor)
        {
            return GlobaleData.MaxDoctorLvl();
        }
        return GlobaleData.MaxNurseLvl();
    }

    //还能考下一级职称
    public bool IsCanNextKaoShi()
    {
        return ZhiCheng < GetMaxZhiCheng() - 1;
    }

    public int KaoShiYu()
    {
        return kaoshiyu;
    }

    /// <summary>
    /// Sits the exam if a higher rank exists and no exam was taken in the last 300 days (so a
    /// re-run of the same exam event takes nobody twice). Passing, with a chance of KaoShiYu
    /// percent, raises the rank by one.
    /// </summary>
    public void IsCanJiaKaoShi(ref bool canjia, ref bool isKaoguo)
    {
        canjia = IsCanNextKaoShi() && kaoshiCD <= 0;
        isKaoguo = false;
        if (!canjia)
        {
            return;
        }
        kaoshiCD = 300;
        isKaoguo = Random.Range(0, 100) < kaoshiyu;
        if (isKaoguo)
        {
            ZhiCheng += 1;
            // 升职后，下一级的考试从一半的指数开始
            kaoshiyu = kaoshiyu / 2;
        }
    }

    //解雇补偿：每满一年工龄加一个月工资
    public long FireWages(ref int prestige)
    {
        prestige += 1;
        return GetWages() * (1 + Mathf.Max(0, EntryYear()));
    }

    //培训结束：能力和考试指数提高，科室等级越高提高越多
    public void FinishPeiXun(KeShiCellInfo keshi)
    {
        Ability += 1f + keshi.GetShowLvl() * 0.2f;
        kaoshiyu = Mathf.Min(100, kaoshiyu + 10);
    }

    public override void DailySettlement()
    {
        ageDay++;
        if (360 <= ageDay)
        {
            ageDay = 0;
            Age++;
        }
        if (ageDay % 30 == 0)
        {
            kaoshiyu = Mathf.Min(100, kaoshiyu + 1);
        }
        if (0 < kaoshiCD)
        {
            kaoshiCD--;
        }
    }

    public string Save()
    {
        string xml = string.Format("<peopleinfo name=\"{0}\" sex=\"{1}\" age=\"{2}\" ageday=\"{3}\" xueli=\"{4}\" zhicheng=\"{5}\" ability=\"{6}\" loyal=\"{7}\" entrytime=\"{8}\" peotype=\"{9}\" kaoshiyu=\"{10}\" kaoshicd=\"{11}\" />",
            SecurityElement.Escape(name), Sex ? 1 : 0, Age, ageDay, (int)XueLi, ZhiCheng, Ability.ToString(CultureInfo.InvariantCulture),
            loyal, EntryTime, (int)PeoType, kaoshiyu, kaoshiCD);
        return xml;
    }

    public void Open(XmlElement dataelm)
    {
        name = dataelm.GetAttribute("name");
        Sex = int.Parse(dataelm.GetAttribute("sex")) == 1;
        Age = int.Parse(dataelm.GetAttribute("age"));
        ageDay = int.Parse(dataelm.GetAttribute("ageday"));
        XueLi = (XueLiType)int.Parse(dataelm.GetAttribute("xueli"));
        ZhiCheng = int.Parse(dataelm.GetAttribute("zhicheng"));
        Ability = float.Parse(dataelm.GetAttribute("ability"), CultureInfo.InvariantCulture);
        loyal = int.Parse(dataelm.GetAttribute("loyal"));
        EntryTime = int.Parse(dataelm.GetAttribute("entrytime"));
        PeoType = (PeoType)int.Parse(dataelm.GetAttribute("peotype"));
        kaoshiyu = int.Parse(dataelm.GetAttribute("kaoshiyu"));
        kaoshiCD = int.Parse(dataelm.GetAttribute("kaoshicd"));
    }
}
