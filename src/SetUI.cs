/*
 * Settings panel actions: on show it fills the version and contact text and resets the key field.
 * It checks an entered key, asks through the shared PopBox before going back to the menu or
 * quitting, opens a store page chosen by platform, and opens the save list in save or load mode.
 * BackMain and EndGame act only on button 0 and always return 0, so the confirmation box closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings panel: version, store link, save and load, back to the main menu, and quit.
/// </summary>
public class SetUI : MonoBehaviour ,IUIManager
{
    [SerializeField] private Transform vipnode;
    [SerializeField] private Text versionText;
    [SerializeField]
    private GameObject cdkNode;
    [SerializeField]
    private InputField cdkInputfield;
    [SerializeField] private Text cdkText;
    [SerializeField] private Transform qqNode;
    [SerializeField] private Text qqStrText;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// Unlike RemoveadsUI, this panel stays open on both a valid and a wrong key; only the message
    /// differs.
    /// </summary>
    public void CDKSureClick()
    {
        // Same check as RemoveadsUI.BtnClickEvent: an empty field does nothing.
        if (cdkInputfield.text == string.Empty)
        {
            return;
        }

        int keyindex = Game.GameDataManager.ChengJiuM.GetKeyIndex();
        string str = cdkInputfield.text;

        // The text is checked against the current key index from ChengJiuM; a valid key is stored
        // through UpdateCDKey.
        if (GlobaleData.IsVaildCDK(keyindex, str))
        {
            Game.GameDataManager.ChengJiuM.UpdateCDKey(str);
            Game.Instance.LogTextUI.Show("激活成功！", LogType.LogType_good);
        }
        else
        {
            Game.Instance.LogTextUI.Show("激活码错误！", LogType.LogType_error);
        }
    }
    /// <summary>
    /// Only hides the panel; every widget comes from a serialized field.
    /// </summary>
    public void Init()
    {
        Hide();
    }



    public void VipClick()
    {

    }

    public void Show()
    {
        this.gameObject.SetActive(true);
         transform.SetAsLastSibling();
         versionText.text = GlobaleData.GetGameVersion(); 
         // The key field and its label are reset on every show, so a half-typed key does not carry
         // over.
         cdkInputfield.text = string.Empty;
         cdkText.text = "input key";
         qqStrText.text = string.Format(LgManager.GetLgById(457), GlobaleData.GetQQString());

        // The VIP node is always hidden on show.
        vipnode.gameObject.SetActive(false);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }
    public void BackMainClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        // Both confirmation texts use format 161, filled with 159 here and with 160 in
        // EndGameClick.
        info.des = string.Format(LgManager.GetLgById(161), LgManager.GetLgById(159));
        info.title = LgManager.GetLgById(64);
        info.btnTitle[0] = LgManager.GetLgById(34);
        // Leaves the third button empty so it stays hidden.
        info.btnTitle[2] = string.Empty;
        info.isShowClose = true;
        info.onClickEvent = BackMain;

        Game.Instance.PopBox.Show(info, 0);
    }

    public void EndGameClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.des = string.Format(LgManager.GetLgById(161), LgManager.GetLgById(160));
        info.title = LgManager.GetLgById(64);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isShowClose = true;
        info.onClickEvent = EndGame;

        Game.Instance.PopBox.Show(info, 0);
    }

    public int BackMain(int type)
    {
        if (type == 0)
        {
            // The game is saved before leaving, both for going back to the main menu and for
            // quitting.
            Game.GameDataManager.SaveGame();
            Game.Instance.BackToMainUI();
        }

        return 0;
    }

    public int EndGame(int type)
    {
        if (type == 0)
        {
            Game.GameDataManager.SaveGame();
            GlobaleData.QuitGame();
        }

        return 0;
    }

    public void VersionCLick()
    {
        // Default link for platforms not listed below.
        string url = "https://www.taptap.com/app/YOUR_TAPTAP_APP_ID";

        // Platforms with no case keep the default link, and the PC case sets the same link as the
        // default.
        switch (Game.Instance.PlatformType)
        {
            case MyPlatformType.Platform_Ios:
            {
                // The iOS link depends on whether ads have been removed.
                if (Game.GameDataManager.ChengJiuM.IsRemoveAds())
                {
                    url = "https://apps.apple.com/app/idYOUR_IOS_NOADS_APP_ID";
                }else
                {
                   url = "https://apps.apple.com/app/idYOUR_IOS_APP_ID";
                }
                break;
            }
            case MyPlatformType.Platform_Pc:
            {
                url = "https://www.taptap.com/app/YOUR_TAPTAP_APP_ID";
                break;
            }
            case MyPlatformType.Platform_haouyou:
            {
               url = "https://www.3839.com/a/YOUR_3839_APP_ID.htm";
                break;
            }
            case MyPlatformType.Platform_4399:
                {
                    url = "https://www.taptap.com/app/YOUR_4399_TAPTAP_APP_ID";
                    break;
                }
        }


        Application.OpenURL(url);
    }

    public void SaveGameClick()
    {
        // This panel is not hidden first; SaveFileUI moves itself to the last sibling when shown.
        Game.Instance.SaveFileUI.Show(SaveType.saveFile);
    }

    public void LoadGameClick()
    {
        Game.Instance.SaveFileUI.Show(SaveType.fetchFile);
    }

    public void JiaSuClick()
    {
        Game.Instance.JiaSuSet.Show();
    }
}
