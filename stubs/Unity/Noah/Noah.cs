// Stand-in for the NOAH ad SDK: connects, answers connect, commit and GUID on the next frame to the
// object that holds a NoahHandlerInterface, offers no offer wall, and shows no banner. It gives no reward unless a
// test's own call sets NextRewardNum, the reward count of the next GetRewardNum answer.
using UnityEngine;

namespace NoahUnity
{
    public class Noah
    {
        public enum ResultState
        {
            RESULT_STATE_UNCONNECTED,
            RESULT_STATE_FAILURE,
            RESULT_STATE_SUCCESS,
            RESULT_STATE_ALREADY_CONNECTED,
            RESULT_STATE_NOT_EXIST,
            RESULT_STATE_AD_STOP,
            RESULT_STATE_CUSTOMER_OUT,
            RESULT_STATE_CHEATING_ERROR,
            RESULT_STATE_GET_POINT_ERROR,
        }

        public enum BannerSize { BANNER_VIEW_SIZE_320x50, BANNER_VIEW_SIZE_300x50 }

        public enum BannerEffect { BANNER_EFFECT_FIXED }

        public enum Orientation { ORIENTATION_LANDSCAPE }

        public static Noah Instance { get; } = new Noah();

        /// <summary>The stand-in's own: the rewards that the next GetRewardNum answers; set by tests alone, reset after that answer.</summary>
        public static int NextRewardNum;

        bool connected;

        public static ResultState ConvertResultState(int state) { return (ResultState)state; }

        static void Answer(string method, ResultState state, string extra = "")
        {
            string json = "{\"result\":" + (int)state + extra + "}";
            NativeMessageQueue.Post(() =>
            {
                Component handler = Object.FindObjectOfType(typeof(NoahHandlerInterface)) as Component;
                if (handler != null) handler.gameObject.SendMessage(method, json);
            });
        }

        ResultState Connection { get { return connected ? ResultState.RESULT_STATE_SUCCESS : ResultState.RESULT_STATE_UNCONNECTED; } }

        public void SetDebugMode(bool flag) { }

        public void Connect(string consumerKey, string secretKey, string actionId)
        {
            connected = true;
            Answer("OnConnect", ResultState.RESULT_STATE_SUCCESS);
            Commit(actionId);
        }

        public void Commit(string actionId) { Answer("OnCommit", Connection, ",\"action_id\":" + Newtonsoft.Json.JsonConvert.ToString(actionId)); }

        public void SetGUID(string guid) { Answer("OnGUID", Connection); }

        public void Suspend() { }

        public void Resume() { }

        public void Close() { connected = false; }

        public int GetRewardNum()
        {
            int num = NextRewardNum;
            NextRewardNum = 0;
            return num;
        }

        public bool GetOfferFlag() { return false; }

        public void Offer(string guid, Orientation orientation) { }

        public Vector2 GetBannerSize(BannerSize size) { return size == BannerSize.BANNER_VIEW_SIZE_300x50 ? new Vector2(300, 50) : new Vector2(320, 50); }

        public void ShowBannerView(BannerSize size, float left, float right) { }

        public void SetBannerEffect(BannerEffect effect) { }

        public void CloseBanner() { }
    }
}
