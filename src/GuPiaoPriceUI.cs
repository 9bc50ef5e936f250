/*
 * Draws a line chart of each entry's price history inside a scrolling list. Init wires the list's
 * update callback to OnUpdateCellInfo and then hides the panel, so it must run before Show(List)
 * passes data to the list. For each cell it shows, the list calls OnUpdateCellInfo, which reads
 * the entry's history and works out the vertical axis bounds. It then builds the date and percent
 * labels and passes the points, with buy and sell flags, to the chart component.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class GuPiaoPriceUI : MonoBehaviour,IUIManager {

    [SerializeField]
    private Image bgnode;
    [SerializeField]
    private Image topnode;
    [SerializeField]
    private Image downnode;

    private ScroViewList dateScroList;

    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    public void Init()
    {
        dateScroList = transform.Find("list").GetComponent<ScroViewList>();
        dateScroList.InitInfo();
        dateScroList.onUpdateDelegate = OnUpdateCellInfo;
        dateScroList.onClickDelegate = DateCellClick;
        this.Hide();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        // Moving the panel to last sibling draws it above the other UI under the same parent.
        this.transform.SetAsLastSibling();
    }

    public void Show(List<CellDataInfo> showlist)
    {
        for (int i = 0; i < showlist.Count; i++)
        {
            GuPiaoCellInfo info = (GuPiaoCellInfo)showlist[i];


        }
        this.dateScroList.UpdateShow(showlist, true);
        this.Show();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        GuPiaoCellInfo info = (GuPiaoCellInfo)dataInfo;
        Text titleText = cell.transform.Find("title").GetComponent<Text>();
        titleText.text = string.Format(LgManager.GetLgById(417), info.GetName());

        // These starting bounds make sure the first sample replaces both of them.
        float minvalue = 99999f;
        float maxvalue = -1f;
        List<GuPiaoPriceInfo> datalist = new List<GuPiaoPriceInfo>();
        info.GetHistorydatalist(datalist);

        string log = info.GetName() + ":";
        for (int i = 0; i < datalist.Count; i++)
        {
            log = string.Format("{0} <{1},{2}%>", log, datalist[i].day, datalist[i].value);
        }
        Debug.Log(log);

        // An empty history gets one placeholder point at day 1 with value 0, so datalist[0] below
        // exists and the chart still has one point.
        if(datalist.Count == 0)
        {
            Debug.Log(info.GetName() + "datalist == 0 ");
            datalist.Add(new GuPiaoPriceInfo(1, 0f));
        }

        int startday = datalist[0].day;
        List<int> buylist = new List<int>();
        List<int> selllist = new List<int>();

        // Each point's x is the sample's position in the list, not its day number, so gaps between
        // days are not spread out on the x axis.
        Vector2[] vlist = new Vector2[datalist.Count];
        for (int i = 0; i < datalist.Count; i++)
        {
            float cur = datalist[i].value;
            if (cur < minvalue)
            {
                minvalue = cur;
            }
            if(maxvalue < cur)
            {
                maxvalue = cur;
            }
            Vector2 v = new Vector2();
            v.x = i;
            v.y = cur;
            vlist[i] = v;
            // buylist and selllist hold 1 or 0 for each point and line up with vlist by index.
            buylist.Add(datalist[i].isbuy ? 1 : 0);
            selllist.Add(datalist[i].issell ? 1 : 0);
        }

        // A spread under 10 is widened by 20 on each side so a flat line does not sit on one edge.
        // For example, min 50 and max 55 become 30 and 75.
        if (Mathf.Abs(maxvalue - minvalue) < 10f)
        {
            maxvalue += 20f;
            minvalue -= 20f;
        }

        LineChatChaoGu linechat = cell.transform.Find("linechat").GetComponent<LineChatChaoGu>();
        // The axis adds another 20 of padding and rounds down to a multiple of 5. With 30 and 75,
        // (30-20)/5 = 2 gives 10, and (75+20)/5 = 19 gives 95.
        float axleMinValue = Mathf.Floor((minvalue - 20)/ 5f) * 5;
        float axleMaxValue = Mathf.Floor((maxvalue + 20)/ 5f) * 5;

        linechat.axleMinValue.y = axleMinValue;
        linechat.axleMaxValue.y = axleMaxValue;

        // If the bounds end up inverted, the axis falls back to 1..100.
        if (maxvalue < minvalue)
        {
            axleMinValue = 1f;
            axleMaxValue = 100f;
            linechat.axleMinValue.y = axleMinValue;
            linechat.axleMaxValue.y = axleMaxValue;
        }

        int count = 5;
        List<string> timelist = new List<string>();
        // Six date labels, 20 days apart, start at the first sample's day and are shown as
        // two-digit month and day.
        for (int i = 0; i < 6; i++)
        {
            TimeInfo timeInfo = GlobaleData.GetTimeInfo(startday + i * 20);
            timelist.Add(string.Format("{0}-{1}", timeInfo.month.ToString("D2"), timeInfo.day.ToString("D2")));
        }
        List<string> titlelist = new List<string>();
        for(int i = 0;i < count;i++)
        {
            // Five evenly spaced labels are truncated to int. For 10..95 the step is 85/4 = 21.25,
            // giving 10, 31, 52, 73 and 95.
            float curvalue = axleMinValue + i * (axleMaxValue - axleMinValue) / (count - 1);
            int showvalue = (int)curvalue;
            titlelist.Add(string.Format("{0}%", showvalue));
        }
        linechat.UpdateTitle(timelist, titlelist);
        linechat.Clear();
        linechat.AddDatas(vlist, buylist, selllist);
    }

    private void DateCellClick(CellDataInfo dateInfo,int type)
    {
        
    }


    public void BackClick()
    {
        Hide();
    }

}
