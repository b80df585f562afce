/*
 * Pages through tutorial images by keeping only the image at imageIdx active. Start shows the
 * first page, and OnClickedPager moves the index and shows or hides the two pager buttons at
 * either end. IsChecked reports the checkbox state.
 */
using UnityEngine;

public class TutorialDialog : MonoBehaviour
{
    public GameObject[] imageObj;

	public GameObject[] pagerBtn;

    public UIToggle checkBox;
    protected int imageIdx;


	public void Awake()
	{
	}

    public virtual void Start()
    {
        //初期状態の反映
        UpdateImage();

		// pagerBtn[0] acts as Prev and pagerBtn[1] as Next, so the array needs at least two
		// entries; imageIdx starts at 0, so Prev is hidden.
		pagerBtn[0].SetActive( false);

		// With zero or one image there is no later page, so Next is hidden too.
		if( 1 >= imageObj.Length)
		{
			pagerBtn[1].SetActive( false);
		}
    }

    public virtual void Update()
    {
    }

    public virtual void OnClickedPager()
    {
        // The pressed button's object name picks the direction; any other name leaves imageIdx
        // unchanged and only redraws.
        string name = UIButton.current.name;
        if (string.Compare(name, "Prev") == 0)
        {
            imageIdx--;
            if (imageIdx <= 0)
            {
                //最初の画像であればボタンは開かせない
                pagerBtn[0].SetActive(false);
            }
            //どのような状態でも次へボタンはいつでも押せるようにする
            pagerBtn[1].SetActive(true);
        }
        else if (string.Compare(name, "Next") == 0)
        {
            imageIdx++;
            // With 3 images, Next from index 1 gives 2 = Length - 1, which hides Next.
            if (imageIdx >= imageObj.Length - 1)
            {
                //最終画面であればボタン押下を禁止
                pagerBtn[1].SetActive(false);
            }
			pagerBtn[0].SetActive(true);
        }

        //画像更新
        UpdateImage();
    }


    void UpdateImage()
    {
        int length = imageObj.Length;
        for (int i = 0; i < length; ++i)
        {
            if (i == imageIdx)
            {
                imageObj[i].SetActive(true);
            }
            else
            {
                imageObj[i].SetActive(false);
            }
        }
    }

    public bool IsChecked { get { return checkBox.value; } }
}
