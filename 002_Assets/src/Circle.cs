/*
 * Moves a UISprite's fillAmount toward a target by a fixed speed each frame and clamps it on
 * arrival. Rates passed in are fractions scaled by fillMax; for example, fillMax 0.5 and rate 0.6
 * give a target of 0.3. speed is added once per frame with no deltaTime, so how fast the fill
 * moves depends on frame rate.
 */
using UnityEngine;

public class Circle : MonoBehaviour {
	public UISprite sprite;
	public float fillMax;
	public float speed;
	private float target;
	private bool isMove;

	private void Awake(){
	}

	void Start () {
	
	}
	void Update () {
		if (target > sprite.fillAmount) {
			sprite.fillAmount += speed;
			// Snapping to the target stops an overshoot from making the fill oscillate around it.
			if (target <= sprite.fillAmount){
				sprite.fillAmount = target;
				isMove = false;
			}
		} else if (target < sprite.fillAmount) {
			sprite.fillAmount -= speed;
			if (target >= sprite.fillAmount){
				sprite.fillAmount = target;
				isMove = false;
			}
		}
	}
	
	public void SetTarget(float rate){
		rate *= fillMax;
		if (target != rate) {
			isMove = true;
		} else {
			isMove = false;
		}
		target = rate;
	}

	/// <summary>
	/// Jumps to the rate without animating and sets the target to match, so Update then leaves the
	/// fill alone.
	/// </summary>
	public void SetNowRate(float rate){
		sprite.fillAmount = rate * fillMax;
		target = sprite.fillAmount;
	}

	public float GetNowRate() {
		// Turns the fill back into a rate, and divides by fillMax to do so.
		return (sprite.fillAmount/fillMax);
	}
	public bool GetIsMove() {
		return isMove;
	}
}
