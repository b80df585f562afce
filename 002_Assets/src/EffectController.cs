using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Ixvorio.GProject.Client.Models;
using UnityEngine;

/// <summary>
/// Plays the battle's effects from the effect master: each of an effect's three slots puts its
/// prefab (Resources "Prefabs/Effect/&lt;file&gt;") on the slot's point at the slot's timing, and
/// the effect's sound plays. Timings are in hundredths of a second.
/// </summary>
public class EffectController : MonoBehaviour
{
	private const string EFFECT_PATH = "Prefabs/Effect/";
	/// <summary>Seconds an effect object stays before it is destroyed.</summary>
	private const float EFFECT_LIFE_TIME = 5f;

	private static EffectController _instance;
	private Dictionary<long, EffectMaster> effectMasters;
	private readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	/// <summary>The battle's controller, created on first use.</summary>
	public static EffectController instance {
		get {
			if (_instance == null) {
				_instance = new GameObject("EffectController").AddComponent<EffectController>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Reads the effect master and loads the prefabs of the effects of the given skills and
	/// characters and of otherEffectIds (may be null), then calls onFinish.
	/// </summary>
	public void Initialize(Dictionary<long, SkillListMaster> skills, CharacterMaster[] characters, IEnumerable<long> otherEffectIds, Action onFinish)
	{
		var ids = new List<long>();
		if (skills != null) {
			foreach (var s in skills.Values) {
				ids.AddRange(new[] { s.SkillEffectMasterId0, s.SkillEffectMasterId1, s.SkillEffectMasterId2, s.SkillEffectMasterId3, s.SkillEffectMasterId4 }
					.Where(x => x.HasValue).Select(x => x.Value));
			}
		}
		if (characters != null) {
			foreach (var c in characters) {
				ids.Add(c.AttackEffectMasterId0);
				ids.Add(c.KnockoutEffectMasterId);
				if (c.AttackEffectMasterId1.HasValue) ids.Add(c.AttackEffectMasterId1.Value);
				if (c.AttackEffectMasterId2.HasValue) ids.Add(c.AttackEffectMasterId2.Value);
			}
		}
		if (otherEffectIds != null) ids.AddRange(otherEffectIds);

		GetMaster(0, m => {
			foreach (long id in ids.Distinct()) {
				EffectMaster master;
				if (effectMasters.TryGetValue(id, out master)) {
					foreach (string file in new[] { master.EffectFileName0, master.EffectFileName1, master.EffectFileName2 }) {
						LoadPrefab(file);
					}
				}
			}
			if (onFinish != null) onFinish();
		});
	}

	/// <summary>
	/// Plays the effect on parent (a slot whose point is not on parent goes on each target that
	/// has it) and calls onTiming at once with the first slot's timing in seconds.
	/// </summary>
	public void StartEffects(long effectMasterId, GameObject parent, Action<float> onTiming, GameObject[] targets)
	{
		GetMaster(effectMasterId, master => {
			if (master != null) {
				StartCoroutine(PlaySlot(master.EffectFileName0, master.EffectPointName0, master.EffectTimming0, parent, targets));
				StartCoroutine(PlaySlot(master.EffectFileName1, master.EffectPointName1, master.EffectTimming1, parent, targets));
				StartCoroutine(PlaySlot(master.EffectFileName2, master.EffectPointName2, master.EffectTimming2, parent, targets));
				if (!string.IsNullOrEmpty(master.SeFileName) && SoundManager.Instance) {
					SoundManager.Instance.PlaySE(master.SeFileName);
				}
			}
			if (onTiming != null) onTiming(FirstTiming(master));
		});
	}

	/// <summary>Calls onTiming with the effect's first timing in seconds (0 when it has none).</summary>
	public void GetFirstEffectTimming(long effectMasterId, Action<float> onTiming)
	{
		GetMaster(effectMasterId, master => {
			if (onTiming != null) onTiming(FirstTiming(master));
		});
	}

	private static float FirstTiming(EffectMaster master)
	{
		if (master == null) return 0f;
		int? timing = master.EffectTimming0 ?? master.EffectTimming1 ?? master.EffectTimming2;
		return timing.HasValue ? timing.Value / 100f : 0f;
	}

	private void GetMaster(long effectMasterId, Action<EffectMaster> onFound)
	{
		Action answer = () => {
			EffectMaster master;
			effectMasters.TryGetValue(effectMasterId, out master);
			onFound(master);
		};
		if (effectMasters != null) {
			answer();
			return;
		}
		SceneManager.sceneManager.CacheMaster.GetEffectMasterDictionary(masters => {
			effectMasters = masters;
			answer();
		});
	}

	private GameObject LoadPrefab(string file)
	{
		if (string.IsNullOrEmpty(file)) return null;
		GameObject prefab;
		if (!prefabs.TryGetValue(file, out prefab)) {
			prefab = Resources.Load(EFFECT_PATH + file) as GameObject;
			if (prefab == null) Debug.Log("EffectController: no effect " + file);
			prefabs[file] = prefab;
		}
		return prefab;
	}

	private IEnumerator PlaySlot(string file, string point, int? timing, GameObject parent, GameObject[] targets)
	{
		GameObject prefab = LoadPrefab(file);
		if (prefab == null) yield break;
		if (timing.HasValue && timing.Value > 0) {
			yield return new WaitForSeconds(timing.Value / 100f);
		}
		var places = new List<Transform>();
		GameObject onParent = (parent != null && !string.IsNullOrEmpty(point)) ? parent.FindDeep(point) : null;
		if (onParent != null) {
			places.Add(onParent.transform);
		} else if (targets != null && !string.IsNullOrEmpty(point)) {
			places.AddRange(targets.Where(t => t != null).Select(t => t.FindDeep(point)).Where(g => g != null).Select(g => g.transform));
		}
		if (places.Count == 0 && parent != null) {
			places.Add(parent.transform);
		}
		foreach (Transform place in places) {
			var effect = (GameObject)Instantiate(prefab);
			effect.transform.parent = place;
			effect.transform.localPosition = GameConst.VEC3_ZERO;
			effect.transform.localScale = GameConst.VEC3_ONE;
			effect.AddComponent<NcAutoDestruct>().m_fLifeTime = EFFECT_LIFE_TIME;
		}
	}
}
