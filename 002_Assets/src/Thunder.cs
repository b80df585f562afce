/*
 * Flickers a lightning sprite by randomly mirroring it and making it fully visible or invisible
 * after short random delays.
 */
using UnityEngine;

public class Thunder : MonoBehaviour {

	float delay;
	UISprite sprite;
	float timer;
	public void Start () {
		sprite = this.gameObject.GetComponent<UISprite>();
	}
	
	public void Update () 
	{
		timer += Time.deltaTime;
		if (timer >= delay)
		{
			timer = 0;
			StartThanderAnimation();
		}
	}

	public void StartThanderAnimation ()
	{
		// The integer Random.Range(0, 2) returns 0 or 1, choosing mirrored or normal scale here
		// and invisible or opaque alpha below.
		int RL = Random.Range(0, 2);
		float rl = RL == 1? 1:-1;
		// The next change comes 0 to 0.1 s later; delay starts at zero, so the first frame already
		// flashes.
		delay = Random.Range(0.0f, 0.1f);

		transform.SetLocalScale(rl, rl, 1);
		sprite.color = new Color(1,1,1,Random.Range(0,2));
	}

}
