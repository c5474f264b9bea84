/*
 * Runs the AR screen flow of one scene: a countdown on start, then choosing which image targets
 * may be scanned, then a home menu of eight buttons that each select a home, highlight its icon
 * and stage the next scan. Scan permission is set by writing the StatScan flag on the
 * ImageTargetBehaviour of each entry in ImageTargets. ConfirmWhichHomeCanScan picks those flags
 * from HomeIndex, or all of them are set together when AllHomeCanScan is true. ConfirmIndex is
 * expected to set HomeIndex or AllHomeCanScan before the countdown ends, because OnClickARButton
 * reads both. A home button stores its number in NextHomeIndex, and OnclickScanButton later copies
 * it into HomeIndex and reapplies the scan table.
 */
using System;
using UnityEngine.Playables;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class LogicManager : MonoBehaviour
{

    /// <summary>
    /// Set to this component in Awake; if more than one LogicManager wakes, the last one to run
    /// Awake is the one held here.
    /// </summary>
    public static LogicManager _instance;

    public GameObject Tittle;  //首页的标题框

    public GameObject TargetTittleParent;//识别后的标题

    public GameObject[] ImageTargets;  //获取识别图

    public GameObject TipBar; //提示语

    public Text CountDownText;  //计数

    public GameObject IconsParent;  //六个图标的父物体
	
	public GameObject JianTouButton; //控制图标菜单展开上移的按钮
	public Sprite JianTouLeft;      //向左的箭头
	public Sprite JianTouRight;    //向右的箭头

    /// <summary>
    /// Whole seconds shown by CountDownText, taken by truncating Timer; Update stops counting down
    /// once this reaches 0.
    /// </summary>
    private int CountDownNum;
    /// <summary>
    /// True while the countdown runs; in this class it is set true only in Start and is cleared by
    /// OnClickARButton, so the automatic switch to AR happens once.
    /// </summary>
    private bool IsTimer;
    /// <summary>
    /// True while the icon strip sits at its start x of -37 with the right arrow; OnClickJianTou
    /// reads it to pick the slide direction and flips it on each press.
    /// </summary>
    public bool ShowIcon1 ;

	
    /// <summary>
    /// Start overwrites this initial 5.9 with 5.5 before the first Update runs.
    /// </summary>
    private float Timer = 5.9f;  //计时器
	
	/// <summary>
	/// Selected home, looked up in ConfirmWhichHomeCanScan; ConfirmIndex writes 1 to 8 here and
	/// OnclickScanButton copies NextHomeIndex into it.
	/// </summary>
	public int HomeIndex;  //主界面状态判断

    /// <summary>
    /// When true, OnClickARButton leaves every StatScan flag as it was instead of enabling targets.
    /// </summary>
    public bool Is3D;   //更改此参数，打开或者关闭3D功能
	
    public Image[] ICons;  //菜单主界面的所有图标

    public GameObject XuLieZhenParent;  //序列帧父物体

    public Sprite[] MyHomeIcon = new Sprite[8];  //所有图标高亮需要的图片
    public GameObject Star;   //星星
    /// <summary>
    /// When true, every image target is enabled at once and the home buttons stage NextHomeIndex 0
    /// instead of their own number; ConfirmIndex(9) sets it and ConfirmIndex(1 to 8) clears it.
    /// </summary>
    private bool AllHomeCanScan;

    public GameObject HomeIcon;
    /// <summary>
    /// Home that OnclickScanButton will copy into HomeIndex; each home button sets it to its own
    /// 1-based number, or to 0 in all-homes mode.
    /// </summary>
    private int NextHomeIndex;

    public GameObject UIbg;
    /// <summary>
    /// Hides every child under XuLieZhenParent so no frame object shows before a home is chosen,
    /// then asks Unity to unload unreferenced assets and runs a full garbage collection.
    /// </summary>
    void Awake()
    {
        _instance = this;
        for (int i = 0; i < XuLieZhenParent.transform.childCount; i++)
        {
            XuLieZhenParent.transform.GetChild(i).gameObject.SetActive(false);
        }
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
    }

    /// <summary>
    /// Puts the scene in its waiting state: background, home icons and titles hidden, every target
    /// barred from scanning, the tip shown and the countdown armed.
    /// </summary>
    void Start()
    {
        UIbg.SetActive(false); 
		
        HomeIcon.SetActive(false);
        AllHomeCanScan = false;     //初始状态为false
		
		Tittle.SetActive(false);
        CountDownNum = 5;
        ForbiddenScan();
		JianTouButton.GetComponent<Image>().sprite = JianTouRight;
		// This position and the right-arrow sprite must agree with ShowIcon1 = true below, since
		// OnClickJianTou decides which way to slide from that flag alone.
		IconsParent.transform.localPosition = new Vector3(-37, 8, 0 );
		
        TipBar.SetActive(true);
        // With 5.5, (int)Timer truncates to 5 on the first frames, steps down to 1 as Timer passes
        // 2.0, and gives 0 once Timer drops below 1.0, about 4.5 seconds in; the next frame then
        // switches to AR.
        Timer = 5.5f;
        IsTimer = true;
        ShowIcon1 = true ;
		
        TargetTittleParent.SetActive(false);
      
    }

    /// <summary>
    /// Clears StatScan on every image target; an empty array leaves nothing to do.
    /// </summary>
    public void ForbiddenScan()
    {
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }
    }

    /// <summary>
    /// Accepts 1 to 9 and ignores anything else. 9 turns on all-homes mode and leaves HomeIndex
    /// unchanged; 1 to 8 turn it off and become the selected home, e.g. ConfirmIndex(5) sets
    /// HomeIndex 5 and AllHomeCanScan false.
    /// </summary>
    public void ConfirmIndex(int index)
    {
        if (index > 0 && index < 10)
        {
            if (index == 9)
            {
                AllHomeCanScan = true;
            }
            else
            {
                AllHomeCanScan = false;
                HomeIndex = index;
            }
        }
    }

    void Update()
    {
        #region 倒计时
        // Counts down while CountDownNum is positive; the else branch runs on the frame after the
        // truncated value first reaches 0.
        if (CountDownNum > 0 && IsTimer)
        {
            Timer -= Time.deltaTime;
            CountDownNum = (int)Timer;
            CountDownText.text = CountDownNum.ToString();
        }
        else if (CountDownNum <= 0 && IsTimer)
        {
            // OnClickARButton also clears IsTimer; clearing it here as well keeps this branch from
            // running on later frames.
            OnClickARButton();   //倒计时结束即进入AR模式
            IsTimer = false;
        }
        #endregion
    }




    #region AR按钮机制
    /// <summary>
    /// Unless Is3D is set, chooses the targets to scan: a HomeIndex in 1 to 9 goes through the
    /// per-home table, and any other value, such as the default 0, enables every target. It then
    /// hides the tip and stops the countdown, so a manual press before the timer ends prevents the
    /// automatic call, and finally highlights the home's icon.
    /// </summary>
    public void OnClickARButton() //点击AR按钮之后的功能机制
    {
        if (!Is3D)
        {
            if (HomeIndex > 0 && HomeIndex < 10)
            {
                ConfirmWhichHomeCanScan();

            }
            else
            {
                for (int i = 0; i < ImageTargets.Length; i++)
                {
                    ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = true;   //扫描所有图像
                }
            }
        }
        TipBar.SetActive(false);
        IsTimer = false;


        if (!AllHomeCanScan)
        {
            // Icons are 0-based while HomeIndex is 1-based, so home 3 lights icon 2; with
            // HomeIndex 0 the argument is -1, which HighLightHomeIcon ignores.
            HighLightHomeIcon(HomeIndex - 1);
        }

    }

    /// <summary>
    /// Maps HomeIndex to the targets allowed to scan: 2 enables 0, 4 and 7; 4 enables 2; 5 enables
    /// 1, 3 and 5; 7 enables 6; 9 enables all; any other value disables all eight. Indices 0 to 7
    /// are addressed directly, so a non-empty ImageTargets needs at least eight entries.
    /// </summary>
    public void ConfirmWhichHomeCanScan()
    {
        // The branch bodies do not depend on i, so every pass writes the same eight flags and the
        // outcome equals a single pass; with an empty array nothing is written.
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            if (HomeIndex == 2)
            {
                ImageTargets[0].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[4].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[1].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[2].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[3].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[5].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[6].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[7].GetComponent<ImageTargetBehaviour>().StatScan = true;
            }
            else if (HomeIndex == 4)
            {
                ImageTargets[0].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[4].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[1].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[2].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[3].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[5].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[6].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[7].GetComponent<ImageTargetBehaviour>().StatScan = false;
            }
            else if (HomeIndex == 5)
            {
                ImageTargets[0].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[1].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[2].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[3].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[4].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[5].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[6].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[7].GetComponent<ImageTargetBehaviour>().StatScan = false;
            }
            else if (HomeIndex == 7)
            {
                ImageTargets[0].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[1].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[2].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[3].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[4].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[5].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[6].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[7].GetComponent<ImageTargetBehaviour>().StatScan = false;
            }
            else if (HomeIndex == 9)
            {
                ImageTargets[0].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[1].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[2].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[3].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[4].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[5].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[6].GetComponent<ImageTargetBehaviour>().StatScan = true;
                ImageTargets[7].GetComponent<ImageTargetBehaviour>().StatScan = true;
            }
            else
            {
                ImageTargets[0].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[1].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[2].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[3].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[4].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[5].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[6].GetComponent<ImageTargetBehaviour>().StatScan = false;
                ImageTargets[7].GetComponent<ImageTargetBehaviour>().StatScan = false;
            }
        }
    }
	
	

	
	
	
	
	
	
	
	
	
	
	
	
	
	






    #endregion

    #region 点击剪头收放图标机制
    /// <summary>
    /// Toggles the icon strip between x 65 and x -37 with a 1.5 second DOTween move, swapping the
    /// arrow sprite to match. ShowIcon1 flips when the tween starts, not when it ends.
    /// </summary>
    public void OnClickJianTou()   //点击箭头的收放功能
    {
       if ( ShowIcon1 ) {
            IconsParent.transform.DOLocalMoveX(65, 1.5f);
			JianTouButton.GetComponent<Image>().sprite = JianTouLeft ;
            ShowIcon1 = false;
        }
        else
        {
			Debug.Log("AAAAAAAAAAAAAAAAAAAAAAAA");
            IconsParent.transform.DOLocalMoveX(-37, 1.5f);
			JianTouButton.GetComponent<Image>().sprite = JianTouRight ;
            ShowIcon1 = true;
       }
    }
    #endregion



    #region 识别后标题名称跟随
    /// <summary>
    /// Looks only under the first child of TargetTittleParent, which must exist, and shows each
    /// child whose name exactly equals TargetName, hiding the rest. If no name matches, all are
    /// hidden; if several match, all of them are shown.
    /// </summary>
    public void ShowTargetTittle(string TargetName)
    {
        for (int i = 0; i < TargetTittleParent.transform.GetChild(0).childCount; i++)
        {
            if (TargetTittleParent.transform.GetChild(0).GetChild(i).name != TargetName)
            {
                TargetTittleParent.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
            else
            {
                TargetTittleParent.transform.GetChild(0).GetChild(i).gameObject.SetActive(true);
            }
        }
    }

    #endregion



    #region 图标高亮

    /// <summary>
    /// A value from 0 to 8 highlights the icon at that index and dims the others; if the index is
    /// past the end of ICons, for example 8 when ICons holds eight entries, every icon is dimmed. 9
    /// dims all, and other values, including -1, change nothing.
    /// </summary>
    public void HighLightHomeIcon(int HomeNum)
    {
        if (HomeNum >= 0 && HomeNum < 9)  //单独的高亮显示 
        {
            for (int i = 0; i < ICons.Length; i++)
            {
                if (i == HomeNum)
                {
                    ICons[i].transform.GetComponent<HighLightIcon>().HighlightmyIcon();
                }
                else
                {
                    ICons[i].transform.GetComponent<HighLightIcon>().DimmyIcon();
                }
            }
        }
        else if (HomeNum == 9)
        {
            for (int i = 0; i < ICons.Length; i++)
            {
                ICons[i].transform.GetComponent<HighLightIcon>().DimmyIcon();
            }
        }
    }

    #endregion


    #region 关闭AR

    /// <summary>
    /// Leaves AR view: hides the frame children, slides TargetTittleParent to x -976 over one
    /// second, shows and restarts the star animation, hides the background, reapplies the scan
    /// table for the current HomeIndex and destroys the frame children. The home buttons call this
    /// first and then override the star, scan and background state it sets.
    /// </summary>
    public void CloseARButton()
    {
        for (int i = 0; i < XuLieZhenParent.transform.childCount; i++)
        {
            XuLieZhenParent.transform.GetChild(i).gameObject.SetActive(false);
        }

        TargetTittleParent.transform.DOLocalMoveX(-976, 1);

        Star.transform.parent.gameObject.SetActive(true);
        Star.transform.GetComponent<Animator>().enabled = true;

        UIbg.SetActive(false);
		
        ConfirmWhichHomeCanScan();

        ClearXuLieZhen();
    }
    #endregion


    #region 首页8个按钮
    /// <summary>
    /// Opens home 1: shows child 0 of HomeIcon and hides the other children, stopping before the
    /// last child, which keeps its state. Order matters here: CloseARButton shows the star and
    /// hides UIbg, so hiding the star parent and showing UIbg must come after it, and the StatScan
    /// reset below replaces the table CloseARButton applied. NextHomeIndex becomes 1, or 0 in
    /// all-homes mode, for OnclickScanButton to use.
    /// </summary>
    public void FirstHomeButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 0)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < ImageTargets.Length; i++)    //默认为禁止扫描
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }



        // ICons is indexed 0 to 7 directly here and in the other home buttons, so it needs at
        // least eight entries.
        ICons[0].GetComponent<HighLightIcon>().HighlightmyIcon();   //第一个图标默认高亮显示
        ICons[1].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[2].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[3].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[4].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[5].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[6].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[7].GetComponent<HighLightIcon>().DimmyIcon();

        if (AllHomeCanScan)   //全部图标查序列针
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 1;
        }
        ClearXuLieZhen();  //清楚之前的序列针
        UIbg.SetActive(true);
    }


    /// <summary>
    /// Same sequence as FirstHomeButton for home 2: HomeIcon child 1 and icon 1 are shown and
    /// NextHomeIndex becomes 2 unless all homes are enabled.
    /// </summary>
    public void SecondHomeButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 1)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }



        ICons[1].GetComponent<HighLightIcon>().HighlightmyIcon();
        ICons[0].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[2].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[3].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[4].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[5].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[6].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[7].GetComponent<HighLightIcon>().DimmyIcon();

        if (AllHomeCanScan)
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 2;
        }
        ClearXuLieZhen();
        UIbg.SetActive(true);
    }


    /// <summary>
    /// Same sequence for home 3; home 3 has no row in ConfirmWhichHomeCanScan, so a later
    /// OnclickScanButton leaves every target disabled.
    /// </summary>
    public void ThreeHomeButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 2)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }

        ICons[2].GetComponent<HighLightIcon>().HighlightmyIcon();
        ICons[1].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[0].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[3].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[4].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[5].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[6].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[7].GetComponent<HighLightIcon>().DimmyIcon();

        if (AllHomeCanScan)
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 3;
        }
        ClearXuLieZhen();
        UIbg.SetActive(true);
    }

    /// <summary>
    /// Same sequence for home 4; a later OnclickScanButton sets HomeIndex 4, which enables only
    /// target 2.
    /// </summary>
    public void FourHomeButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 3)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }

        ICons[3].GetComponent<HighLightIcon>().HighlightmyIcon();
        ICons[1].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[2].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[0].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[4].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[5].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[6].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[7].GetComponent<HighLightIcon>().DimmyIcon();

        if (AllHomeCanScan)
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 4;
        }
        ClearXuLieZhen();
        UIbg.SetActive(true);
    }


    /// <summary>
    /// Same sequence for home 5; a later OnclickScanButton sets HomeIndex 5, which enables targets
    /// 1, 3 and 5.
    /// </summary>
    public void FiveHomeButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 4)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }

        ICons[4].GetComponent<HighLightIcon>().HighlightmyIcon();
        ICons[1].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[2].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[3].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[0].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[5].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[6].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[7].GetComponent<HighLightIcon>().DimmyIcon();


        if (AllHomeCanScan)
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 5;
        }
        ClearXuLieZhen();
        UIbg.SetActive(true);
    }

    /// <summary>
    /// Same sequence for home 6, which has no row in the scan table, so its later scan enables no
    /// target.
    /// </summary>
    public void SixHomeButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 5)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }

        ICons[5].GetComponent<HighLightIcon>().HighlightmyIcon();
        ICons[1].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[2].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[3].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[4].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[0].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[6].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[7].GetComponent<HighLightIcon>().DimmyIcon();

        if (AllHomeCanScan)
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 6;
        }
        ClearXuLieZhen();
        UIbg.SetActive(true);
    }

    /// <summary>
    /// Same sequence for home 7; its later scan enables only target 6.
    /// </summary>
    public void SevenButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 6)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        for (int i = 0; i < ImageTargets.Length; i++)
        {
            ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = false;
        }

        ICons[6].GetComponent<HighLightIcon>().HighlightmyIcon();
        ICons[1].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[2].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[3].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[4].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[5].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[0].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[7].GetComponent<HighLightIcon>().DimmyIcon();

        if (AllHomeCanScan)
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 7;
        }
        ClearXuLieZhen();
        UIbg.SetActive(true);
    }


    /// <summary>
    /// Same sequence for home 8, using ForbiddenScan for the all-false reset that the other buttons
    /// write inline.
    /// </summary>
    public void EightHomeButton()
    {
        HomeIcon.SetActive(true);
        for (int i = 0; i < HomeIcon.transform.childCount - 1; i++)
        {
            if (i == 7)
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                HomeIcon.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        CloseARButton();
        Star.transform.parent.gameObject.SetActive(false);
        ForbiddenScan();

        ICons[7].GetComponent<HighLightIcon>().HighlightmyIcon();
        ICons[1].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[2].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[3].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[4].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[5].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[6].GetComponent<HighLightIcon>().DimmyIcon();
        ICons[0].GetComponent<HighLightIcon>().DimmyIcon();

        if (AllHomeCanScan)
        {
            NextHomeIndex = 0;   //默认值为0
        }
        else
        {
            NextHomeIndex = 8;
        }
        ClearXuLieZhen();
        UIbg.SetActive(true);
    }
    #endregion



    #region 再扫一次
    /// <summary>
    /// Returns to scanning from the home menu: shows and restarts the star, hides the background
    /// and the home icons, then either enables every target in all-homes mode or makes the staged
    /// NextHomeIndex current and applies its row of the scan table. E.g. after FourHomeButton
    /// HomeIndex becomes 4 and only target 2 scans; after FirstHomeButton HomeIndex 1 has no row,
    /// so every target stays off.
    /// </summary>
    public void OnclickScanButton()
    {
        Star.transform.parent.gameObject.SetActive(true);
        Star.GetComponent<Animator>().enabled = true;
		
        UIbg.SetActive(false);

        if (AllHomeCanScan)
        {
            HomeIcon.SetActive(false);
            for (int i = 0; i < ImageTargets.Length; i++)
            {
                ImageTargets[i].GetComponent<ImageTargetBehaviour>().StatScan = true;   //扫描所有图像
            }

        }
        else
        {
            HomeIcon.SetActive(false);
            HomeIndex = NextHomeIndex;
            ConfirmWhichHomeCanScan();
        }
    }
    #endregion

    #region 清空序列针，打开图标子按钮
    /// <summary>
    /// Destroys every child of XuLieZhenParent, walking from the last index down because
    /// DestroyImmediate removes a child at once and a forward loop would then skip the child that
    /// moves into its place. It then asks Unity to unload assets nothing references any more and
    /// forces a garbage collection, as Awake does.
    /// </summary>
    public void ClearXuLieZhen()     //清空序列针
    {
        if (XuLieZhenParent.transform.childCount > 0)
        {

            for (int i = XuLieZhenParent.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(XuLieZhenParent.transform.GetChild(i).gameObject);
            }
        }
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
    }
    #endregion



}
