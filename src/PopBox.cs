/*
 * A reusable dialog. Callers fill a PopBoxInfo and pass it to Show(PopBoxInfo), which stores it
 * and sets the title, description, up to three buttons, the money line, the close button and the
 * number picker to match. Button presses go to BtnClickEvent, which asks the caller's delegate for
 * a result and hides the box when it returns 0. The number picker keeps the slider, the input
 * field and curNum in step, and reports each change through onNumClickEvent. Init must run before
 * Show so the child widgets are found.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


//弹框ui
public struct PopBoxInfo
{
    public string title;
    public string des;
    /// <summary>
    /// Static and shared by all instances. It sizes both btnTitle and funcBtn, and Init expects
    /// buttons named 0 to btnSize - 1.
    /// </summary>
    public static int btnSize = 3;
    public string[] btnTitle;

    public PopBoxDelegate onClickEvent;

    public bool isShowMoney;
    public bool isShowClose;

    //显示选择数量的节点
    public bool IsShowNumBtn;
    public long curNum;
    public long minNum;
    public long maxNum;

    public PopBoxSliderDelegate onNumClickEvent;


    /// <summary>
    /// Sets every field. Description and button titles start empty, which hides those buttons.
    /// Money, close button and number picker start off, and the picker range is 1 to 199, starting
    /// at 1.
    /// </summary>
    public PopBoxInfo(string _title)
    {
        title = _title;
        des = string.Empty;
        btnTitle = new string[btnSize];
        for (int i = 0; i < btnSize; i++)
        {
            btnTitle[i] = string.Empty;
        }
        onClickEvent = null;
        isShowMoney = false;
        IsShowNumBtn = false;
        minNum = 1;
        curNum = minNum;
        maxNum = 199;
        onNumClickEvent = null;
        isShowClose = false;
    }


}


public class PopBox : MonoBehaviour, IUIManager
{
    private Text titletext;
    private Text destext;
    private Button[] funcBtn = new Button[PopBoxInfo.btnSize];

    private Text moneyText;
    private Transform numNode;
    private InputField inputfield;
    private Slider numslider;

    /// <summary>
    /// Holds a copy of the caller's struct, so later changes to curNum or des change this copy and
    /// not the caller's value.
    /// </summary>
    private PopBoxInfo popBoxInfo;

    private Button pochan;
    [SerializeField] private Button closebtn;

    public void Init()
    {
        Transform windowNode = transform.Find("plane").transform;

        titletext = windowNode.Find("title").GetComponent<Text>();
        destext = windowNode.Find("des").GetComponent<Text>();

        Transform buttonNodelist = windowNode.Find("btnlist").transform;

        for (int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            funcBtn[i] = buttonNodelist.Find(i.ToString()).GetComponent<Button>();
        }

        moneyText = windowNode.Find("money").GetComponent<Text>();

        numNode = windowNode.Find("numnode").transform;

        inputfield = numNode.Find("Inputnum").GetComponent<InputField>();
        numslider = numNode.Find("Slider").GetComponent<Slider>();

        pochan = windowNode.Find("pochan").GetComponent<Button>();

        Hide();
    }

    //更新描述
    private void UpdateDesText(string strDes)
    {
        destext.text = popBoxInfo.des;
    }

    //结束填写数量
    public void EndInputNumEvent()
    {
        // Empty input becomes 0, negative input is raised to 0, and values above maxNum drop to
        // it: typing 500 with maxNum 199 gives 199. Text that is not a number makes long.Parse
        // throw.
        long num = 0;
        if (inputfield.text != string.Empty)
        {
            num = long.Parse(inputfield.text);
        }

        if (num < 0)
        {
            num = 0;
        }
        if (popBoxInfo.maxNum < num)
        {
            num = popBoxInfo.maxNum;
        }

        inputfield.text = num.ToString();

        // Setting the slider also clamps the value to its minValue. OnSliderValueChange then reads
        // the slider back, so curNum and the field end up with the slider's value.
        numslider.value = num;
        //更新数字信息
        OnSliderValueChange(num);
    }

    //跟新描述
    public void UpdateDes(string strDes)
    {
        popBoxInfo.des = strDes;
        UpdateDesText(strDes);
    }


    //更新数量 
    private void UpdateNum()
    {
        inputfield.text = popBoxInfo.curNum.ToString();
    }

    //获取当前数量
    public long GetCurNum()
    {
        return popBoxInfo.curNum;
    }

    public bool IsShowIng()
    {
        return this.gameObject.activeSelf;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);

    }

    //点击按钮
    public void BtnClickEvent(int nType)
    {
        // With no delegate the result stays 0 and the box closes. A delegate returns nonzero to
        // keep the box open.
        int result = 0;
        if (popBoxInfo.onClickEvent != null)
        {
            result = popBoxInfo.onClickEvent(nType);
        }

        if (result == 0)
        {
            Hide();
        }

    }

    public void OnSliderValueChange(float value)
    {
        // Reads the slider, not the argument, so slider events and EndInputNumEvent both end at
        // the slider's clamped value, cut down to a whole number.
        popBoxInfo.curNum = (long)numslider.value;
        UpdateNum();

        if (popBoxInfo.onNumClickEvent != null)
        {
            popBoxInfo.onNumClickEvent(popBoxInfo.curNum);
        }
    }


    public void Show(PopBoxInfo info, int v = 0)
    {
        // An empty title falls back to text id 64.
        if (info.title == string.Empty)
        {
            info.title = LgManager.GetLgById(64);
        }

        popBoxInfo = info;

        titletext.text = info.title;
        UpdateDesText(info.des);

        for (int i = 0; i < PopBoxInfo.btnSize; i++)
        {
            Button btn = funcBtn[i];
            Text btn_Text = btn.transform.Find("Text").GetComponent<Text>();

            // An empty title hides its button, so a box can show any subset of the three buttons.
            if (info.btnTitle[i] == string.Empty)
            {
                btn.gameObject.SetActive(false);
            }
            else
            {
                btn.gameObject.SetActive(true);
                btn_Text.text = info.btnTitle[i];

            }
        }

        moneyText.gameObject.SetActive(info.isShowMoney);

        if (info.isShowMoney)
        {
            string str = LgManager.GetLgById(46);
            // Format text 46 gets text 19 and the hospital money, passed through
            // GlobaleData.MoneySplit.
            moneyText.text = string.Format(str, LgManager.GetLgById(19), GlobaleData.MoneySplit(Game.GameDataManager.HosptialMoney.ToString()));
        }

        closebtn.gameObject.SetActive(info.isShowClose);

        //选择数量子节点
        numNode.gameObject.SetActive(info.IsShowNumBtn);
        if (info.IsShowNumBtn)
        {
            numslider.minValue = info.minNum;
            numslider.maxValue = info.maxNum;
            // Min and max are set before the value, so the value is clamped to the new range and
            // not to the previous one.
            numslider.value = info.curNum;
            UpdateNum();
        }

        // Hidden on each Show, so ShowPoChan must be called after Show for the button to appear.
        pochan.gameObject.SetActive(false);

        Show();
    }

    public void ShowPoChan()
    {
        pochan.gameObject.SetActive(true);
    }

    public void PoChanClick()
    {
        Game.Instance.PoChanUI.Show();
    }
}
