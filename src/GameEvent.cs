using UnityEngine;
using System.Xml;

/// <summary>
/// Base of the game's events. An event waits in GameEventManager until its begin day (a totalDay)
/// and then runs Update on each pass until it sets IsDone. Save writes one element with the
/// integer type attribute that GameEventManager.Open reads, plus begin day, priority and done flag.
/// </summary>
public class GameEvent
{
    //开始的日期（totalDay）
    private int beginTime = 0;

    public GameEvent()
    {
        Priority = EventPriority.low;
        IsDone = false;
    }

    public GameEvent(int beginTime)
        : this()
    {
        this.beginTime = beginTime;
    }

    public GameEventType EventType
    {
        get;
        protected set;
    }

    public EventPriority Priority
    {
        get;
        protected set;
    }

    public bool IsDone
    {
        get;
        protected set;
    }

    /// <summary>
    /// Runs Update once the day has come. A due event that is not done runs again on the next
    /// pass, so an event waiting for a box click keeps firing until it sets IsDone.
    /// </summary>
    public bool Step(int day)
    {
        if (day < beginTime)
        {
            return false;
        }
        return Update(day);
    }

    //事件处理：返回 true 表示已处理（暂停当天），false 表示继续检查下一个事件
    public virtual bool Update(int day)
    {
        return true;
    }

    public string Save()
    {
        string xml = string.Format("<gameevent type=\"{0}\" begintime=\"{1}\" priority=\"{2}\" isdone=\"{3}\" />",
            (int)EventType, beginTime, (int)Priority, IsDone ? 1 : 0);
        return xml;
    }

    public void Open(XmlElement dataelm)
    {
        EventType = (GameEventType)int.Parse(dataelm.GetAttribute("type"));
        beginTime = int.Parse(dataelm.GetAttribute("begintime"));
        Priority = (EventPriority)int.Parse(dataelm.GetAttribute("priority"));
        IsDone = int.Parse(dataelm.GetAttribute("isdone")) == 1;
    }
}
