/*
 * Tracks which goods ids the player owns, using the keys of a dictionary as a set. Each
 * SheChiType's goods take a block of ids that starts at 100 × the type's enum value, and LgManager
 * supplies the block length. GetSheChiPin builds cell entries for that block, and GetOwnNumByType
 * counts the owned ones among them. Save writes one scp element per owned id, and Open rebuilds
 * the set from those elements.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SheChiPinManager
{
    /// <summary>
    /// Only the keys matter; every value stored is 0.
    /// </summary>
    private Dictionary<int, int> ownList = new Dictionary<int, int>();

    public SheChiPinManager()
    {
    }

    public bool IsOwn(int goodsid)
    {
        return ownList.ContainsKey(goodsid);
    }

    public void BuyGoods(int goodsid)
    {
        // Buying an owned id again is ignored, so ownership is a yes/no flag and not a count.
        if(!ownList.ContainsKey(goodsid))
        ownList.Add(goodsid, 0);
    }

    public int GetOwnNumByType(SheChiType type)
    {
        int num = 0;
        List<CellDataInfo> datalist = new List<CellDataInfo>();
        GetSheChiPin(type, datalist);
        for (int i = 0; i < datalist.Count; i++)
        {
            SheChiPinCellInfo info = (SheChiPinCellInfo)datalist[i];
            if (IsOwn(info.GoodsId))
            {
                num += 1;
            }
        }
        return num;
    }

    public void GetSheChiPin(SheChiType type, List<CellDataInfo> datalist)
    {
        // Example: a type whose enum value is 2 with a size of 5 yields ids 200 through 204. A
        // type that matches none of the branches keeps size 0 and adds nothing.
        int startid = 100 * (int)type;
        int cellsize = 0;
        if (type == SheChiType.ShiChiType_motuoche)
        {
            cellsize = LgManager.GetMTCSize();
        }
        else if (type == SheChiType.ShiChiType_car)
        {
            cellsize = LgManager.GetCarSize();
        }
        else if (type == SheChiType.ShiChiType_feiji)
        {
            cellsize = LgManager.GetFeiJiSize();
        }
        else if (type == SheChiType.ShiChiType_lunchuan)
        {
            cellsize = LgManager.GetLunChuanSize();
        }
        else if(type == SheChiType.ShiChiType_bieshu)
        {
            cellsize = LgManager.GetBieShuSize();
        }
        else if (type == SheChiType.ShiChiType_daoyu)
        {
            cellsize = LgManager.GetDaoYuSize();
        }

        for (int i = startid; i < (startid + cellsize); i++)
        {
            SheChiPinCellInfo info = new SheChiPinCellInfo(i);
            info.IsOwn = IsOwn(i);
            datalist.Add(info);
        }
    }

    #region 数据存储
    public string Save()
    {
        string attribute = string.Empty;

        string cellcontent = string.Empty;
        foreach (int goodsid in this.ownList.Keys)
        {
            cellcontent = string.Format("{0}\n<scp id=\"{1}\"></scp>", cellcontent, goodsid);
        }
        string scplist = string.Format("<scplist>{0}\n</scplist>", cellcontent);

        string content = string.Format("{0}", scplist);

        string restr = string.Format("<shichipininfo {0}>\n{1}\n</shichipininfo>", attribute, content);
        return restr;
    }

    public void Open(XmlElement dataelm)
    {
        ownList.Clear();
        XmlNodeList scplist = dataelm.SelectSingleNode("scplist").ChildNodes;
        foreach (XmlElement cellelm in scplist)
        {
            int goodsid = int.Parse(cellelm.GetAttribute("id"));
            // Add throws ArgumentException if the saved list repeats an id.
            ownList.Add(goodsid, 0);
        }
    }
    #endregion
}
