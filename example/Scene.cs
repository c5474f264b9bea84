/*
 * Builds in code the scene that the scripts need, as the editor's scene would hold it, with
 * placeholder art (sprites that only have names): built under an inactive root, wired, then
 * activated, and its first frame run.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The start program's waits and the tests both count time in these frames, 30 to a second.
    /// </summary>
    public const float Frame = 1 / 30f;

    /// <summary>Where the camera rests; the screen's centre then falls on empty space.</summary>
    public static readonly Vector3 Rest = new Vector3(0, 5, -10);

    public static void Build()
    {
        Engine.Reset();
        GameObject root = new GameObject("Scene");
        // While the root is inactive, the stub engine's Sync runs no Awake or OnEnable as
        // components are added. Those run only at activation, after every field below is set.
        root.SetActive(false);
        GameObject camera = Make("Main Camera", root);
        camera.AddComponent<Camera>();
        // The tag is what lets Camera.main find this camera.
        camera.tag = "MainCamera";
        camera.transform.localPosition = Rest;

        LogicManager logic = Make("LogicManager", root).AddComponent<LogicManager>();
        logic.Tittle = Make("Tittle", root);
        logic.TargetTittleParent = Make("TargetTittleParent", root);
        GameObject tittles = Make("Tittles", logic.TargetTittleParent);
        Make("TittleButtons", logic.TargetTittleParent);
        logic.TipBar = Make("TipBar", root);
        logic.CountDownText = Make("CountDownText", root).AddComponent<Text>();
        logic.IconsParent = Make("IconsParent", root);
        logic.ICons = new Image[8];
        // Each of the eight icons has a sprite named IconN, and a HighLightIcon holding a sprite
        // named IconNLight. The tests compare these names to see which icon is lit.
        for (int i = 0; i < 8; i++)
        {
            logic.ICons[i] = Make("Icon" + (i + 1), logic.IconsParent).AddComponent<Image>();
            logic.ICons[i].sprite = new Sprite { name = "Icon" + (i + 1) };
            logic.ICons[i].gameObject.AddComponent<HighLightIcon>().HighLightSprite = new Sprite { name = "Icon" + (i + 1) + "Light" };
        }
        logic.JianTouButton = Make("JianTouButton", root);
        logic.JianTouButton.AddComponent<Image>();
        logic.JianTouLeft = new Sprite { name = "JianTouLeft" };
        logic.JianTouRight = new Sprite { name = "JianTouRight" };
        logic.XuLieZhenParent = Make("XuliezhenParent", root);
        logic.Star = Make("Star", Make("StarGroup", root));
        logic.Star.AddComponent<Animator>();
        logic.HomeIcon = Make("HomeIcon", root);
        for (int i = 1; i <= 9; i++)
        {
            // Home1 to Home8 become children 0 to 7, and HomeButtons becomes the ninth child.
            Make(i < 9 ? "Home" + i : "HomeButtons", logic.HomeIcon);
        }
        logic.UIbg = Make("UIbg", root);

        GameObject prefabs = new GameObject("Prefabs");
        // Prefabs is a separate inactive root, so MyXuliezhen never wakes and GameObject.Find
        // skips it. CheckIcon only gets it as the object to copy.
        prefabs.SetActive(false);
        GameObject xuliezhen = Make("MyXuliezhen", prefabs);
        xuliezhen.AddComponent<Animator>();

        logic.ImageTargets = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject target = logic.ImageTargets[i] = Make("Target" + (i + 1), root);
            target.AddComponent<ImageTargetBehaviour>();
            // Targets sit in a grid of columns x = -3, -1, 1, 3 (from i % 4), in a row at y = 8
            // for the first four and y = 2 for the rest. For example, Target6 (i = 5) lands at
            // (-1, 2, 0).
            target.transform.localPosition = new Vector3(-3 + 2 * (i % 4), i < 4 ? 8 : 2, 0);
            Make("Target" + (i + 1), tittles);
            // The first child of each target is its Icon. The command "aim", the ray tests and
            // IconOf in the tests all rely on it being the first child.
            GameObject icon = Make("Icon", target);
            icon.tag = "Icon";
            icon.AddComponent<BoxCollider>();
            CheckIcon check = icon.AddComponent<CheckIcon>();
            check.MyXuliezhen = xuliezhen;
            check.UIbg = logic.UIbg;
            Make("Sprite", icon).AddComponent<SpriteRenderer>();
        }
        Make("TartgetDynamic", root).AddComponent<TartgetDynamicBehaviour>();

        // Activation runs Awake and OnEnable down the tree. The frame after it runs each Start,
        // then each Update.
        root.SetActive(true);
        Engine.RunFrame(Frame);
    }

    static GameObject Make(string name, GameObject parent)
    {
        GameObject made = new GameObject(name);
        // The parent setter also syncs activation, which does nothing here while the root is still
        // inactive.
        made.transform.parent = parent.transform;
        return made;
    }
}
