using UnityEngine;

/// <summary>
/// Holds the training result screen's tap area (scb). Scene1_4 keeps it off from Reset until the
/// experience gauge has finished and the skill level-up check has run (ShowSkillDialog), so the
/// screen can't be left before the result is shown.
/// </summary>
public class CheckSkillLevelUp : MonoBehaviour
{
	public Collider scb;
}
