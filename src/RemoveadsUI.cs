/*
 * Panel for entering a code. Show displays a key string from ChengJiuM. Any button other than 0
 * closes the panel. Button 0 with text checks the input against ChengJiuM's key index using
 * GlobaleData.IsVaildCDK. A valid code is stored through UpdateCDKey, and either result is
 * reported through LogTextUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveadsUI : MonoBehaviour, IUIManager
{
    private Text keyText;
    private InputField inputfield;
    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        Transform windowNode = transform.Find("plane").transform;
        keyText = windowNode.Find("key").GetComponent<Text>();

        Transform inputNode = windowNode.Find("inputNode").transform;

        inputfield = inputNode.Find("InputField").GetComponent<InputField>();

        Transform buttonNodelist = windowNode.Find("btnlist").transform;
        Hide();
    }


    private void UdpateInfo()
    {
        string str = Game.GameDataManager.ChengJiuM.GetKeyStr();
        keyText.text = str;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        // Refreshes the key text on each Show, after the panel is activated.
        UdpateInfo();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void Start()
    {

    }

    //点击按钮
    public void BtnClickEvent(int nType)
    {
        if (nType != 0)
        {
            Hide();
            return;
        }

        // Empty input leaves the panel open and shows no message.
        if (nType == 0 && inputfield.text == string.Empty)
        {
            return;
        }

        // Stays 0 on success so the panel hides. A rejected code sets it to -1, which keeps the
        // panel open for another try.
        int type = 0;

        int keyindex = Game.GameDataManager.ChengJiuM.GetKeyIndex();
        string str = inputfield.text;

        bool IsValid = GlobaleData.IsVaildCDK(keyindex, str);
        if (IsValid)
        {
            Game.GameDataManager.ChengJiuM.UpdateCDKey(str);
            Game.Instance.LogTextUI.Show("激活成功！", LogType.LogType_good);
        }
        else
        {
            type = -1;
            Game.Instance.LogTextUI.Show("激活码错误！", LogType.LogType_error);
        }


        if (type == 0)
        {
            Hide();
        }
    }
}
