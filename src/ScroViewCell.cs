using UnityEngine;

/// <summary>
/// One row of a ScroViewList, made from the list's cell prefab. The panel's update delegate writes
/// the row's data into the cell's named children (Text "name", "text1", ...); the prefab's buttons
/// call OnClick with their type.
/// </summary>
public class ScroViewCell : MonoBehaviour
{
    private bool isUse;

    /// <summary>
    /// The list that made this cell.
    /// </summary>
    public ScroViewList Scroviewlist { get; set; }

    /// <summary>
    /// The row's data, set by the list before the update delegate runs.
    /// </summary>
    public CellDataInfo CellData { get; set; }

    /// <summary>
    /// A cell in use shows; a released one is hidden, so it never shows an old row.
    /// </summary>
    public bool IsUse
    {
        get
        {
            return isUse;
        }
        set
        {
            isUse = value;
            gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Button click of the cell; type tells the panel which button it was.
    /// </summary>
    public void OnClick(int type)
    {
        MusicManager.Instance.PlayMusic(SoundType.SoundType_cell);

        // 先取出，第一个回调可能刷新列表并重用此cell
        ScroViewList list = Scroviewlist;
        CellDataInfo data = CellData;
        if (list.onClickDelegate != null)
        {
            list.onClickDelegate(data, type);
        }
        if (list.onClickDelegate2 != null)
        {
            list.onClickDelegate2(this, type);
        }
    }
}
