/*
 * Keeps an array of dialog GameObjects and opens one of them from Update whenever a pending index
 * has been stored. Awake fills the array in one of two ways: from the inspector, or by finding
 * scene objects named "Dialog1" to "Dialog"+dialogMax, and it calls Init on each Dialog it finds.
 * OnClicked or SetIndex store a zero-based pending index, and the next Update runs Open on it. If
 * isOpen is false, Open shows that dialog, wires its Bg child to CloseAll and gives its window a
 * collider; if isOpen is true, it closes the first active dialog instead.
 */
using UnityEngine;

public class DialogController : MonoBehaviour {

    public int dialogMax = 0;
    public GameObject[] obj;

    private bool isOpen;
    private int dialogIdx = -1;

    void Awake() {

        // An empty inspector array means the objects are looked up by name. Otherwise the array
        // length replaces dialogMax, so three assigned entries make dialogMax 3.
        int cnt = obj.GetLength(0);
        if (cnt <= 0) {
            obj = new GameObject[dialogMax];

            for (int n = 0; n < dialogMax; ++n) {
                // Names are 1-based, so n = 0 looks up "Dialog1". An object that is not found
                // leaves a null slot, which Open and CloseAll skip.
                GameObject s = GameObject.Find("Dialog" + (n+1));
                if (s) {
                    s.GetComponent<Dialog>().Init();
                }
                obj[n] = s;
            }
        } else {
            dialogMax = cnt;
            for (int n = 0; n < dialogMax; ++n) {
                if (obj[n]) {
                    obj[n].GetComponent<Dialog>().Init();
                }
            }
        }

    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        Open();
	}

    public void OnClicked(GameObject obj) {
        string s = obj.name;

        // The number after "dlg" in the button's name is 1-based: "dlg2" becomes "2", which gives
        // dialogIdx 1. int.Parse throws if anything other than digits is left.
        s = s.Replace("dlg", string.Empty);
        dialogIdx = int.Parse(s) - 1;
    }
    public void SetIndex(int idx) {
        // Only 1 to dialogMax is accepted. Any other value leaves the pending index as it was.
        if (idx <= 0 || idx > dialogMax) {
            return;
        }
        dialogIdx = idx - 1;
    }

    void Open() {

        // -1 means nothing is pending, so most frames return here.
        if (dialogIdx < 0 || dialogIdx >= dialogMax) {
            return;
        }

        if (obj[dialogIdx])	{
            
            if (false == isOpen) {
                Dialog dlg = obj[dialogIdx].GetComponent<Dialog>();
                dlg.Open();

                // クローズ処理割り当て
                GameObject bg = obj[dialogIdx].transform.FindChild("Bg").gameObject;
                if (bg != null) {
                    // Each open adds another UIButton to the Bg child, and its click calls
                    // CloseAll. A null tweenTarget means the button color-tweens no object.
                    UIButton btn = bg.AddComponent<UIButton>();
                    btn.onClick.Add(new EventDelegate(this, "CloseAll"));
                    btn.tweenTarget = null;
                }
                GameObject mask = obj[dialogIdx].transform.FindChild("WindowSize/Mask").gameObject;
                if (mask != null) {
                    // The mask's collider is switched off, and the window gets a new collider in
                    // its place.
                    BoxCollider collider = mask.GetComponent<BoxCollider>();
                    if (collider != null) {
                        collider.enabled = false;
                    }
                }

                GameObject window = obj[dialogIdx].transform.FindChild("WindowSize/Window").gameObject;
                if (window != null) {
                    BoxCollider collider = window.AddComponent<BoxCollider>();
                    var sprite = window.GetComponent<UISprite>();
                    if (sprite != null) {
                        var size = sprite.localSize;
                        // Depth is fixed at 1 while width and height follow the sprite's
                        // localSize. A 600x400 sprite gives a 600x400x1 collider.
                        collider.size = new Vector3(size.x, size.y, 1.0f);
                    }
                }

                isOpen = true;
                // Clearing the pending index makes the open run once. Because isOpen stays true,
                // the next request closes instead.
                dialogIdx = -1;


            } else {
                // The requested index is ignored here, and isOpen is not reset; SetIsOpen has to
                // clear it.
                CloseAll();
                dialogIdx = -1;
            }
        }
    }

    public void CloseAll() {

        // The loop stops at the first active dialog, so one call closes at most one dialog.
        for (int n = 0; n < dialogMax; ++n) {
            if (obj[n] && obj[n].activeSelf) {
                Dialog dlg = obj[n].GetComponent<Dialog>();
                dlg.Close();
                break;
            }
        }
    }
    public void OffAllMask() {

        // Like CloseAll, this reaches only the first active dialog.
        for (int n = 0; n < dialogMax; ++n) {
            if (obj[n] && obj[n].activeSelf) {
                Dialog dlg = obj[n].GetComponent<Dialog>();
                dlg.OffMask();
                break;
            }
        }
    }

    public void SetIsOpen(bool flag) {
        isOpen = flag;
    }
    public bool GetIsOpen() {
        return isOpen;
    }
    public int GetDialogMax() {
        return dialogMax;
    }
}
