/*
 * Dialog that Init sets up once from the children under plane, labelling its two buttons with text
 * ids 153 and 154, and then hides. Show fills the title, and a message formatted from the hospital
 * name and the current game year, month and day, then activates the panel. It is moved to last
 * sibling so it draws above the other UI under the same parent. One button handler returns to the
 * main UI through Game.Instance; the other only hides the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PoChanUI : MonoBehaviour, IUIManager
{

    private Text titleText;
    private Text contextText;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    public void Init()
    {
        Transform windowNode = transform.Find("plane").transform;

        titleText = windowNode.Find("title").GetComponent<Text>();
        contextText = windowNode.Find("des").GetComponent<Text>();


        Transform buttonNodelist = windowNode.Find("btnlist").transform;

        Text btn0 = buttonNodelist.Find("0").Find("Text").GetComponent<Text>();
        btn0.text = LgManager.GetLgById(153);
        Text btn1 = buttonNodelist.Find("1").Find("Text").GetComponent<Text>();
        btn1.text = LgManager.GetLgById(154);
        Hide();
    }

    public void Show()
    {
         titleText.text = LgManager.GetLgById(151);

         string name = Game.GameDataManager.GetHosptailName();
         TimeInfo timeInfo = Game.GameDataManager.GetTimeInfo();

         string str = string.Format(LgManager.GetLgById(152),name, timeInfo.year, timeInfo.month, timeInfo.day);

         contextText.text = str;
        
        this.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void PoChangClick()
    {
        Game.Instance.BackToMainUI();
    }

    public void CloseClick()
    {
        Hide();
    }

}
