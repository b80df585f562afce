/*
 * Fills one map point's card with its name, a stamina cost lowered by energy events, a cleared or
 * uncleared marker, and either a beginner timer badge or an event banner. SetData must run first.
 * It merges the given events into one entry per event type from ENERGY to KAIJU_BREAK_GOD, then
 * shows the first entry 0.1 s later through Invoke. Each later StartNextEventTween call steps the
 * banner label through that packed list using the shared eventIndex and wraps back to zero. On a
 * beginner point the wrap replays the beginner badge instead of the banner.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;

public class PointDisp : MonoBehaviour
{
    // 必要なオブジェクト群
    [SerializeField] private UILabel nameLabel;
    [SerializeField] private UILabel stNumlabel;
    /// <summary>
    /// Index 0 is shown while the point is uncleared and index 1 once it is cleared, so the array
    /// needs at least two entries.
    /// </summary>
    [SerializeField] private GameObject[] pointStatus;
    [SerializeField] private GameObject eventObj;
    [SerializeField] private TweenRotation eventTween;
    public UILabel eventLabel;

    // ビギナーイベント用のオブジェクト
    public GameObject beginnerEventObj;
    public TweenRotation beginnerEventTween;
    public UILabel beginnerTimeLabel;  

    // パック後のイベント情報
    private List<PointEventMaster> events;
    /// <summary>
    /// Position of the next packed entry that SetNextEventTitle will show; SetData sets it back to
    /// 0.
    /// </summary>
    private int eventIndex = 0;

    //ビギナーイベントか否か
    private bool isBeginner;

    public void Start()
    {   
    }
     
    public void Update()
    {
    }

    // データを設定
    public void SetData(PointMaster pointMaster, PointEventMaster[] eventMaster, bool isCleared, string beginnerTime)
    {
        // エネルギーイベントを検索
        var energyEvents = (eventMaster ?? new PointEventMaster[0]).Where(x => x.EventType == 1).ToList();
        // st計算
        float st = pointMaster.St;
        // Each event with EventType 1 lowers what is left of the cost by its Param percent, so
        // Params 20 and 10 give 1 × 0.8 × 0.9 = 0.72.
        double stRate = 1;
        if (energyEvents.Any())
        {
            foreach (var eventData in energyEvents)
            {
                // 複数あればかけ合わせる
                stRate *= (1 - eventData.Param / 100.0);
            }
        }
        // レベルとstをセット
        nameLabel.text = pointMaster.Name;
        // The product is truncated, not rounded: St 50 × 0.72 = 36.0 gives 36, and St 45 × 0.72 =
        // 32.4 gives 32.
        stNumlabel.text = "" + (int)(st*stRate);
        // ポイント状況オブジェクト
        pointStatus[0].SetActive(!isCleared);
        // Exactly one of the two markers is active after this call.
        pointStatus[1].SetActive(isCleared);
        
        //ポイントがビギナーイベントかどうかのチェック
        isBeginner = !string.IsNullOrEmpty(beginnerTime);
        
        //ビギナークエストのオブジェクトを表示
        if (isBeginner) {
            // Invoke looks the method up by its string name, so renaming EnableBeginnerEventObj
            // breaks the call without a compile error. The label text below is set immediately;
            // only the activation waits.
            Invoke("EnableBeginnerEventObj", 0.1f);
            beginnerTimeLabel.text = beginnerTime;
        // ビギナークエストイベントじゃない場合はビギナークエストイベントを非表示にする
        } else {
            beginnerEventObj.SetActive(false);
        }
        
        // イベントの数が０ならイベント非表示
        // そうでなければイベントデータのパック
        if (eventMaster == null || eventMaster.Length <= 0)
        {
            eventObj.SetActive(false);
            return;
        }
        else
        {
            // Packing also happens for beginner points, so SetNextEventTitle has a list to walk
            // even though no banner is shown here.
            events = PackEventMastersWithType(eventMaster);
            eventIndex = 0;
        }
        
        // ビギナークエストイベントじゃなければ通常のイベントを表示
        // ビギナーイベントの場合は通常のイベントは表示しない
        if (!isBeginner)
        {
            // eventIndex is reset when the events are packed, so calling SetData again on the same
            // object starts from the first event.
            PointEventMaster setEvent = events[eventIndex];
            eventLabel.text = GetEventTitle(setEvent.EventType, setEvent.Param);
            // The label is filled at once and only the activation is delayed, so the banner never
            // appears with stale text.
            Invoke("EnableEventObj", 0.1f);
        }
    }

    // イベントを種類ごとにまとめる
    private List<PointEventMaster> PackEventMastersWithType(PointEventMaster[] events)
    {
        List<PointEventMaster> response = new List<PointEventMaster>();
        // Walks every type value from ENERGY to KAIJU_BREAK_GOD in order, so the output is sorted
        // by type whatever the input order, and events with other types are dropped.
        for (int type = (int)PointEventType.ENERGY; type <= (int)PointEventType.KAIJU_BREAK_GOD;type++){
            List<PointEventMaster> events_list;
            events_list = events.Where(x => x.EventType == type).ToList();
            if (events_list.Count > 0){
                // A fresh object holds the merged values, so the caller's masters keep their own
                // Param.
                PointEventMaster event_data = new PointEventMaster();
                event_data.EventType = type;
                // The first event's Param seeds the result, so a type with a single event keeps
                // that Param unchanged.
                int param = events_list[0].Param;
                double stRate = 1 - param / 100.0;
                for (int i = 1; i < events_list.Count; i++)
                {
                    if (event_data.EventType == (int)PointEventType.ENERGY)
                    {
                        // Energy rates multiply as in SetData's cost, and the banner shows the
                        // whole cut: 20 then 10 gives 100 * (1 - 0.8 * 0.9) = 28.
                        stRate *= (1 - events_list[i].Param / 100.0);
                        param = Mathf.RoundToInt((float)(100 * (1 - stRate)));
                    }
                    else
                    {
                        // Other types combine as percentage factors with integer division at each
                        // step: 150 then 200 gives 150 × 200 / 100 = 300 (×3.0), while 150 then
                        // 133 gives 199.
                        param = param * events_list[i].Param / 100;
                    }
                }
                event_data.Param = param;
                response.Add(event_data);
            }
        }
        return response;
    }

    // イベントをアニメーションで切替
    public void StartNextEventTween()
    {
        // Deactivating and then reactivating in the same call fires the object's OnDisable and
        // then OnEnable, which is what replays its animation.
        if (SetNextEventTitle()){
            eventObj.SetActive(false);
            eventObj.SetActive(true);
        }
    }

    public void StartBeginnerEventTween()
    {
        beginnerEventObj.SetActive(false);
        beginnerEventObj.SetActive(true);
    }

    // イベントを表示
    private void EnableEventObj()
    {
        eventObj.SetActive(true);
    }

    // ビギナークエストイベントを表示
    private void EnableBeginnerEventObj() {
        beginnerEventObj.SetActive(true);
    }
    
    // イベントデータを設定。現在のところイベントデータは１個なので関係無いが、２個目以降のためIndexを回すようにしている。
    private bool SetNextEventTitle()
    {
        // nullか、または次の要素が無い時はindex戻す
        if (events == null || eventIndex >= events.Count)
        {
            // With two entries, successive calls show entry 0, then entry 1, then wrap to entry 0.
            // The first call repeats the entry that SetData already showed, because SetData does
            // not advance the index.
            eventIndex = 0;
            // On a beginner point the wrap only replays the badge and returns false, so the caller
            // leaves the event banner alone.
            if (isBeginner)
            {
                StartBeginnerEventTween();
                return false;
            }
            else if (events == null){
                // Reached only for a non-beginner point whose SetData returned early; with a list
                // present, execution falls through and shows entry 0 again.
                return false;
            }
        }
        // 新しいイベントデータを設定
        var eventData = events[eventIndex];
        eventLabel.text = GetEventTitle(eventData.EventType, eventData.Param);

        eventIndex++;
        return true;
    }
    
    private string GetEventTitle(int eventType, int param)
    {
        // Energy prints Param as a whole percent. The other types print Param / 100 with "###.#",
        // so 150 becomes "1.5", 200 becomes "2" and 50 becomes ".5". An unknown type yields an
        // empty string.
        switch (eventType)
        {
            case (int)PointEventType.ENERGY:
                return string.Format("消費Gエナジー {0}% OFF", param.ToString("###"));
            case (int)PointEventType.RANK_EXP_UP:
                return string.Format("階級経験値ｘ{0}倍", (param / 100f).ToString("###.#"));
            case (int)PointEventType.COIN_UP:
                return string.Format("Gコインｘ{0}倍", (param / 100f).ToString("###.#"));
            case (int)PointEventType.KAIJU_EXP_UP:
                return string.Format("獲得怪獣経験値x{0}倍", (param / 100f).ToString("###.#"));
            case (int)PointEventType.KAIJU_BREAK_GOD:
                return string.Format("破壊神モード発生率x{0}倍", (param / 100f).ToString("###.#"));
            default:
                return string.Format("");
        }
    }
    
}
