/*
 * Counts frames toward turn changes. The owner calls AddFrameCounterForTurn on each tick and polls
 * CheckChangingTurn, which resets the frame count and increments turnCounter once the scaled
 * threshold is reached.
 */
using UnityEngine;
using Ixvorio.GProject.Client;

//演出とかゲーム処理とかが起こる前の、プレイヤーとカイジュウが画面上に居るときにまわす処理です
//性格にはプレイヤーのUI触れるようになる前にプレイヤー側の処理とか演出とか全部終わらせたい
public class TurnController : MonoBehaviour {

	//残り時間1秒だと、1ターンあたり15フレーム
	//QQQMegaStarter参照
	[SerializeField] const int NUM_TURN_COUNTUP_FRAME = 15;

	[SerializeField] int frameCounterForTurn;
	[SerializeField] int turnCounter;


    public TurnController() {
        Initialize();
    }

    public void Awake() {
        Initialize();
    }

	// Use this for initialization
	public void Start () {
	}
	
	// Update is called once per frame
	public void Update () {

	}

	public void AddFrameCounterForTurn(){
		frameCounterForTurn++;
	}

	//ターン切り替えできるときにtrueを返す
	//true:　１回だけしか呼ばないでください
	public bool CheckChangingTurn()
	{

		// The threshold is scaled by the shared time rate and truncated, so a rate of 2 gives 30
		// frames and a rate of 0.5 gives 7.
		if (frameCounterForTurn >= (int)(NUM_TURN_COUNTUP_FRAME * Grader2AttackBtn.timeRate)) {
			frameCounterForTurn = 0;
			turnCounter++;

			return true;
		}
		return false;
	}

	public void Initialize(){
		frameCounterForTurn = 0;
		turnCounter = 0;
	}

	public int TurnCounter {
		get{ return turnCounter; }
	}
}
