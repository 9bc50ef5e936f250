/*
 * Settlement pop-up that shows two columns of title/value rows, a result line, an optional money
 * line and a bankruptcy button. Show fills everything from a PopBoxInfo and two lists, stores the
 * info and hides the bankruptcy button; ShowPoChan can reveal it afterwards. Button clicks go
 * through BtnClickEvent to the stored callback, whose return value decides whether the box closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// One settlement row: a title and its value text.
/// </summary>
public struct PayCellInfo
{
    public string strtitle;
    public string strvalue;
    public PayCellInfo(string keystr, string valuestr)
    {
        strtitle = keystr;
        strvalue = valuestr;
    }
}

public class PayOffBox :MonoBehaviour
{
    [SerializeField]
    Text titletext;
    [SerializeField]
    Text moneyText;
    [SerializeField]
    Button pochan;
    [SerializeField]
    Transform leftlistnode;
    [SerializeField]
    Transform rightlistnode;
    [SerializeField]
    Text resultstrText;

    PopBoxInfo popBoxInfo;
    /// <summary>
    /// Filled by Init from children named "0", "1" and so on under plane/btnlist.
    /// </summary>
    Button[] funcBtn = new Button[PopBoxInfo.btnSize];

    public void Init()
    {
        Transform planetrans = this.transform.Find("plane");
        Transform btnlistrans = planetrans.Find("btnlist");
        for (int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            funcBtn[i] = btnlistrans.Find(i.ToString()).GetComponent<Button>();
        }
        Hide();
    }
    public void UpdateMoney()
    {
        string keystr = LgManager.GetLgById(46);
        // Text 46 is the template; text 19 and the hospital money, converted to a string and
        // split, fill it.
        moneyText.text = string.Format(keystr, LgManager.GetLgById(19), GlobaleData.MoneySplit(Game.GameDataManager.HosptialMoney.ToString()));
    }

    public bool IsShowIng()
    {
        return this.gameObject.activeSelf;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// A callback result of 0 hides the box and any other value keeps it open. With no callback the
    /// result stays 0, so the box hides.
    /// </summary>
    public void BtnClickEvent(int nType)
    {
        int nNeedContinue = 0;
        if (popBoxInfo.onClickEvent != null)
        {
            nNeedContinue = popBoxInfo.onClickEvent(nType);
        }

        if (nNeedContinue == 0)
            this.Hide();
    }

    private void UpdateList(Transform rootnode, List<PayCellInfo> celllist)
    {
        // Each column has six fixed slots named "0" to "5". Rows beyond six are not shown, and
        // slots with no row are hidden. Example: 4 rows show slots 0 to 3 and hide 4 and 5.
        int n = 6;
        for (int i = 0; i < n; i++)
        {
            Transform node = rootnode.Find(i.ToString());
            if (i < celllist.Count)
            {
                node.gameObject.SetActive(true);
                Text titleText = node.Find("title").GetComponent<Text>();
                Text valueText = node.Find("value").GetComponent<Text>();
                titleText.text = celllist[i].strtitle;
                valueText.text = celllist[i].strvalue;
            }
            else
            {
                node.gameObject.SetActive(false);
            }
        }
    }
    public void Show(PopBoxInfo info, List<PayCellInfo> leftcelllist, List<PayCellInfo> rightcelllist, string resultstr)
    {
        // An empty title is replaced by default text 64 before it is stored and shown.
        if (info.title == string.Empty)
        {
            info.title = LgManager.GetLgById(64);
        }
        popBoxInfo = info;

        // 标题
        titletext.text = info.title;

        this.UpdateList(leftlistnode, leftcelllist);
        this.UpdateList(rightlistnode, rightcelllist);

        resultstrText.text = resultstr;

        moneyText.gameObject.SetActive(info.isShowMoney);
        if (info.isShowMoney == true)
        {
            this.UpdateMoney();
        }

        // The bankruptcy button is hidden on every Show; call ShowPoChan after Show to display it.
        pochan.gameObject.SetActive(false);

        this.Show();
    }

    public void ShowPoChan()
    {
        pochan.gameObject.SetActive(true);
    }

    public void PoChanClick()
    {
        Game.Instance.PoChanUI.Show();
    }

    public void SetIsZhaZu(bool b)
    {
        // Toggles the third function button. Init must run first, since funcBtn is filled there.
        funcBtn[2].gameObject.SetActive(b);
    }
}
