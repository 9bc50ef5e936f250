/*
 * A help panel. Init fills the tips line from a localized format string that includes a contact
 * string, then hides the panel. Show(string) sets the body text before showing the panel on top of
 * its siblings.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 帮助界面
/// </summary>
public class HelpUI : MonoBehaviour,IUIManager {

    [SerializeField]
    private Text desText;
    [SerializeField]
    private Text tipsText;

    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    public void Init()
    {
        tipsText.text = string.Format(LgManager.GetLgById(433), GlobaleData.GetQQString());
        this.Hide();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }

    public void Show(string strdes)
    {
        desText.text = strdes;
        this.Show();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        this.Hide();
    }

}
