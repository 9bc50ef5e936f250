/*
 * Plain data holder with public fields and properties and no logic; other code reads and fills
 * every value.
 */
using UnityEngine;

public class FileInfo : CellDataInfo
{
    public string name;
    public int lvl;
    public BigInteger2.BigInteger money;

    public long shengwang;
    public int day;
    public string time;
    public long timeLong;
    public bool isNew;
    public bool isUnLock;
	public FileInfo ()
	{
	}

    public int Index
    {
        get;
        set;
    }


    public bool IsNull
    {
        get;
        set;
    }
}
