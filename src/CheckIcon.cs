/*
 * Detects a chosen icon in two ways while ShootRay is set: by holding the screen-centre ray on an
 * Icon-tagged collider for over three seconds, or, when that ray hits nothing, by a touch or mouse
 * press on such a collider. Either path fades the first child's sprite over two seconds, then
 * slides LogicManager's title panel in from the left, replaces whatever sits under XuliezhenParent
 * with a fresh MyXuliezhen copy, calls ForbiddenScan, shows UIbg and hides the Star group.
 * OnEnable restores the sprite and clears the gaze timer so the icon can be triggered again. Star
 * and XuliezhenParent are found by name in Start, so scene objects with those names must exist.
 */
using DG.Tweening;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

public class CheckIcon : MonoBehaviour
{
    /// <summary>
    /// Gates all detection in Update; it is cleared as soon as a trigger fires, so the two-second
    /// fade is not restarted on the following frames.
    /// </summary>
    public bool ShootRay;
    public string HomeIconName;

    RaycastHit Myhit;
    Ray MyRay;
    /// <summary>
    /// Screen-centre point used for the gaze ray, set once in Start.
    /// </summary>
    Vector2 ScreenCentre;
    public GameObject UIbg;

    GameObject Star;
    public GameObject MyXuliezhen;
    GameObject MyXuliezhenParent;
    /// <summary>
    /// Restores the first child's sprite to full opacity and zero scale and clears the gaze timer,
    /// undoing the fade left by an earlier trigger.
    /// </summary>
    private void OnEnable()
    {
        // Frees assets no longer referenced, such as those of the previous spawned copy.
        Resources.UnloadUnusedAssets();
        transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(0).localScale = new Vector3(0, 0, 0);
        timer = 0;
    }
    void Start()
    {
        MyXuliezhenParent = GameObject.Find("XuliezhenParent");
        Debug.Log(MyXuliezhenParent);
        // Integer division picks the centre pixel, e.g. a 1081 by 1920 screen gives (540, 960); it
        // is not updated if the screen size later changes.
        ScreenCentre = new Vector2(Screen.width / 2, Screen.height / 2);
        Star = GameObject.Find("Star");
        // Detection stays idle until ShootRay is set true.
        ShootRay = false;
        UIbg.SetActive(false);
    }
    /// <summary>
    /// Holds the most recently spawned MyXuliezhen copy.
    /// </summary>
    GameObject newobj;

