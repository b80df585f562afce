/*
 * Spawns the prefabs one after another as children of this object. Prefab i waits
 * activationDelay[i] seconds, and each instance is destroyed once its durationTime entry runs
 * down. Initialize destroys earlier instances, rewinds the index and timer, and copies the
 * durations into fresh countdowns. It runs from Start, and also from OnEnable when isResetOnEnable
 * is set; Unity calls OnEnable before Start.
 */
using UnityEngine;

public class ObjectActivater : MonoBehaviour {
	[SerializeField]
	private GameObject[] prefabs;
	[SerializeField]
	private float[] activationDelay;
	[SerializeField]
	private float[] durationTime;
	[SerializeField]
	bool isResetOnEnable;

	float[] durationTimer;

	float timer;
	int activationIndex;

	System.Collections.Generic.List<GameObject> current;
	
	public GameObject[] Prefabs
	{
		get { return prefabs; }
		set{ prefabs = value; }
	}
	public float[] ActivationDelay
	{
		get { return activationDelay; }
		set{ activationDelay = value; }
	}

	public void Awake()
	{
		current = new System.Collections.Generic.List<GameObject>();
	}

	public void Start()
	{
        Initialize();
	}
	
	public void Update()
	{
		if (activationDelay == null || prefabs == null || activationDelay.Length == 0 || prefabs.Length == 0 || durationTime == null || durationTime.Length == 0)
			return;

		float deltaTime = Time.deltaTime;
		timer -= deltaTime;

		if(timer <= 0.0f && prefabs.Length > activationIndex){
            var obj = (GameObject)Instantiate(prefabs[activationIndex]);

            // Saves the local position, scale and rotation and restores them after reparenting,
            // because setting parent keeps the world transform and would change the local values.
            System.Action<Transform, Transform> CopyTransform = (parent, child) =>
            {
                var localPosition = new Vector3(child.localPosition.x, child.localPosition.y, child.localPosition.z);
                var localScale = new Vector3(child.localScale.x, child.localScale.y, child.localScale.z);
                var localRotation = new Quaternion(child.localRotation.x, child.localRotation.y, child.localRotation.z, child.localRotation.w);
                child.parent = parent;
                child.localPosition = localPosition;
                child.localScale = localScale;
                child.localRotation = localRotation;
            };

            CopyTransform(this.gameObject.transform, obj.transform);

			current.Add(obj);
			// This activates the new instance, not the prefab asset itself.
			obj.SetActive(true);

            // Example with delays {0, 2}: prefab 0 spawns on the first Update, then the timer is
            // set to 2 for prefab 1. If the delays run out before the prefabs, the timer stays at
            // or below 0 and the rest spawn one per frame.
            activationIndex++;
            if(activationIndex < activationDelay.Length)
                timer = activationDelay[activationIndex];
        }
		for(int i=0;i<durationTimer.Length; i++) {
			if (i >= current.Count)
				break;
			var obj = current[i];
			// Countdown i belongs to the i-th spawned object and runs only while that object
			// exists and is active; an entry of 0 or less never destroys it.
			if (obj && obj.activeSelf && durationTimer[i] > 0.0f){
				durationTimer[i] -= deltaTime;
				if(durationTimer[i] <= 0.0f) {
					Destroy(obj);
				}
			}
		}
	}
	
	public void Initialize()
	{
        activationIndex = 0;
        if (current != null)
        {
            foreach (var obj in current)
                Destroy(obj);
            current.Clear();
        }
        // Needs at least one delay entry.
        timer = activationDelay[activationIndex];
        durationTime.CopyTo(durationTimer = new float[durationTime.Length], 0);
	}

    public void OnEnable()
    {
        if (isResetOnEnable)
            Initialize();
	}
}
