/*
 * Lists the save slots in a scroll list, builds each slot's data from the file headers, draws each
 * cell, and sends clicks to the unlock, delete, save or load flows through the shared PopBox. Init
 * must run first, because it sets the scroll list and attaches this class's cell callbacks to it.
 * Show(SaveType) sets savetype, which decides whether a confirmed click saves or loads. Each click
 * stores its slot in curFileInfo, and the PopBox callbacks read that field later, after the box
 * has closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Save and load slot list. Slot 0 is the autosave, and one locked slot is added after the used
/// ones until the list reaches 20.
/// </summary>
public class SaveFileUI : MonoBehaviour , IUIManager
{
    /// <summary>
    /// Holds the slot from the most recent click or delete. DelFileBox and BoxCallBack read it
    /// later, so it must be set before any confirmation box opens.
    /// </summary>
    FileInfo curFileInfo;
    /// <summary>
    /// Set only by Show(SaveType); BoxCallBack uses it to choose between SaveFile and LoadGame.
    /// </summary>
    SaveType savetype;

    ScroViewList scroViewList;

    Text titleText;

    public bool IsShowIng()
    {
        return gameObject.activeSelf;
    }

    /// <summary>
    /// Attaches the scroll list's callbacks to this class, so each cell refresh goes through
    /// OnUpdateCellInfo and each cell click goes through OnClickCell.
    /// </summary>
    public void Init()
    {
        titleText = transform.Find("title").GetComponent<Text>();

        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();

        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = OnClickCell;

        Hide();
    }

    /// <summary>
    /// Click type 2 unlocks a slot, 1 deletes it, and anything else saves or loads it.
    /// </summary>
    private void OnClickCell(CellDataInfo data, int type)
    {
        // The cast assumes every entry is a FileInfo, and FileInfo is the only type InitDataList
        // adds to the list.
        SaveFetchBox((FileInfo)data, type);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        FileInfo fileInfo = (FileInfo)dataInfo;

        Text cell_Text1 = cell.transform.Find("text1").GetComponent<Text>();
        Text cell_Text2 = cell.transform.Find("text2").GetComponent<Text>();

        Image cell_image = cell.transform.Find("Image").GetComponent<Image>();
        Text cell_image_text = cell_image.transform.Find("biaoji").GetComponent<Text>();

        Transform cell_new = cell.transform.Find("new");

        // Both texts are cleared first, so an empty slot ends up blank and only the filled branch
        // below writes them.
        cell_Text1.text = string.Empty;
        cell_Text2.text = string.Empty;

        Button delBtn = cell.transform.Find("del").GetComponent<Button>();

        // Empty slots keep their text blank but still show their index and lock state.
        if (fileInfo.IsNull == false)
        {
            string str = LgManager.GetLgById(46);

            string hptialname  = LgManager.GetHosptialName(fileInfo.name);
            // Rich-text size tag, so the hospital name draws larger than the three lines below it.
            hptialname = string.Format("<size=30>{0}</size>", hptialname);
            string moneyStr = LgManager.GetKeyValue(19, GlobaleData.MoneySplit(fileInfo.money));
            string hptiallvl  = LgManager.GetKeyValue(21, LgManager.GetHospitalLvlStr(fileInfo.lvl));

            TimeInfo timeInfo = GlobaleData.GetTimeInfo(fileInfo.day);

            // In-game date built from fileInfo.day; fileInfo.time is shown under it as its own
            // line.
            string hospitaltime = string.Format(LgManager.GetLgById(7), timeInfo.year, timeInfo.month, timeInfo.day, timeInfo.totalDay);

            string timestr = string.Format(str, LgManager.GetLgById(107), hospitaltime);
            string shengwangStr = string.Format(str,LgManager.GetLgById(112),fileInfo.shengwang);


            string timeslog = fileInfo.time;

            cell_Text1.text = string.Format("{0}\n{1}\n{2}\n{3}", hptialname, moneyStr , shengwangStr ,hptiallvl);
            cell_Text2.text = string.Format("{0}\n{1}", hospitaltime , timeslog);
      
        }//end if

        //如果index == 0 显示auto
        if(fileInfo.Index == 0)
        {
             cell_image_text.text = "Auto";
        }
        else
        {
            // Numbered slots show their index, so slot 3 reads "3".
            cell_image_text.text = fileInfo.Index.ToString();
        }

        cell_new.gameObject.SetActive(fileInfo.isNew);

        Transform lockimg = cell.transform.Find("unlock");

        // The lock overlay shows only when isUnLock is false, and InitDataList sets that only on
        // the extra trailing slot.
        lockimg.gameObject.SetActive(!fileInfo.isUnLock);
    }


    private void DelFile()
    {
         // Finds the clicked cell from the selected UI object; this relies on the delete button
         // being a direct child of the cell.
         GameObject currentUI = EventSystem.current.currentSelectedGameObject; 
         ScroViewCell cell = currentUI.transform.parent.GetComponent<ScroViewCell>();

         FileInfo fileInfo = (FileInfo)cell.CellData;

         // Taken from the cell whose delete button was pressed, so DelFileBox deletes that slot
         // and not the last one clicked.
         curFileInfo = fileInfo;
         if(curFileInfo.IsNull == true)
         {
             return;
         }
            
        // Slot 0 and numbered slots get different messages; the numbered message has the index
        // filled in.
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        if (curFileInfo.Index == 0)
        {
            info.des = LgManager.GetLgById(113);
        }
        else
        {
            info.des = string.Format(LgManager.GetLgById(114), curFileInfo.Index);
        }

        info.title = LgManager.GetLgById(64);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isShowClose = true;
        info.onClickEvent = DelFileBox;

        Game.Instance.PopBox.Show(info, 0);
    }


    /// <summary>
    /// Always returns 0, so the box closes after deleting.
    /// </summary>
    private int DelFileBox(int type)
    {
        if (type == 0)
        {
            // The list is rebuilt at once, so the cells show whatever DeleteFile changed.
            Game.GameDataManager.DeleteFile(curFileInfo.Index);
            UpdateList();
        }
        return 0;
    }

    /// <summary>
    /// Calling this overload directly keeps the mode from the last Show(SaveType) call.
    /// </summary>
    public void Show()
    {
        this.gameObject.SetActive(true);
        UpdateList();
        transform.SetAsLastSibling();
    }

    /// <summary>
    /// The mode is stored before the list is built, and the title switches between two strings
    /// according to it.
    /// </summary>
    public void Show(SaveType type)
    {
        savetype = type;
        if (savetype == SaveType.saveFile)
        {
            titleText.text = LgManager.GetLgById(103);
            Debug.Log("saveFile");
        }
        else
        {
            titleText.text = LgManager.GetLgById(104);
            Debug.Log("fetchFile");
        }

        this.Show();
    }

    //刷新列表
    private void UpdateList()
    {
        // Rebuilds the list from the file headers on every call.
        List<CellDataInfo> list = new List<CellDataInfo>();
        InitDataList(list);
        scroViewList.UpdateShow(list, true);
    }

    /// <summary>
    /// Adds one unlocked entry per slot from 0 to count - 1, marks the newest non-empty slot, then
    /// may add a locked slot. For example, count 3 with timeLong 5, then 9, then an empty slot puts
    /// the new marker on slot 1 and adds locked slot 3, giving four cells.
    /// </summary>
    private void InitDataList(List<CellDataInfo> list)
    {
        FileInfo newestFileInfo = null;

        //最大时间
        //找出最新的一个
        int count = Game.GameDataManager.GetFileCount();
        // With count 19, the locked slot gets index 19 and the list reaches 20.
        int maxCount = 20;
        for (int i = 0; i < count; i++)
        {
            FileInfo fileInfo = new FileInfo();
            fileInfo.Index = i;
            fileInfo.isNew = false;
            fileInfo.isUnLock = true;
            // The IsNull test below is made only after OpenFileHeader has filled this entry.
            Game.GameDataManager.OpenFileHeader(fileInfo);
            list.Add(fileInfo);

            if (fileInfo.IsNull == false)
            {
                if (newestFileInfo == null)
                {
                    newestFileInfo = fileInfo;
                }
                else
                {
                    // The slot with the greatest timeLong gets the "new" marker; empty slots never
                    // do.
                    if (newestFileInfo.timeLong < fileInfo.timeLong)
                    {
                        newestFileInfo = fileInfo;
                    }
                }
            }
        }

        if (newestFileInfo != null && newestFileInfo.IsNull == false)
        {
            newestFileInfo.isNew = true;
        }


        // The extra slot at index count is empty and locked, and clicking it starts the ad unlock.
        // Once there are 20 slots, none is added.
        if (count < maxCount)
        {
            FileInfo nullFileInfo = new FileInfo();
            nullFileInfo.Index = count;
            nullFileInfo.isNew = false;
            nullFileInfo.IsNull = true;
            nullFileInfo.isUnLock = false;
            list.Add(nullFileInfo);
        }
    }


    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();

    }



    /// <summary>
    /// Opens the ad prompt. Button 0 starts the ad through UnlockPopBoxClick; any other result
    /// returns 0 and closes the box, leaving the slot locked.
    /// </summary>
    public void UnlockClick()
    {
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = LgManager.GetLgById(64);
        //观看广告来解锁
        info.des = LgManager.GetLgById(164);
        info.btnTitle[0] = LgManager.GetLgById(34);
        info.isShowClose = true;
        info.onClickEvent = UnlockPopBoxClick;

        Game.Instance.PopBox.Show(info, 0);
    }

    private int UnlockPopBoxClick(int type)
    {
        //观看广告
        if (type == 0)
        {
            PalyAdsInfo palyAdsInfo;
            palyAdsInfo = new PalyAdsInfo();
            palyAdsInfo.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyAdsInfo);
            // Returns 1 so the box stays open while the ad plays; the ad callback hides it.
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// On success this closes the prompt that UnlockPopBoxClick kept open, adds a file, and
    /// rebuilds the list so the cells follow the new file count.
    /// </summary>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        // A slot is added only when the ad plays to the end; any other ad state leaves things
        // unchanged.
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            //广告播放成功后
            Game.GameDataManager.AddFileCount();

            UpdateList();
        }
    }

    public void SaveFetchBox(FileInfo data, int clicktype)
    {
        FileInfo fileinfo = data;

        // Set before the branches, so BoxCallBack acts on this slot whether it is called directly
        // or through the PopBox.
        curFileInfo = data;
        if (clicktype == 2)
        {
            UnlockClick();
            return;
        }

        if (clicktype == 1)
        {
            DelFile();
            return;
        }


        // A non-empty slot gets a confirmation box, and its button 0 reaches BoxCallBack. An empty
        // slot calls BoxCallBack(0) at once, so saving into it needs no prompt and loading from it
        // does nothing.
        if (savetype == SaveType.saveFile)
        {
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            if (curFileInfo.IsNull == false)
            {
                if (curFileInfo.Index == 0)
                {
                     info.des = LgManager.GetLgById(106);
                }
                else
                {
                    info.des = string.Format(LgManager.GetLgById(110), curFileInfo.Index);
                }
                info.title = LgManager.GetLgById(64);
                info.btnTitle[0] = LgManager.GetLgById(243);
                info.isShowClose = true;
                info.onClickEvent = BoxCallBack;

                Game.Instance.PopBox.Show(info, 0);

            }
            else
            {
                //如果是空的直接保存到存档
                BoxCallBack(0);
            }
        }
        else
        {
            if (curFileInfo.IsNull == false)
            {
                PopBoxInfo info = new PopBoxInfo(string.Empty);
                if (curFileInfo.Index == 0)
                {
                    info.des = LgManager.GetLgById(105);
                }
                else
                {
                    info.des = string.Format(LgManager.GetLgById(109), curFileInfo.Index);
                }

                info.title = LgManager.GetLgById(64);
                // Same box as the save branch, but with the load button text and the load messages
                // 105 and 109.
                info.btnTitle[0] = LgManager.GetLgById(242);
                
                info.isShowClose = true;
                info.onClickEvent = BoxCallBack;
                
                Game.Instance.PopBox.Show(info, 0);
            }
            else
            {
                BoxCallBack(0);
            }
        }

    }

    //弹出确认框按钮
    private int BoxCallBack(int nType)
    {
        if (nType == 0)
        {
            if (savetype == SaveType.saveFile)
            {
                // Saving into slot 0 overwrites the autosave once confirmed.
                Game.GameDataManager.SaveFile(curFileInfo.Index);
                UpdateList();
            }
            else
            {
                // Loading an empty slot does nothing, and the list stays open.
                if (curFileInfo.IsNull == false)
                {
                    Hide();
                    Game.Instance.LoadGame(curFileInfo.Index);
                }
                else
                {
                    //空的不读取
                }

            }
        }

        // Always 0, so any confirmation box that led here closes.
        return 0;
    }
}
