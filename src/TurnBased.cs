using UnityEngine;

public class TurnBased : MonoBehaviour, IGameManager
{
    float curStep = 0;
    float pauseStep = 0;
    /// <summary>
    /// A day passes each time the accumulated speed*0.01 per frame reaches 0.4. At speed 1 that is
    /// about every 40 frames.
    /// </summary>
    float stepTime = 0.4f;
    bool isPause = true;


    #region IGameManager
    public bool IsPause
    {
        get
        {
            return isPause;
        }

        set
        {
            isPause = value;
            // PauseDay is called on every set, whichever value is given.
            Game.Instance.PauseDay();
        }
    }

    public void Reset()
    {
        curStep = 0;
        pauseStep = 0;
    }

    public void NextDay()
    {
        curStep = 0;
    }

    public void InitInfo()
    {
        Reset();
    }
    #endregion

    private bool GameEventUpdate()
    {
        // While any of these panels is shown, or an event is pending, the step is held. curStep
        // stays full, so the day advances on the first free frame.
        if (Game.Instance.PopBox.IsShowIng() ||
            Game.Instance.ChengJiuUI.IsShowIng() ||
            Game.Instance.XuanChuanUI.IsShowIng() ||
            Game.Instance.InputUI.IsShowIng() ||
            Game.Instance.KeShiDetailUI.IsShowIng() ||
            Game.Instance.MonthSettleUI.IsShowIng() ||
            Game.Instance.PayOffbox.IsShowIng() ||
            Game.Instance.PeopleListUI.IsShowIng() ||
            Game.Instance.PingJiUI.IsShowIng() ||
            Game.Instance.PoChanUI.IsShowIng() ||
            Game.Instance.RemoveadsUI.IsShowIng() ||
            Game.Instance.SaveFileUI.IsShowIng() ||
            Game.Instance.SetUI.IsShowIng() ||
            Game.Instance.MoreFunUI.IsShowIng() ||
            Game.Instance.ParkLotUI.IsShowIng() ||
            Game.Instance.CanTeenUI.IsShowIng() ||
            Game.Instance.FenYuanUI.IsShowIng() ||
            Game.Instance.ChaoGuUI.IsShowIng() ||
            Game.Instance.CaiPuUI.IsShowIng() ||
            Game.Instance.XuanChuanUI.IsShowIng() ||
            Game.Instance.SignInUI.IsShowIng() ||
            Game.Instance.JiaSuSet.IsShowIng() ||
            Game.Instance.ZhaoPinSetUI.IsShowIng() ||
            Game.Instance.FuPinUi.IsShowIng())
        {
            return true;
        }
        GameEventManager geventm = Game.GameDataManager.GameEventM;
        return geventm.UpdateEvent(Game.GameDataManager.Day);
    }


    private int GetSpeed()
    {
        return Game.GameDataManager.HospitalInfo().GetSpeed();
    }


    private void Update()
    {
        if (IsPause)
        {
            pauseStep += GetSpeed() * 0.01f;
            if (pauseStep >= stepTime)
            {
                Game.Instance.PauseDay();
                pauseStep = 0;
            }
        }
        else
        {
            curStep += GetSpeed() * 0.01f;
            if (curStep >= stepTime)
            {
                if (GameEventUpdate())
                {
                    return;
                }
                // From hospital level 2, a flag on ChengJiuM stops the turn loop and shows a box
                // whose button quits the game.
                if (Game.GameDataManager.HospitalLvl >= 2)
                {
                    if (Game.GameDataManager.ChengJiuM.IsPirate)
                    {
                        IsPause = true;
                        PopBoxInfo info = new PopBoxInfo(string.Empty);
                        info.des = LgManager.GetLgById(470);
                        info.title = LgManager.GetLgById(469);
                        info.btnTitle[0] = LgManager.GetLgById(471);
                        info.onClickEvent = Testtisi;
                        Game.Instance.PopBox.Show(info);
                        return;
                    }
                }

                // curStep is not reset here. NextDay does that, so the daily settlement repeats
                // every frame until NextDay is called.
                DailySettlement();
            }
        }
    }

    int Testtisi(int type)
    {
        Game.Instance.SetUI.VersionCLick();
        GlobaleData.QuitGame();
        return 0;
    }

    //每日结算
    private void DailySettlement()
    {
        //自动保存
        if (Game.GameDataManager.GetTimeInfo().day == 1)
        {
            Game.GameDataManager.SaveFile(0);
        }

        GameEventManager geventm = Game.GameDataManager.GameEventM;
        geventm.AddDailySettlementEvent();
    }
}
