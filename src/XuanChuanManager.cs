/*
 * Keeps the player's XuanChuanCellInfo entries and sums the bonus rate of those whose Time() is
 * still positive. GetXuanChuanList shows one entry per type in enum order. It uses the owned entry
 * where one exists and a fresh one otherwise, and does not add the fresh one to the player list.
 * DailySettlement forwards to each entry. Save and Open persist the list as XML elements, and the
 * type attribute of each element rebuilds its entry.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;


public class XuanChuanManager
{

    /// <summary>
    /// AddXuanChuanInfo keeps one entry per type, but Open and direct changes to this public list
    /// do not check this.
    /// </summary>
    public List<XuanChuanCellInfo> playerXuanChuanCellInfo = new List<XuanChuanCellInfo>();

    public XuanChuanManager()
    { }

    public void InitInfo()
    {
        playerXuanChuanCellInfo.Clear();
    }

    public float GetXuanChuanBuffRate()
    {
        float rate = 0;
        for (int i = 0; i < playerXuanChuanCellInfo.Count; i++)
        {
            XuanChuanCellInfo info = playerXuanChuanCellInfo[i];
            // Entries whose Time() has reached zero stay in the list but add nothing. For example,
            // active rates of 0.1 and 0.05 plus one expired entry sum to 0.15.
            if (0 < info.Time())
            {
                rate += info.GetAddBuffRate();
            }
        }
        return rate;
    }

    public void GetXuanChuanList(List<CellDataInfo> datalist)
    {
        for (XuanChuanType i = XuanChuanType.XuanChuanType_fachuandan; i < XuanChuanType.XuanChuanType_count; i++)
        {
            XuanChuanCellInfo xuanChuanCellInfo = null;
            for (int j = 0; j < playerXuanChuanCellInfo.Count; j++)
            {
                XuanChuanCellInfo temp = playerXuanChuanCellInfo[j];
                if (temp.XuanChuantype == i)
                {
                    xuanChuanCellInfo = temp;
                    break;
                }
            }
            if (xuanChuanCellInfo == null)
            {
                // The placeholder is only shown in the list. It becomes owned only if it is later
                // passed to AddXuanChuanInfo.
                xuanChuanCellInfo = new XuanChuanCellInfo(i);
                datalist.Add(xuanChuanCellInfo);
            }
            else
            {
                datalist.Add(xuanChuanCellInfo);
            }
        }
    }

    public void AddXuanChuanInfo(XuanChuanCellInfo info)
    {
        for (int i = 0; i < playerXuanChuanCellInfo.Count; i++)
        {
            if (playerXuanChuanCellInfo[i].XuanChuantype == info.XuanChuantype)
            {
                // A second entry of an existing type is ignored; it neither replaces nor extends
                // the first.
                return;
            }
        }
        playerXuanChuanCellInfo.Add(info);
    }


    public void DailySettlement()
    {
        for (int i = 0; i < playerXuanChuanCellInfo.Count; i++)
        {
            XuanChuanCellInfo info = playerXuanChuanCellInfo[i];
            info.DailySettlement();
        }
    }

    #region 数据存储
    public string Save()
    {
        string attribute = string.Empty;

        string cellcontent = string.Empty;
        foreach (XuanChuanCellInfo xuanchuaninfo in this.playerXuanChuanCellInfo)
        {
            cellcontent = string.Format("{0}\n{1}", cellcontent, xuanchuaninfo.Save());
        }
        string xuanchuanlist = string.Format("<xuanchuanlist>{0}\n</xuanchuanlist>", cellcontent);

        string content = string.Format("{0}", xuanchuanlist);

        string restr = string.Format("<xuanchuaninfo {0}>\n{1}\n</xuanchuaninfo>", attribute, content);
        return restr;
    }

    public void Open(XmlElement dataelm)
    {
        playerXuanChuanCellInfo.Clear();
        XmlNodeList xuanchuanlist = dataelm.SelectSingleNode("xuanchuanlist").ChildNodes;
        foreach (XmlElement cellelm in xuanchuanlist)
        {
            // The type attribute is parsed first because the constructor needs it before Open
            // reads the rest of the element.
            XuanChuanType type = (XuanChuanType)(int.Parse(cellelm.GetAttribute("type")));
            XuanChuanCellInfo info = new XuanChuanCellInfo(type);
            info.Open(cellelm);
            playerXuanChuanCellInfo.Add(info);
        }
    }
    #endregion

}
