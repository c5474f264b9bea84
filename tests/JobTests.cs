// One test for each thing the app does, then the rules those rest on. Each runs the start
// program's scene and commands on the stand-ins; the scene is static, so the tests of this one
// class run in turn.
using System.Linq;
using hiar;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    static LogicManager Logic => LogicManager._instance;

    /// <summary>
    /// xUnit makes a new instance for each test, so each test starts from a freshly built scene. A
    /// test that calls Scene.Build again starts over midway.
    /// </summary>
    public JobTests() => Scene.Build();

    /// <summary>
    /// Each line goes through the start program's parser, so these strings use the same commands as
    /// typed input.
    /// </summary>
    static void Run(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            Program.Run(line);
        }
    }

    static bool[] Scans() => Logic.ImageTargets.Select(t => t.GetComponent<ImageTargetBehaviour>().StatScan).ToArray();

    /// <summary>
    /// Flags are 1-based. For example, Only(2, 4, 6) gives false, true, false, true, false, true,
    /// false, false.
    /// </summary>
    static bool[] Only(params int[] targets) => Enumerable.Range(1, 8).Select(targets.Contains).ToArray();

    static string[] IconSprites() => Logic.ICons.Select(icon => icon.sprite.name).ToArray();

    /// <summary>
    /// Highlighted(0) matches no icon, so all eight names come out plain.
    /// </summary>
    static string[] Highlighted(int home) => Enumerable.Range(1, 8).Select(i => "Icon" + i + (i == home ? "Light" : "")).ToArray();

    static GameObject StarGroup => Logic.Star.transform.parent.gameObject;

    /// <summary>
    /// This is the state expected after an icon is chosen. The title panel is back at x = 0, and
    /// only that target's title is shown under Tittles. TittleButtons is shown, one copy sits under
    /// XuLieZhenParent, UIbg is on, the star group is off, and no target scans.
    /// </summary>
    static void AssertChosen(string target)
    {
        Transform tittles = Logic.TargetTittleParent.transform;
        Assert.Equal(0, tittles.localPosition.x);
        Assert.Equal(new[] { target }, Enumerable.Range(0, 8).Select(tittles.GetChild(0).GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.True(tittles.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, Logic.XuLieZhenParent.transform.childCount);
        Assert.True(Logic.UIbg.activeSelf);
        Assert.False(StarGroup.activeSelf);
        Assert.Equal(new bool[8], Scans());
    }

    [Fact]
    public void CountdownFromFiveThenEntersAR()
    {
        Assert.True(Logic.TipBar.activeSelf);
        Assert.False(Logic.Tittle.activeSelf || Logic.UIbg.activeSelf || Logic.HomeIcon.activeSelf || Logic.TargetTittleParent.activeSelf);
        Assert.Equal(new bool[8], Scans());
        Assert.Equal(-37, Logic.IconsParent.transform.localPosition.x);
        Assert.Equal("JianTouRight", Logic.JianTouButton.GetComponent<Image>().sprite.name);
        string counted = Logic.CountDownText.text;
        // Each "wait 0.03" is one frame (ceil(0.9 - 0.001) = 1), so 150 waits make 5 seconds. The
        // text is appended only when it differs from the end of the record, so "543210" means each
        // number appeared once, in that order.
        for (int frame = 0; frame < 150; frame++)
        {
            Run("wait 0.03");
            counted += counted.EndsWith(Logic.CountDownText.text) ? "" : Logic.CountDownText.text;
        }
        Assert.Equal("543210", counted);
        Assert.False(Logic.TipBar.activeSelf);
        Assert.Equal(Only(1, 2, 3, 4, 5, 6, 7, 8), Scans());
    }

    [Fact]
    public void EnterARScansTheHomeAndHighlightsItsIcon()
    {
        // After the press, one second into the count, and two more seconds, the test expects the
        // count at 4 and home 5 scanning targets 2, 4 and 6.
        Run("press LogicManager ConfirmIndex 5\nwait 1\npress LogicManager OnClickARButton\nwait 2");
        Assert.False(Logic.TipBar.activeSelf);
        Assert.Equal("4", Logic.CountDownText.text);
        Assert.Equal(Only(2, 4, 6), Scans());
        Assert.Equal(Highlighted(5), IconSprites());
    }

    [Fact]
    public void Home1HighlightsIcon1_Is3DScansNothing_AllHomesHighlightNone()
    {
        // Six seconds outlast the five-second countdown.
        Run("press LogicManager ConfirmIndex 1\nwait 6");
        Assert.Equal(Highlighted(1), IconSprites());

        Scene.Build();
        Logic.Is3D = true;
        Run("press LogicManager ConfirmIndex 2\npress LogicManager OnClickARButton");
        Assert.Equal(new bool[8], Scans());
        Assert.False(Logic.TipBar.activeSelf);

        Scene.Build();
        Run("press LogicManager ConfirmIndex 9\nwait 6");
        Assert.Equal(Highlighted(0), IconSprites());
        Assert.Equal(Only(1, 2, 3, 4, 5, 6, 7, 8), Scans());
    }

    [Fact]
    public void ConfirmIndexPicksAHomeAndIgnoresOthers()
    {
        Run("press LogicManager ConfirmIndex 7\npress LogicManager ConfirmIndex 0\npress LogicManager ConfirmIndex 10\nwait 6");
        Assert.Equal(7, Logic.HomeIndex);
        Assert.Equal(Only(7), Scans());
    }

    [Fact]
    public void WhichPicturesScanForEachHome()
    {
        // Row home - 1 lists the targets that scan for that home. Homes 1, 3, 6 and 8 scan none,
        // and home 9 scans all eight.
        int[][] scanned = { new int[0], new[] { 1, 5, 8 }, new int[0], new[] { 3 }, new[] { 2, 4, 6 }, new int[0], new[] { 7 }, new int[0], new[] { 1, 2, 3, 4, 5, 6, 7, 8 } };
        for (int home = 1; home <= 9; home++)
        {
            Logic.HomeIndex = home;
            Logic.ConfirmWhichHomeCanScan();
            Assert.Equal(Only(scanned[home - 1]), Scans());
        }
    }

    [Fact]
    public void ArrowFoldsAndUnfoldsTheMenu()
    {
        Run("press LogicManager OnClickJianTou\nwait 0.75");
        // A linear move from -37 to 65 over 1.5 seconds passes 14 at its midpoint, which the range
        // 10 to 30 allows.
        Assert.InRange(Logic.IconsParent.transform.localPosition.x, 10, 30);
        Run("wait 0.75");
        Assert.Equal(65, Logic.IconsParent.transform.localPosition.x);
        Assert.Equal("JianTouLeft", Logic.JianTouButton.GetComponent<Image>().sprite.name);
        Run("press LogicManager OnClickJianTou\nwait 1.5");
        Assert.Equal(-37, Logic.IconsParent.transform.localPosition.x);
        Assert.Equal("JianTouRight", Logic.JianTouButton.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void EachHomeButtonShowsItsPage()
    {
        // The button method names are spelled as LogicManager's methods are, one per home from 1
        // to 8.
        string[] buttons = { "FirstHomeButton", "SecondHomeButton", "ThreeHomeButton", "FourHomeButton", "FiveHomeButton", "SixHomeButton", "SevenButton", "EightHomeButton" };
        Run("wait 6");
        for (int home = 1; home <= 8; home++)
        {
            // A copy is placed first, so the test can see that the button clears XuLieZhenParent.
            Object.Instantiate(Logic.ImageTargets[0].IconOf().MyXuliezhen, Logic.XuLieZhenParent.transform);
            Run("press LogicManager " + buttons[home - 1] + "\nwait 1");
            Assert.Equal(Enumerable.Range(1, 8).Select(i => i == home).ToArray(), Enumerable.Range(0, 8).Select(i => Logic.HomeIcon.transform.GetChild(i).gameObject.activeSelf).ToArray());
            Assert.True(Logic.HomeIcon.activeSelf && Logic.UIbg.activeSelf);
            Assert.False(StarGroup.activeSelf);
            Assert.Equal(-976, Logic.TargetTittleParent.transform.localPosition.x);
            Assert.Equal(0, Logic.XuLieZhenParent.transform.childCount);
            Assert.Equal(Highlighted(home), IconSprites());
            Assert.Equal(new bool[8], Scans());
            // The scan press that follows each page is what sets HomeIndex to that home.
            Run("press LogicManager OnclickScanButton");
            Assert.Equal(home, Logic.HomeIndex);
        }
    }

    [Fact]
    public void ScanAgainScansTheNextHomeOrAll()
    {
        Run("wait 6\npress LogicManager SecondHomeButton\npress LogicManager OnclickScanButton");
        Assert.True(StarGroup.activeSelf && Logic.Star.GetComponent<Animator>().enabled);
        Assert.False(Logic.UIbg.activeSelf || Logic.HomeIcon.activeSelf);
        Assert.Equal(Only(1, 5, 8), Scans());

        // After ConfirmIndex 9, the home page for 4 still leads to a scan of all eight targets.
        Run("press LogicManager ConfirmIndex 9\npress LogicManager FourHomeButton\npress LogicManager OnclickScanButton");
        Assert.Equal(Only(1, 2, 3, 4, 5, 6, 7, 8), Scans());
    }

    [Fact]
    public void CloseARClearsFramesAndScansAgain()
    {
        Run("press LogicManager ConfirmIndex 4\nwait 6\npress LogicManager FirstHomeButton");
        Object.Instantiate(Logic.ImageTargets[0].IconOf().MyXuliezhen, Logic.XuLieZhenParent.transform);
        // The title panel is moved away, so the test can see CloseARButton put it back at -976.
        Logic.TargetTittleParent.transform.localPosition = new Vector3(0, 57, 0);
        Run("press LogicManager CloseARButton\nwait 1");
        Assert.Equal(0, Logic.XuLieZhenParent.transform.childCount);
        Assert.Equal(-976, Logic.TargetTittleParent.transform.localPosition.x);
        Assert.True(StarGroup.activeSelf && Logic.Star.GetComponent<Animator>().enabled);
        Assert.False(Logic.UIbg.activeSelf);
        // Home 4 was confirmed, and by the table in WhichPicturesScanForEachHome, home 4 scans
        // only target 3.
        Assert.Equal(Only(3), Scans());
    }

    [Fact]
    public void HighlightAndDimAnIcon()
    {
        Run("press Icon3 HighlightmyIcon\nwait 1.5");
        Assert.Equal("Icon3Light", Logic.ICons[2].sprite.name);
        Assert.False(Logic.ShowIcon1);
        Assert.Equal(65, Logic.IconsParent.transform.localPosition.x);
        Run("press Icon3 DimmyIcon");
        Assert.Equal("Icon3", Logic.ICons[2].sprite.name);

        // The flag is set by hand, so Icon1 takes the IsIcon1 path.
        Logic.ICons[0].GetComponent<HighLightIcon>().IsIcon1 = true;
        Run("press Icon1 HighlightmyIcon\nwait 1.5");
        Assert.True(Logic.ShowIcon1);
        Assert.Equal(-37, Logic.IconsParent.transform.localPosition.x);
    }

    [Fact]
    public void ShowTargetTittleShowsOnlyThatTitle()
    {
        Logic.ShowTargetTittle("Target5");
        Logic.ShowTargetTittle("Target3");
        Transform tittles = Logic.TargetTittleParent.transform.GetChild(0);
        Assert.Equal(Only(3), Enumerable.Range(0, 8).Select(i => tittles.GetChild(i).gameObject.activeSelf).ToArray());
    }

    [Fact]
    public void FoundShowsAndArmsOnlyWhileScanned_LostHides()
    {
        // Home 2 scans targets 1, 5 and 8, so the find on Target2 is ignored and its icon stays
        // hidden after the loss.
        Run("press LogicManager ConfirmIndex 2\nwait 6\nlost Target1\nlost Target2");
        Assert.False(Logic.ImageTargets[0].transform.GetChild(0).gameObject.activeSelf);
        Run("found Target1\nfound Target2");
        Assert.True(Logic.ImageTargets[0].IconOf().ShootRay);
        Assert.True(Logic.ImageTargets[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Logic.ImageTargets[1].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void GazeOverThreeSecondsChoosesTheIcon()
    {
        // A gaze of 2.9 seconds is short of three. The next 0.6 seconds pass the mark, and the
        // further 3 seconds let the fade and the choice finish.
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target1\naim Target1\nwait 2.9");
        Assert.True(Logic.ImageTargets[0].IconOf().ShootRay);
        Run("wait 0.6\nwait 3");
        Assert.Equal(0, Logic.ImageTargets[0].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color.a);
        AssertChosen("Target1");
    }

    [Fact]
    public void NotScannedTargetIsNotTaken()
    {
        // Target2 does not scan for home 2, so its find is ignored and its CheckIcon is never
        // armed. Seven seconds of gaze then choose nothing.
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target2\naim Target2\nwait 7");
        Assert.False(Logic.TargetTittleParent.activeSelf);
        Assert.Equal(0, Logic.XuLieZhenParent.transform.childCount);
        Assert.Equal(Only(1, 5, 8), Scans());
    }

    [Fact]
    public void TapOrClickOnAnIconChooses_OnEmptySpaceNothing()
    {
        // At rest the camera is at (0, 5, -10), and pixel (540, 960), the screen's centre, casts
        // along x = 0, y = 5, where no icon is. Pixel (240, 1260) maps to x = (240 - 540) * 0.01 =
        // -3 and y = 5 + 3 = 8, which is Target1's icon.
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target1\ntouch 540 960\nclick 540 960\nwait 3");
        Assert.True(Logic.ImageTargets[0].IconOf().ShootRay);
        Run("touch 240 1260\nwait 3.5");
        AssertChosen("Target1");

        Scene.Build();
        // Pixel (240, 660) maps to (-3, 5 - 3 = 2), which is Target5's icon.
        Run("press LogicManager ConfirmIndex 2\nwait 6\nfound Target5\nclick 240 660\nwait 3.5");
        AssertChosen("Target5");
    }

    [Fact]
    public void SecondChoiceReplacesTheFirstCopy()
    {
        // Home 9 makes every target scan, so both choices below are possible.
        Run("press LogicManager ConfirmIndex 9\nwait 6\nfound Target1\nclick 240 1260\nwait 3.5");
        GameObject first = Logic.XuLieZhenParent.transform.GetChild(0).gameObject;
        Run("press LogicManager OnclickScanButton\nfound Target5\nclick 240 660\nwait 3.5");
        AssertChosen("Target5");
        // The second choice leaves one copy, and it is a new object rather than the first.
        Assert.NotSame(first, Logic.XuLieZhenParent.transform.GetChild(0).gameObject);
    }

    [Fact]
    public void DynamicRecognitionAddsABoundTarget()
    {
        Run("reco key7 500 300");
        TartgetDynamic dynamic = GameObject.Find("TartgetDynamic").GetComponent<TartgetDynamic>();
        GameObject added = dynamic.Bindings["key7"];
        Assert.Same(dynamic.transform.parent, added.transform.parent);
        // A key of 500 by 300 is expected to record 5 and 3.
        Assert.Equal((5f, 3f), (added.GetComponent<ImageTargetBehaviour>().PixelWidth, added.GetComponent<ImageTargetBehaviour>().PixelHeight));
        Assert.Equal("(1, 1, 5.4)", added.transform.GetChild(0).localScale.ToString());
        Assert.NotNull(added.transform.GetChild(0).GetComponent<BoxCollider>());
        // Key type 1 is not TYPE_IMAGE, and the test expects the bound object then to carry no
        // Target.
        dynamic.OnDynamicReco(new RecoResult { keyType = (KeyType)1, KeyId = "key8", Width = 500, Height = 300 });
        Assert.Null(dynamic.Bindings["key8"].GetComponent<Target>());
    }
}

static class TargetExtensions
{
    /// <summary>
    /// A target's icon is its first child, and this returns that child's CheckIcon.
    /// </summary>
    public static CheckIcon IconOf(this GameObject target) => target.transform.GetChild(0).GetComponent<CheckIcon>();
}
