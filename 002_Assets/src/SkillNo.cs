/// <summary>
/// A skill's slot in SkillListMaster (SkillId0 … SkillId4).
/// </summary>
public enum SkillNo {
	Skill0 = 0,
	Skill1,
	Skill2,
	Skill3,
	Skill4,
}
