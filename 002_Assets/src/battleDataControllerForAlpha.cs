/*
 * Builds monster data from a CSV text asset. ReadData splits the text into rows and skips comment
 * rows and rows with fewer than ten fields. For each row whose second field contains Pl or En, it
 * adds a PlayerMonster or NonPlayerMonster component to this object, which SetData fills in.
 * MonsterDataText must be set before ReadData, and the array properties return copies of the lists
 * that ReadData builds.
 */
using UnityEngine;
using System.Collections.Generic;

public class battleDataControllerForAlpha : MonoBehaviour {

	private TextAsset monsterDataText;
	private List<PlayerMonster> playerMonsterDatas;
	private List<NonPlayerMonster> nonPlayerMonsterDatas;
	
	public void Awake () {
		
	}
	
	public void Start () {

	}
	
	
	public void ReadData () {				
		playerMonsterDatas = new List<PlayerMonster>();
		nonPlayerMonsterDatas = new List<NonPlayerMonster>();
		char[] targets = {'\r', '\n'};
		// Splitting on \r and \n separately leaves an empty row between each CRLF pair; such rows
		// have one field and fail the length check.
		string[] rows = monsterDataText.text.Split(targets);
		string[] column;
		for ( int i = 0; i < rows.Length; i++) {
			column = rows[i].Split(',');
			
			if (column[0].Equals("comment")) {
				continue;
			}
			
			if (column.Length < 10) {
				continue;
			}
			
			if (column[1].Contains("Pl")) {
				// The component is added before SetData checks the row, so a rejected row still
				// leaves a component on the object, though it is not listed.
				PlayerMonster pm = gameObject.AddComponent<PlayerMonster>();
				if (SetData(pm, column)) {
					playerMonsterDatas.Add(pm);
				}
			}
			else if (column[1].Contains("En")) {
				NonPlayerMonster npm = gameObject.AddComponent<NonPlayerMonster>();
				if (SetData (npm, column)) {
					nonPlayerMonsterDatas.Add(npm);
				}
			}			
		}
	}
	
	private bool SetData(Monster outPut, string[] data) {		
		// Fields 1 to 9 must all be non-empty. Field 2 is cast to ELEMENT by its number, and field
		// 3 sets both maximum and current health.
		for (int i = 1; i < 10; i++) {
			if ( data[i].Equals(string.Empty) ) {
				return false;
			}
		}
		
		outPut.Element = (Monster.ELEMENT)(int.Parse(data[2]));
		outPut.MaxHealthParam = int.Parse(data[3]);
		outPut.CurrentHealthParam = int.Parse(data[3]);
		outPut.AttackParam = int.Parse(data[4]);
		outPut.DefenceParam = int.Parse(data[5]);
		outPut.SpeedParam = int.Parse(data[6]);
		outPut.CriticalParam = int.Parse(data[7]);
		outPut.AvoidParam = int.Parse(data[8]);
		outPut.CurrentRate = int.Parse (data[9]);		
		return true;
	}
	
	private Monster.ELEMENT SelectElement(string s) {
		Monster.ELEMENT outPut;
		switch (s)
		{
		case "1":
			outPut = Monster.ELEMENT.BERSERK;
			break;
		case "2":
			outPut = Monster.ELEMENT.CUNNING;
			break;
		case "3":
			outPut = Monster.ELEMENT.CAREFULLY;
			break;
		case "4":
			outPut = Monster.ELEMENT.WILD;
			break;
		case "5":
			outPut = Monster.ELEMENT.NOBLE;
			break;
		default:
			outPut = Monster.ELEMENT.OTHER;
			break;
		}
		return outPut;
	}
	
	
	
	public PlayerMonster[] PlayerMonsterDatas {
		get {
			// Each read returns a new array; before ReadData has run, the list is null.
			return playerMonsterDatas.ToArray();
		}
	}
	
	public NonPlayerMonster[] NonPlayerMonsterData {
		get {
			return nonPlayerMonsterDatas.ToArray();
		}
	}
	
	public TextAsset MonsterDataText {
		set {
			monsterDataText = value;
		}
	}
}