    /// <summary>
    /// Seconds of gaze accumulated on an Icon collider; reset only when the three-second threshold
    /// fires and in OnEnable, not when the ray leaves the icon.
    /// </summary>
    float timer = 0;
    private void Update()
    {       
        if (ShootRay)
        {
            // Combined with the re-enable after the raycast, this leaves the Star animator running
            // only on frames where the centre ray hits some collider.
            Star.GetComponent<Animator>().enabled = false;
            MyRay = Camera.main.ScreenPointToRay(ScreenCentre);
            if (Physics.Raycast(MyRay, out Myhit))
            {

                if (Myhit.collider.tag == "Icon")
                {
                    Star.GetComponent<Animator>().enabled = false;
                    timer += Time.deltaTime;
                    // Fires on the first frame the total passes 3 seconds, e.g. at 60 fps after
                    // about 181 frames of gaze.
                    if (timer > 3)
                    {
                        //动画关闭
                        transform.GetChild(0).GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 2).OnComplete(() =>
                        { 
                          
                            LogicManager._instance.TargetTittleParent.SetActive(true);
                            // Keeps the panel's current y but moves it to x = -976, the start
                            // point of the one-second slide to x = 0.
                            LogicManager._instance.TargetTittleParent.transform.localPosition = new Vector3(-976, LogicManager._instance.TargetTittleParent.transform.localPosition.y, 0);
                            // The panel's second child stays hidden until the slide finishes, when
                            // the completion callback shows it again.
                            LogicManager._instance.TargetTittleParent.transform.GetChild(1).gameObject.SetActive(false);
                            //title 
                            LogicManager._instance.ShowTargetTittle(transform.parent.name);
                            LogicManager._instance.TargetTittleParent.transform.DOLocalMoveX(0, 1).OnComplete(() =>
                            {
                                 LogicManager._instance.TargetTittleParent.transform.GetChild(1).gameObject.SetActive(true);
                            });

                            // With no existing child a copy is spawned straight away; otherwise
                            // the old children are destroyed first, so the parent is meant to hold
                            // a single copy.
                            if (MyXuliezhenParent.transform.childCount == 0)
                            {
                                newobj = Object.Instantiate(MyXuliezhen, MyXuliezhenParent.transform);
                            }
                            else
                            {
                                for (int i = MyXuliezhenParent.transform.childCount - 1; i >= 0; i--)
                                {
                                    // DestroyImmediate removes the child within the same call, so
                                    // the loop runs from the last child down.
                                    DestroyImmediate(MyXuliezhenParent.transform.GetChild(i).gameObject);
                                }
                                newobj = Object.Instantiate(MyXuliezhen, MyXuliezhenParent.transform);
                            }
                            // Called only after the fade completes, two seconds after the trigger.
                            LogicManager._instance.ForbiddenScan();
                            UIbg.SetActive(true);
                            // Hides the Star object together with its parent and any siblings.
                            Star.transform.parent.gameObject.SetActive(false);

                        });                       
                        // Both resets run as soon as the fade starts, so later frames neither add
                        // to the timer nor start a second fade.
                        timer = 0;
                        ShootRay = false;
                    }
                }
                // Runs after every centre-ray hit, whether or not the collider is an Icon.
                Star.GetComponent<Animator>().enabled = true;
            }
            else if (Input.touchCount > 0) //手机触摸屏幕
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.touches[0].position);
                if (Physics.Raycast(ray, out Myhit))
                {
                    if (Myhit.collider.tag == "Icon")
                    {
                        transform.GetChild(0).GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 2).OnComplete(() =>
                        {
                            LogicManager._instance.TargetTittleParent.SetActive(true);
                            // Unlike the gaze path, the touch path places the panel at a fixed y
                            // of 57.
                            LogicManager._instance.TargetTittleParent.transform.localPosition = new Vector3(-976, 57, 0);
                            LogicManager._instance.TargetTittleParent.transform.GetChild(1).gameObject.SetActive(false);
                            //title 
                            LogicManager._instance.ShowTargetTittle(transform.parent.name);
                            LogicManager._instance.TargetTittleParent.transform.DOLocalMoveX(0, 1).OnComplete(()=> 
                            {
                                 LogicManager._instance.TargetTittleParent.transform.GetChild(1).gameObject.SetActive(true);
                            });
                            
                            //动画关闭
                            Star.transform.parent.gameObject.SetActive(false);
                            if (MyXuliezhenParent.transform.childCount == 0)
                            {
                                newobj = Object.Instantiate(MyXuliezhen, MyXuliezhenParent.transform);
                            }
                            else
                            {
                                for (int i = MyXuliezhenParent.transform.childCount - 1; i >= 0; i--)
                                {
                                    DestroyImmediate(MyXuliezhenParent.transform.GetChild(i).gameObject);
                                }
                                newobj = Object.Instantiate(MyXuliezhen, MyXuliezhenParent.transform);
                            }
                            LogicManager._instance.ForbiddenScan();
                            UIbg.SetActive(true);
                             Star.transform.parent.gameObject.SetActive(false);
                        });
                        
                        // The tap path does not reset timer; only OnEnable or a later gaze trigger
                        // clears it.
                        ShootRay = false;                       
                    }
                }
            }
            else if (Input.GetMouseButtonDown(0))//电脑点击屏幕
            {
                Debug.Log("点击鼠标");
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out Myhit))
                {
                    // Draws the click ray built above.
                    Debug.DrawLine(ray.origin, ray.origin + ray.direction);
                    if (Myhit.collider.tag == "Icon")
                    {
                        transform.GetChild(0).GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 2).OnComplete(() =>
                        {
                            LogicManager._instance.TargetTittleParent.SetActive(true);
                            // Same fixed start position as the touch path, with the same slide and
                            // reveal sequence.
                            LogicManager._instance.TargetTittleParent.transform.localPosition = new Vector3(-976, 57, 0);
                            LogicManager._instance.TargetTittleParent.transform.GetChild(1).gameObject.SetActive(false);
                            //title 
                            LogicManager._instance.ShowTargetTittle(transform.parent.name);
                            LogicManager._instance.TargetTittleParent.transform.DOLocalMoveX(0, 1).OnComplete(() =>
                            {
                                LogicManager._instance.TargetTittleParent.transform.GetChild(1).gameObject.SetActive(true);
                            });
                            if (MyXuliezhenParent.transform.childCount == 0)
                            {
                                newobj = Object.Instantiate(MyXuliezhen, MyXuliezhenParent.transform);
                            }
                            else
                            {
                                for (int i = MyXuliezhenParent.transform.childCount - 1; i >= 0; i--)
                                {
                                    DestroyImmediate(MyXuliezhenParent.transform.GetChild(i).gameObject);
                                }
                                newobj = Object.Instantiate(MyXuliezhen, MyXuliezhenParent.transform);
                            }
                            LogicManager._instance.ForbiddenScan();
                            UIbg.SetActive(true);
                            Star.transform.parent.gameObject.SetActive(false);

                        });
             
                        // As with touch, the flag is cleared at once, so a held or repeated click
                        // cannot start another fade during the two-second tween.
                        ShootRay = false;                     
                    }
                }
            }
        }
    }
}
