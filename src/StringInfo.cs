using UnityEngine;

/// <summary>
/// One row of three texts for a list (the monthly settlement screen); a row left unset stays empty.
/// </summary>
public class StringInfo : CellDataInfo
{
    public string str1 = string.Empty;
    public string str2 = string.Empty;
    public string str3 = string.Empty;

    public StringInfo()
    {
    }
}
