/*
 * Shows a short message: Show(des, type) sets the text and color, brings the panel to the front,
 * and hides it again after 2.5 seconds through a DOTween sequence with a fixed id. Init must run
 * first, because it looks up the "des" Text that Show writes to.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 日志信息界面
/// </summary>
public class LogTextUI : MonoBehaviour, IUIManager
{
    /// <summary>
    /// 描述文字
    /// </summary>
    private Text desText;

    /// <summary>
    /// 是否显示
    /// </summary>
    /// <returns></returns>
    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }

    /// <summary>
    /// 默认
    /// </summary>
    public void Init()
    {
        desText = this.transform.Find("des").GetComponent<Text>();
        Hide();
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show(string des,LogType type = LogType.LogType_normal)
    {
        desText.text = des;
        // Only LogType_normal uses UIColor_baise. Every other type, LogType_good included, is
        // shown in UIColor_red.
        if (type== LogType.LogType_normal)
        {
            desText.color = GlobaleData.GetUIColor(UIColor.UIColor_baise);
        }
        else
        {
            desText.color = GlobaleData.GetUIColor(UIColor.UIColor_red);
        }
        Show();
        string tweenId = "showId";
        // Killing the earlier sequence with the same id restarts the timer, so a newer message
        // gets its full 2.5 seconds and is not hidden early.
        DOTween.Kill(tweenId);
        Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(2.5f);
        mySequence.AppendCallback(() =>
        {
            Hide();
        });
        mySequence.SetId<Sequence>(tweenId);
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
