/*
 * Displays a ten-level ladder. Each level has a cell with its title, a completion text and term
 * markers, and a marker on a line whose vertical bar grows to the highest level reached. Init must
 * run first: it collects the cells and markers named lvl1 to lvl10 into two parallel lists and
 * lines each marker up with its cell. Show repeats that alignment, then reads the current level,
 * per-level term lists and recorded times from Game.GameDataManager to fill texts, sprites and
 * colors. Levels at or below the current one count as reached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PingJiUI : MonoBehaviour, IUIManager
{
    [SerializeField] private RectTransform barnode;
    [SerializeField] private Text hosptialLvlText;

    [SerializeField] private Transform lineNode;

    [SerializeField] private RectTransform cellsRootNode;

    /// <summary>
    /// Parallel lists filled by Init in level order, so index i holds level i + 1 in both.
    /// </summary>
    List<Transform> lvlYuanNodelist = new List<Transform>();
    List<Transform> lvlcellnodelist = new List<Transform>();

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        // Forces the layout to place the cells now, so their anchoredPosition values are final
        // before the markers copy them.
        LayoutRebuilder.ForceRebuildLayoutImmediate(cellsRootNode);
        for (int i = 1; i <= 10; i++)
        {
            Transform cellNode = cellsRootNode.Find("lvl" + i);
            lvlcellnodelist.Add(cellNode);

            Transform yuanNode = lineNode.Find("lvl" + i);
            var vec2 = yuanNode.GetComponent<RectTransform>().anchoredPosition;
            // Each marker sits 20 units above its cell in anchored y, with x kept: a cell at y =
            // -300 puts its marker at -280.
            vec2.y = cellNode.GetComponent<RectTransform>().anchoredPosition.y + 20;
            yuanNode.GetComponent<RectTransform>().anchoredPosition = vec2;
            lvlYuanNodelist.Add(yuanNode);
        }
        Hide();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();

        // Repeats Init's alignment after a fresh layout rebuild, so the markers follow the cells'
        // current positions.
        LayoutRebuilder.ForceRebuildLayoutImmediate(cellsRootNode);
        for (int i = 0; i < lvlYuanNodelist.Count; i++)
        {
            Transform cellNode = lvlcellnodelist[i];
            Transform yuanNode = lvlYuanNodelist[i];
             var vec2 = yuanNode.GetComponent<RectTransform>().anchoredPosition;
            vec2.y = cellNode.GetComponent<RectTransform>().anchoredPosition.y + 20;
            yuanNode.GetComponent<RectTransform>().anchoredPosition = vec2;
        }
        UpdateInfo();

         HospitalInfo curHosptialInfo = Game.GameDataManager.HospitalInfo();
        int curHospitalLvl = Game.GameDataManager.HospitalLvl;

        hosptialLvlText.text = LgManager.GetHospitalLvlStr(curHospitalLvl);

        //每個等級獲得的條款
        List<PingJiTerms> pingJiTermsList = new List<PingJiTerms>();
        Game.GameDataManager.GetPingJiTermsList(pingJiTermsList);

        // Index i maps to level i + 1 and to lvlcellnodelist[i], so the term list must hold at
        // most ten entries, one per cell.
        for (int i = 0; i < pingJiTermsList.Count; i++)
        {
            PingJiTerms terms = pingJiTermsList[i];
            int hostLvl = i + 1;
            Text title = lvlcellnodelist[i].Find("title").GetComponent<Text>();
            title.text = LgManager.GetHospitalLvlStr(hostLvl);

            //完成時間
            Text finish = lvlcellnodelist[i].Find("finish").GetComponent<Text>();

            // Reached levels show their recorded day, split by GlobaleData.GetTimeInfo into year,
            // month, day and total day for format text 441. Other levels get text 440.
            if (hostLvl <= curHospitalLvl)
            {
                //評級時間 年 月 日
                int day = curHosptialInfo.GetPingJiTime(hostLvl);
                TimeInfo timeInfo = GlobaleData.GetTimeInfo(day);

                finish.text = string.Format(LgManager.GetLgById(441), timeInfo.year, timeInfo.month, timeInfo.day, timeInfo.totalDay);
            }
            else
            {
                finish.text = LgManager.GetLgById(440);
            }

            //某等級條件
            for (int j = 0; j < terms.pingjitermlist.Count; j++)
            {
                // Term j binds to the child term0, term1, … of that level's cell, so each cell
                // needs as many such children as its level has terms.
                Image term_Image = lvlcellnodelist[i].Find("term" + j).GetComponent<Image>();
                bool isfinish = Game.GameDataManager.IsFinishPingJiTerm(terms.pingjitermlist[j]);
                // Every term of a reached level counts as finished, whatever its own check
                // returned.
                if (hostLvl <= curHospitalLvl)
                {
                    isfinish = true;
                }

                Text text = term_Image.transform.Find("text").GetComponent<Text>();

                text.text = terms.pingjitermlist[j].GetDes();

                bool IsCanShow = false;
                // Descriptions are shown only up to one level past the current one. With current
                // level 3, levels 1 to 4 show text and level 5 onward shows dashes.
                if (hostLvl <= curHospitalLvl + 1)
                {
                    IsCanShow = true;
                }
                else
                {
                    text.text = "------";
                }

                // A term is red only when it is both finished and visible, so terms of hidden
                // levels stay grey even if finished.
                if (isfinish && IsCanShow)
                {
                    var sprite = Resources.Load("newui/hollow-1", typeof(Sprite)) as Sprite;
                    term_Image.sprite = sprite;
                    term_Image.color = GlobaleData.GetUIColor(UIColor.UIColor_red);
                }
                else
                {
                    var sprite = Resources.Load("newui/hollow-0", typeof(Sprite)) as Sprite;
                    term_Image.sprite = sprite;
                    term_Image.color = GlobaleData.GetUIColor(UIColor.UIColor_huise);
                }
            }
        }

        // Stays 0 when no level is reached. Otherwise each reached marker overwrites it, so the
        // last reached one in list order wins.
        float linelength = 0;
        for (int i = 0; i < lvlYuanNodelist.Count; i++)
        {
            int hostLvl = i + 1;
            Transform yuanNode = lvlYuanNodelist[i];
            Color col = yuanNode.GetComponent<Image>().color;

            Image shixin = yuanNode.Find("shixin").GetComponent<Image>();

            if (hostLvl <= curHospitalLvl)
            {
                // Reached markers get half alpha on their own image and a red inner image.
                // Unreached markers become fully transparent with a grey inner image.
                col.a = 0.5f;
                yuanNode.GetComponent<Image>().color = col;

                shixin.color = GlobaleData.GetUIColor(UIColor.UIColor_red);

                // Markers below the line's origin have negative y, so negating gives the bar
                // length: a marker at y = -280 makes the bar 280 tall.
                linelength = -yuanNode.GetComponent<RectTransform>().anchoredPosition.y;
            }
            else
            {
                col.a = 0f;
                yuanNode.GetComponent<Image>().color = col;
                shixin.color = GlobaleData.GetUIColor(UIColor.UIColor_huise);
            }
        }

        //显示线条
        Vector2 vec = barnode.sizeDelta;
        vec.y = linelength;
        barnode.sizeDelta = vec;
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    public void UpdateInfo()
    {

    }

    public void BackClick()
    {
        Hide();
    }
}
