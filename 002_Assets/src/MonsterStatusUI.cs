/*
 * Keeps a status UI object aligned with a monster. Activate stores the monster's transform, places
 * the child sprite at the given ground position and shows the object. From then on, Update copies
 * the monster's local x and y onto this object every frame and leaves z untouched.
 */
using UnityEngine;

public class MonsterStatusUI : MonoBehaviour
{
    [SerializeField]
    private GameObject spriteObject;
    /// <summary>
    /// The transform being followed; while it is null, Update does nothing.
    /// </summary>
    private Transform monsterTransform;
    private Transform selfTransform;
    private UISprite sprite;

    public Transform MonsterTransForm
    {
        set{ 
            this.monsterTransform = value;
        }
    }

    public void Awake()
    {
        if( this.selfTransform == null ) 
        {
            this.selfTransform = this.gameObject.transform;
        }
    }

    public void Start()
    {
    }

    public void Update()
    {
        if(monsterTransform!=null && selfTransform != null)
        {
            this.selfTransform.SetLocalPositionX(monsterTransform.localPosition.x);
            this.selfTransform.SetLocalPositionY(monsterTransform.localPosition.y);
        }
    }

    public void Activate(Transform mTransform, Vector3 groundPartPosition)
    {
        // Activate can run on an inactive object whose Awake has not run yet, so the transform is
        // cached here as well.
        if( this.selfTransform == null ) 
        {
            this.selfTransform = this.gameObject.transform;
        }
        
        // The UISprite is looked up once and then reused; spriteObject must be assigned in the
        // inspector.
        if (sprite == null)
        {
            sprite = spriteObject.GetComponent<UISprite>();
        }

        spriteObject.transform.localPosition = groundPartPosition;

        monsterTransform = mTransform;
        this.selfTransform.SetLocalPositionX( mTransform.localPosition.x );
        this.selfTransform.SetLocalPositionY( mTransform.localPosition.y );
        this.gameObject.SetActive(true);
    }
}
