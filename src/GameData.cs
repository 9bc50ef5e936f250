using UnityEngine;

public static class GameData {
    /// <summary>
    /// 音效Key
    /// </summary>
    /// <returns></returns>
    public static string GetSoundKey()
    {
        return "sound";
    }
    /// <summary>
    /// 获取音效状态
    /// </summary>
    /// <returns></returns>
    public static int GetSoundState()
    {
        // Sound defaults to 1 (on) when no value has been saved yet.
        int state = PlayerPrefs.GetInt(GetSoundKey(), 1);
        return state;
    }
    /// <summary>
    /// 当前主场景的旗帜
    /// </summary>
    /// <returns></returns>
    public static string GetCurIconIdKey()
    {
        return "curIconId";
    }
    public static int GetCurIconId()
    {
        int iconId = PlayerPrefs.GetInt(GetCurIconIdKey(), 0);
        return iconId;
    }
    public static void SetCurIconId(int iconid)
    {
        PlayerPrefs.SetInt(GetCurIconIdKey(), iconid);
    }


    /// <summary>
    /// 背景旗帜的状态
    /// </summary>
    /// <returns></returns>
    public static string GetIconKey(int iconId)
    {
        // One PlayerPrefs key per icon, for example icon 3 is stored under "icon3".
        return "icon" + iconId;
    }
    /// <summary>
    /// 判断图标是否解锁
    /// </summary>
    /// <param name="iconId"></param>
    /// <returns></returns>
    public static int GetBgCellIsUnLock(int iconId)
    {
        int state = PlayerPrefs.GetInt(GetIconKey(iconId), 0);
        // Icons 0 and 1 always count as unlocked, whatever is saved for them.
        if (iconId == 0 || iconId == 1) state = 1;
        return state;
    }
    /// <summary>
    /// 设置图片状态
    /// </summary>
    /// <param name="iconId"></param>
    /// <param name="state"></param>
    public static void SetBgCellIsUnLock(int iconId, int state)
    {
        PlayerPrefs.SetInt(GetIconKey(iconId), state);
    }
    /// <summary>
    /// 设置音效状态
    /// </summary>
    /// <param name="state"></param>
    public static void SetSoundState(int state)
    {

        PlayerPrefs.SetInt(GetSoundKey(), state);
    }
}
