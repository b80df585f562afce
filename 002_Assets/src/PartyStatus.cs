/*
 * Shows party totals for up to six members. Each stat keeps a per-member value, indexed 0 to 5,
 * and redraws its label whenever a member's value changes. HP, attack and defence are shown as
 * sums, and speed as an average.
 */
using UnityEngine;

public class PartyStatus : MonoBehaviour {
	public UILabel		hp = null;
	public UILabel		attack = null;
	public UILabel		defence = null;
	public UILabel		speed = null;

	private bool		isSet = false;
	private const int	MEMBER_MAX = 6;


	private int[]	hpData = new int[MEMBER_MAX];
	private int[]	atData = new int[MEMBER_MAX];
	private int[]	dfData = new int[MEMBER_MAX];
	private int[]	spData = new int[MEMBER_MAX];

	// Use this for initialization
	void Awake () {
		// Skips the reset to zero if a setter has already run on this component.
		if (this.isSet){ return; }

		this.hp.text = "0";
		this.attack.text = "0";
		this.defence.text = "0";
		this.speed.text = "0";

		for (var i = 0 ; i < MEMBER_MAX ; i++){
			this.hpData[i] = 0;
			this.atData[i] = 0;
			this.dfData[i] = 0;
			this.spData[i] = 0;
		}
	}

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public void SetHp(int idx, int data){
		this.isSet = true;
		this.hpData[idx] = data;

		int cnt = 0;
		for (var i = 0 ; i < MEMBER_MAX ; i++){cnt += this.hpData[i];}
		hp.text = cnt.ToString();
	}
	public void SetAttack(int idx, int data){
		this.isSet = true;
		this.atData[idx] = data;

		int cnt = 0;
		for (var i = 0 ; i < MEMBER_MAX ; i++){cnt += this.atData[i];}
		attack.text = cnt.ToString();
	}
	public void SetDefence(int idx, int data){
		this.isSet = true;
		this.dfData[idx] = data;

		int cnt = 0;
		for (var i = 0 ; i < MEMBER_MAX ; i++){cnt += this.dfData[i];}
		defence.text = cnt.ToString();
	}
	public void SetSpeed(int idx, int data){
		this.isSet = true;
		this.spData[idx] = data;

		// Only members with a positive speed count toward the average, which uses integer
		// division; speeds 10, 25 and 0 give 35 / 2 = 17.
		int cnt = 0, count = 0;
		for (var i = 0 ; i < MEMBER_MAX ; i++){
			if (this.spData[i] > 0){
				cnt += this.spData[i];
				count++;
			}
		}
		if (count > 0){cnt /= count;}
		speed.text = cnt.ToString();
	}

}
