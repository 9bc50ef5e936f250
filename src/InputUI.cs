/*
 * A modal text-entry dialog. Init caches the title, description and input field, localizes the two
 * button labels, and hides the dialog. Show(string) fills the field and clears clickEvent, so
 * callers assign clickEvent after Show. BtnClickEvent cleans the text and passes the button type
 * and the result to that delegate. The dialog then hides unless the delegate returns nonzero.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputUI :MonoBehaviour,IUIManager {

    private Text titleText;
    private Text contextText;
    private InputField inputfield;

    public InputInfoBoxDelegate clickEvent;

    private string oldStr;

    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    public void Init()
    {
        Transform trans = transform.Find("plane");
        titleText = trans.Find("title").GetComponent<Text>();
        Transform tempTrans = trans.Find("inputNode").transform;
        contextText = tempTrans.Find("des").GetComponent<Text>();
        inputfield = tempTrans.Find("InputField").GetComponent<InputField>();

        Transform btnTrans = trans.Find("btnlist");
        Text btnsure = btnTrans.Find("0").Find("Text").GetComponent<Text>();
        btnsure.text = LgManager.GetLgById(34);
        Text btncancel = btnTrans.Find("1").Find("Text").GetComponent<Text>();
        btncancel.text = LgManager.GetLgById(35);
        this.Hide();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }

    public void Show(string defaultStr)
    {
        oldStr = defaultStr;
        titleText.text = LgManager.GetLgById(157);
        contextText.text = LgManager.GetLgById(158);
        this.clickEvent = null;
        inputfield.text = defaultStr;
        this.Show();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
        // Hide also drops the delegate, so a handler set for one showing is not left attached
        // after the dialog closes.
        this.clickEvent = null;
    }


    void Start()
    {

    }

    /// <summary>
    /// Quote, ampersand and angle-bracket characters become a full-width question mark. The text
    /// then goes through WordFilter with "*" as the replacement, and WordFilter's output is
    /// returned.
    /// </summary>
    private string GetNewStr(string inputStr)
    {
        inputStr = inputStr.Replace("'", "？");
        inputStr = inputStr.Replace("\"", "？");
        inputStr = inputStr.Replace("&", "？");
        inputStr = inputStr.Replace("<", "？");
        inputStr = inputStr.Replace(">", "？");
        string filterStr = string.Empty;
        WordFilter.filter(inputStr, out filterStr, 2, false, false, "*");
        return filterStr;
    }

    // 过滤SQL语句中的无效字符
    public static string FilteSQLStr(string Str)
    {
        // Quotes are removed outright. & is replaced before < and >, so the & inside the inserted
        // "&lt" and "&gt" is not replaced again. The keyword removal is case-sensitive.
        Str = Str.Replace("'", string.Empty);
        Str = Str.Replace("\"", string.Empty);
        Str = Str.Replace("&", "&amp");
        Str = Str.Replace("<", "&lt");
        Str = Str.Replace(">", "&gt");
        Str = Str.Replace("delete", string.Empty);
        Str = Str.Replace("update", string.Empty);
        Str = Str.Replace("insert", string.Empty);
        return Str;
    }


    public void BtnClickEvent(int nType)
    {
        // Button 0 with an empty field does nothing and the dialog stays open.
        if (nType == 0 && this.inputfield.text == string.Empty)
        {
            return;
        }
        string newStr = GetNewStr(inputfield.text);
        // Text that, after filtering, equals the default is reported as type 1, the same type as
        // the second button.
        if (newStr.Equals(oldStr))
        {
            nType = 1;
        }
        int nNeedContinue = 0;
        if (this.clickEvent != null)
        {
            nNeedContinue = this.clickEvent(nType, newStr);
        }
        // With no delegate, nNeedContinue stays 0 and the dialog closes. A handler returns nonzero
        // to keep it open.
        if (nNeedContinue == 0)
        {
            Hide();
        }
    }

    public void RandomName()
    {
        string name = LgManager.RandomStudioName();
        inputfield.text = name;
    }
}
