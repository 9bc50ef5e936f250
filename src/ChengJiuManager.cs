/*
 * Keeps the achievement records and several running counters, and writes them to their own XML
 * file under Application.persistentDataPath. InitInfo must run first: it clears the records,
 * creates one unfinished record per type, and then calls Open. Open can only overlay saved finish
 * and get flags onto records that already exist. DailySettlement lets each unfinished record check
 * itself for the day and then rewrites the file. The counters sit in TempDatainfo wrappers, read
 * through GetShowValue and changed through ChangeValue. The key index and cdkey go into the
 * attributes of the root element.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using BigInteger2;

public class ChengJiuManager : IGameManager
{
    /// <summary>
    /// Filled only by InitInfo. Open updates existing entries and skips saved types that have no
    /// entry.
    /// </summary>
    private Dictionary<ChengJiuType, ChengJiuInfo> chengjiuList = new Dictionary<ChengJiuType, ChengJiuInfo>();
    /// <summary>
    /// Zero means no key has been generated yet. GetKeyIndex fills it lazily.
    /// </summary>
    private int keyindex;
    private TempDatainfo playadscount = new TempDatainfo(831);
    private TempDatainfo nzjcount = new TempDatainfo(398);
    private TempDatainfo txjcount = new TempDatainfo(673);

    private string cdkey = string.Empty;

    private TempDatainfo txj_peocount = new TempDatainfo(4429);
    public ChengJiuManager()
    {

    }

    public bool IsPirate { get; set; }

    public void  InitInfo()
    {
        Reset();
        ChengJiuType type = ChengJiuType.ChengJiuType_playads_5;
        // Steps the enum by one, so every integer value from ChengJiuType_playads_5 up to, but not
        // including, ChengJiuCount gets a record.
        for (ChengJiuType i = type; i < ChengJiuType.ChengJiuCount; i++)
        {
            ChengJiuInfo info = NewChengJiuInfo(i);
            chengjiuList.Add(i, info);
        }
        // Must come after the records are created, because Open only updates entries it finds.
        Open();
    }
    //新建成就信息
    private ChengJiuInfo NewChengJiuInfo(ChengJiuType type)
    {
        return new ChengJiuInfo()
        {
            ChengJiuType = type,
            IsFinish = false,
            IsGet = false
        };
    }

 
    //完成
    public void FinishChengJiu(ChengJiuType type)
    {
    }
    public ChengJiuInfo GetChengJiuInfo(ChengJiuType type)
    {
        ChengJiuInfo info = null;
        chengjiuList.TryGetValue(type, out info);
        return info;
    }

    public void Reset()
    {
        chengjiuList.Clear();
    }
    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        int num = 0;
        foreach (var item in chengjiuList.Values)
        {
            if (item.IsFinish)
            {
                num++;
            }
            // Every record is appended to the caller's list, which is not cleared first. The
            // return value counts only the finished records.
            infoList.Add(item);
        }

        return num;
    }
    public void DailySettlement(int day)
    {
        foreach (var item in chengjiuList.Values)
        {
            if (false == item.IsFinish)
            {
                item.CheckUpdate(day);
            }
        }
        // Every daily settlement rewrites the whole file.
        Save();
    }


    private string GetChengJiuPath()
    {
        // Produces persistentDataPath followed by "/hotel_chengjiu.xml".
        string key = string.Format("{0}{1}{2}", Application.persistentDataPath, "/hotel_chengjiu", ".xml");
        return key;
    }



    public void Save()
    {
        string key = GetChengJiuPath();

        string headTageString = SaveFileHeader();

        string dataStr = SaveChengJiuData();

        string tailStr = SaveFileTail();

       
        // The header opens the kakaku root element, and the closing tag here ends it after the
        // empty tail element.
        string  str = string.Format("{0}\n{1}\n{2}\n</kakaku>", headTageString, dataStr, tailStr);


        // Replaces any existing file completely.
        File.WriteAllText(key, str);
        Debug.Log("保存成就");
    }

    public void Open()
    {
        string key = GetChengJiuPath();

        if (File.Exists(key))
        {
            XmlDocument xd = new XmlDocument();
            // External references inside the loaded file are not resolved.
            xd.XmlResolver = null;
            xd.Load(key);
            XmlElement rootelm = (XmlElement)xd.SelectSingleNode("kakaku");
            XmlElement chengjiulist = (XmlElement)rootelm.SelectSingleNode("chengjiulist");


            // These four counters and keyindex must be present, or Parse throws. A missing
            // cdkindex reads back as an empty string.
            playadscount.SetValue(long.Parse(chengjiulist.GetAttribute("playadscount")));
            nzjcount.SetValue(long.Parse(chengjiulist.GetAttribute("nzjcount")));
            txjcount.SetValue(long.Parse(chengjiulist.GetAttribute("txjcount")));
            txj_peocount.SetValue(long.Parse(chengjiulist.GetAttribute("txj_peocount")));

            this.keyindex = int.Parse(rootelm.GetAttribute("keyindex"));

            this.cdkey = rootelm.GetAttribute("cdkindex");


            IsPirate = false;
            if (chengjiulist.HasAttribute("isok"))
            {
                // isok is optional and defaults to false when absent.
                IsPirate = int.Parse(chengjiulist.GetAttribute("isok")) == 1;
            }

            XmlNodeList cjelmlist = chengjiulist.ChildNodes;
            foreach (XmlElement elm in cjelmlist)
            {
                // Each child element needs type and isfinish. isget is optional and defaults to
                // false.
                ChengJiuType type = (ChengJiuType)int.Parse(elm.GetAttribute("type"));
                int isfinish = int.Parse(elm.GetAttribute("isfinish"));
                bool isFinsih = isfinish == 1;
                ChengJiuInfo chengjiuinfo = GetChengJiuInfo(type);
                if (chengjiuinfo != null)
                {
                    chengjiuinfo.IsFinish = isFinsih;
                    chengjiuinfo.IsGet = false;

                    if (elm.HasAttribute("isget"))
                    {
                        chengjiuinfo.IsGet = int.Parse(elm.GetAttribute("isget")) == 1;
                    }
                }
            }
        }
    }


    private  string  SaveChengJiuData()
    {
        string chengjiuList = string.Empty;
        foreach (var item in this.chengjiuList.Values)
        {
            string chengjiuStr = item.Save();
            // Records whose Save returns an empty string are left out of the file.
            if (chengjiuStr != string.Empty)
            {
                chengjiuList = string.Format("{0}\n{1}", chengjiuList, chengjiuStr);
            }
        }


        // These attribute names must match the ones Open reads back.
        string chengjiuListStr = string.Format("<chengjiulist playadscount=\"{0}\" nzjcount=\"{1}\" txjcount=\"{2}\"" +
                                            "  txj_peocount=\"{3}\" isok=\"{4}\" > \n{5}\n</chengjiulist>\n", GetPlayAdsCount(), GetNZJCount(), GetTXJCount(), GetTXJPeoCount(), (IsPirate ? 1 : 0),
                                             chengjiuList);
        return chengjiuListStr;
    }
   

    private string SaveFileHeader()
    {
        string gameVersionStr = GlobaleData.GetQQString();
        string dataStr = string.Format("<kakaku  keyindex=\"{0}\" cdkindex=\"{1}\" 官方QQ群=\"{2}\" 郑重声明=\"为了避免成就存档失效，请勿随意修改存档\">", GetKeyIndex(), GetCDKey(), gameVersionStr);
        
        return dataStr;
    }



    private string SaveFileTail()
    {
        string dataStr = string.Format("<tail/>");
        return dataStr;
    }

    public void SaveCDK()
    {
        Save();
    }

    //临时随机密码钥匙
    public int GetKeyIndex()
    {
        // Generated once and then kept. Reseeding with the current second also changes the shared
        // UnityEngine.Random state. The integer Range excludes its max, giving values 99 to
        // 9999999.
        if (keyindex == 0)
        {
            Random.InitState(System.DateTime.Now.Second);
            keyindex = Random.Range(99, 10000000);
        }
        return keyindex;
    }
    //转换成Content的字符串
    public string GetKeyStr()
    {

        // Creates the key index first if it has not been generated yet.
        string keystr = GlobaleData.GetKeyString(GetKeyIndex());
        return keystr;
    }

    public  void UpdateCDKey(string str)
    {
        this.cdkey = str;
        // Saved right away so the new key survives a restart.
        this.Save();
    }


    public string GetCDKey()
    {
        return cdkey;
    }


    public bool IsRemoveAds()
    {
        return true;
    }


    public long GetPlayAdsCount()
    {
        return playadscount.GetShowValue();
    }
    public void AddPlayAdsCount()
    {
        playadscount.ChangeValue(1);
    }

   

    public void AddNzjCount()
    {

        nzjcount.ChangeValue(1);
    }

    public void AddTXJCount()
    {
       
        txjcount.ChangeValue(1);
    }

    public void AddTXJPeoNum(int peo)
    {
        // Adds the given number of people, not one per call.
        txj_peocount.ChangeValue(peo);
    }

    public long GetNZJCount()
    {
        return nzjcount.GetShowValue();
    }

    public long GetTXJCount()
    {
        return txjcount.GetShowValue();
    }

    public long GetTXJPeoCount()
    {
        return txj_peocount.GetShowValue();
    }


    public  BigInteger GetMoney()
    {
                // Reads the hospital's money from the game data manager rather than anything
                // stored here.
                return  Game.GameDataManager.HosptialMoney;
    }




}
