// One test a job of shared/JOBS.md, then the rules they rest on. Each runs the start program's scene
// and commands on the stand-ins; the scene is static, so the tests of this one class run in turn.
using System.Linq;
using hiar;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    static LogicManager L => LogicManager._instance;

    public JobTests() => Scene.Build();

    static void Run(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            Program.Run(line);
        }
    }

    static bool[] Scans() => L.ImageTargets.Select(t => t.GetComponent<ImageTargetBehaviour>().StatScan).ToArray();

    static bool[] Only(params int[] targets) => Enumerable.Range(1, 8).Select(targets.Contains).ToArray();

    static string[] IconSprites() => L.ICons.Select(icon => icon.sprite.name).ToArray();

    static string[] Highlighted(int home) => Enumerable.Range(1, 8).Select(i => "Icon" + i + (i == home ? "Light" : "")).ToArray();

    static GameObject StarGroup => L.Star.transform.parent.gameObject;

    static void AssertChosen(string target)
    {
        Transform tittles = L.TargetTittleParent.transform;
        Assert.Equal(0, tittles.localPosition.x);
        Assert.Equal(new[] { target }, Enumerable.Range(0, 8).Select(tittles.GetChild(0).GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.True(tittles.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, L.XuLieZhenParent.transform.childCount);
        Assert.True(L.UIbg.activeSelf);
        Assert.False(StarGroup.activeSelf);
        Assert.Equal(new bool[8], Scans());
    }

    [Fact]
    public void Job1_CountdownFromFiveThenEntersAR()
    {
        Assert.True(L.TipBar.activeSelf);
        Assert.False(L.Tittle.activeSelf || L.UIbg.activeSelf || L.HomeIcon.activeSelf || L.TargetTittleParent.activeSelf);
        Assert.Equal(new bool[8], Scans());
        Assert.Equal(-37, L.IconsParent.transform.localPosition.x);
        Assert.Equal("JianTouRight", L.JianTouButton.GetComponent<Image>().sprite.name);
        string counted = L.CountDownText.text;
        for (int frame = 0; frame < 150; frame++)
        {
            Run("wait 0.03");
            counted += counted.EndsWith(L.CountDownText.text) ? "" : L.CountDownText.text;
        }
        Assert.Equal("543210", counted);
        Assert.False(L.TipBar.activeSelf);
        Assert.Equal(Only(1, 2, 3, 4, 5, 6, 7, 8), Scans());
    }

    [Fact]
    public void Job2_EnterARScansTheHomeAndHighlightsItsIcon()
    {
        Run("press LogicManager ConfirmIndex 5\nwait 1\npress LogicManager OnClickARButton\nwait 2");
        Assert.False(L.TipBar.activeSelf);
        Assert.Equal("4", L.CountDownText.text);
        Assert.Equal(Only(2, 4, 6), Scans());
        Assert.Equal(Highlighted(5), IconSprites());
    }

    [Fact]
    public void Job2_Rules_Home1HighlightsIcon1_Is3DScansNothing_AllHomesHighlightNone()
    {
        Run("press LogicManager ConfirmIndex 1\nwait 6");
        Assert.Equal(Highlighted(1), IconSprites());

        Scene.Build();
        L.Is3D = true;
        Run("press LogicManager ConfirmIndex 2\npress LogicManager OnClickARButton");
        Assert.Equal(new bool[8], Scans());
        Assert.False(L.TipBar.activeSelf);

        Scene.Build();
        Run("press LogicManager ConfirmIndex 9\nwait 6");
        Assert.Equal(Highlighted(0), IconSprites());
        Assert.Equal(Only(1, 2, 3, 4, 5, 6, 7, 8), Scans());
    }

    [Fact]
    public void Job3_ConfirmIndexPicksAHomeAndIgnoresOthers()
    {
        Run("press LogicManager ConfirmIndex 7\npress LogicManager ConfirmIndex 0\npress LogicManager ConfirmIndex 10\nwait 6");
        Assert.Equal(7, L.HomeIndex);
        Assert.Equal(Only(7), Scans());
    }

    [Fact]
    public void Job4_WhichPicturesScanForEachHome()
    {
        int[][] scanned = { new int[0], new[] { 1, 5, 8 }, new int[0], new[] { 3 }, new[] { 2, 4, 6 }, new int[0], new[] { 7 }, new int[0], new[] { 1, 2, 3, 4, 5, 6, 7, 8 } };
        for (int home = 1; home <= 9; home++)
        {
            L.HomeIndex = home;
            L.ConfirmWhichHomeCanScan();
            Assert.Equal(Only(scanned[home - 1]), Scans());
        }
    }

    [Fact]
    public void Job5_ArrowFoldsAndUnfoldsTheMenu()
    {
        Run("press LogicManager OnClickJianTou\nwait 0.75");
        Assert.InRange(L.IconsParent.transform.localPosition.x, 10, 30);
        Run("wait 0.75");
        Assert.Equal(65, L.IconsParent.transform.localPosition.x);
        Assert.Equal("JianTouLeft", L.JianTouButton.GetComponent<Image>().sprite.name);
        Run("press LogicManager OnClickJianTou\nwait 1.5");
        Assert.Equal(-37, L.IconsParent.transform.localPosition.x);
        Assert.Equal("JianTouRight", L.JianTouButton.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void Job6_EachHomeButtonShowsItsPage()
    {
        string[] buttons = { "FirstHomeButton", "SecondHomeButton", "ThreeHomeButton", "FourHomeButton", "FiveHomeButton", "SixHomeButton", "SevenButton", "EightHomeButton" };
        Run("wait 6");
        for (int home = 1; home <= 8; home++)
        {
            Object.Instantiate(L.ImageTargets[0].IconOf().MyXuliezhen, L.XuLieZhenParent.transform);
            Run("press LogicManager " + buttons[home - 1] + "\nwait 1");
            Assert.Equal(Enumerable.Range(1, 8).Select(i => i == home).ToArray(), Enumerable.Range(0, 8).Select(i => L.HomeIcon.transform.GetChild(i).gameObject.activeSelf).ToArray());
            Assert.True(L.HomeIcon.activeSelf && L.UIbg.activeSelf);
            Assert.False(StarGroup.activeSelf);
            Assert.Equal(-976, L.TargetTittleParent.transform.localPosition.x);
            Assert.Equal(0, L.XuLieZhenParent.transform.childCount);
            Assert.Equal(Highlighted(home), IconSprites());
            Assert.Equal(new bool[8], Scans());
            Run("press LogicManager OnclickScanButton");
            Assert.Equal(home, L.HomeIndex);
        }
    }

    [Fact]
    public void Job7_ScanAgainScansTheNextHomeOrAll()
    {
        Run("wait 6\npress LogicManager SecondHomeButton\npress LogicManager OnclickScanButton");
        Assert.True(StarGroup.activeSelf && L.Star.GetComponent<Animator>().enabled);
        Assert.False(L.UIbg.activeSelf || L.HomeIcon.activeSelf);
        Assert.Equal(Only(1, 5, 8), Scans());

        Run("press LogicManager ConfirmIndex 9\npress LogicManager FourHomeButton\npress LogicManager OnclickScanButton");
        Assert.Equal(Only(1, 2, 3, 4, 5, 6, 7, 8), Scans());
    }

    [Fact]
    public void Job8_CloseARClearsFramesAndScansAgain()
    {
        Run("press LogicManager ConfirmIndex 4\nwait 6\npress LogicManager FirstHomeButton");
        Object.Instantiate(L.ImageTargets[0].IconOf().MyXuliezhen, L.XuLieZhenParent.transform);
        L.TargetTittleParent.transform.localPosition = new Vector3(0, 57, 0);
        Run("press LogicManager CloseARButton\nwait 1");
        Assert.Equal(0, L.XuLieZhenParent.transform.childCount);
        Assert.Equal(-976, L.TargetTittleParent.transform.localPosition.x);
        Assert.True(StarGroup.activeSelf && L.Star.GetComponent<Animator>().enabled);
        Assert.False(L.UIbg.activeSelf);
        Assert.Equal(Only(3), Scans());
    }

    [Fact]
    public void Job9_HighlightAndDimAnIcon()
    {
        Run("press Icon3 HighlightmyIcon\nwait 1.5");
        Assert.Equal("Icon3Light", L.ICons[2].sprite.name);
        Assert.False(L.ShowIcon1);
        Assert.Equal(65, L.IconsParent.transform.localPosition.x);
        Run("press Icon3 DimmyIcon");
        Assert.Equal("Icon3", L.ICons[2].sprite.name);

        L.ICons[0].GetComponent<HighLightIcon>().IsIcon1 = true;
        Run("press Icon1 HighlightmyIcon\nwait 1.5");
        Assert.True(L.ShowIcon1);
        Assert.Equal(-37, L.IconsParent.transform.localPosition.x);
    }

    [Fact]
    public void Job10_ShowTargetTittleShowsOnlyThatTitle()
    {
        L.ShowTargetTittle("Target5");
        L.ShowTargetTittle("Target3");
        Transform tittles = L.TargetTittleParent.transform.GetChild(0);
        Assert.Equal(Only(3), Enumerable.Range(0, 8).Select(i => tittles.GetChild(i).gameObject.activeSelf).ToArray());
    }

    [Fact]
    public void Job11_FoundShowsAndArmsOnlyWhileScanned_LostHides()
    {
        Run("press LogicManager ConfirmIndex 2\nwait 6\nlost Target1\nlost Target2");
        Assert.False(L.ImageTargets[0].transform.GetChild(0).gameObject.activeSelf);
        Run("found Target1\nfound Target2");
        Assert.True(L.ImageTargets[0].IconOf().ShootRay);
        Assert.True(L.ImageTargets[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(L.ImageTargets[1].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void Job12_GazeOverThreeSecondsChoosesTheIcon()
    {
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target1\naim Target1\nwait 2.9");
        Assert.True(L.ImageTargets[0].IconOf().ShootRay);
        Run("wait 0.6\nwait 3");
        Assert.Equal(0, L.ImageTargets[0].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color.a);
        AssertChosen("Target1");
    }

    [Fact]
    public void Job12_Rules_NotScannedTargetIsNotTaken()
    {
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target2\naim Target2\nwait 7");
        Assert.False(L.TargetTittleParent.activeSelf);
        Assert.Equal(0, L.XuLieZhenParent.transform.childCount);
        Assert.Equal(Only(1, 5, 8), Scans());
    }

    [Fact]
    public void Job12_Rules_TapOrClickOnAnIconChooses_OnEmptySpaceNothing()
    {
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target1\ntouch 540 960\nclick 540 960\nwait 3");
        Assert.True(L.ImageTargets[0].IconOf().ShootRay);
        Run("touch 240 1260\nwait 3.5");
        AssertChosen("Target1");

        Scene.Build();
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target5\nclick 240 660\nwait 3.5");
        AssertChosen("Target5");
    }

    [Fact]
    public void Job12_Rules_SecondChoiceReplacesTheFirstCopy()
    {
        Run("press LogicManager ConfirmIndex 9\nwait 6\nfound Target1\nclick 240 1260\nwait 3.5");
        GameObject first = L.XuLieZhenParent.transform.GetChild(0).gameObject;
        Run("press LogicManager OnclickScanButton\nfound Target5\nclick 240 660\nwait 3.5");
        AssertChosen("Target5");
        Assert.NotSame(first, L.XuLieZhenParent.transform.GetChild(0).gameObject);
    }

    [Fact]
    public void Job13_DynamicRecognitionAddsABoundTarget()
    {
        Run("reco key7 500 300");
        TartgetDynamic dynamic = GameObject.Find("TartgetDynamic").GetComponent<TartgetDynamic>();
        GameObject added = dynamic.Bindings["key7"];
        Assert.Same(dynamic.transform.parent, added.transform.parent);
        Assert.Equal((5f, 3f), (added.GetComponent<ImageTargetBehaviour>().PixelWidth, added.GetComponent<ImageTargetBehaviour>().PixelHeight));
        Assert.Equal("(1, 1, 5.4)", added.transform.GetChild(0).localScale.ToString());
        Assert.NotNull(added.transform.GetChild(0).GetComponent<BoxCollider>());
        dynamic.OnDynamicReco(new RecoResult { keyType = (KeyType)1, KeyId = "key8", Width = 500, Height = 300 });
        Assert.Null(dynamic.Bindings["key8"].GetComponent<Target>());
    }
}

static class TargetExtensions
{
    public static CheckIcon IconOf(this GameObject target) => target.transform.GetChild(0).GetComponent<CheckIcon>();
}
