using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BrivaRix.HiBase.Common;
using BrivaRix.HiPlay.View;
using BrivaRix.HiPlay.View.Data;
using BrivaRix.HiPlay.WordBound;
using BrivaRix.HiPlayView.View;
using BrivaRix.UIFramework;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the play screen does, on the example's scene, started by GameMain and run on the stand-in's
/// player loop.
/// </summary>
public class PlayScreenTests
{
    /// <summary>
    /// Row pitch of the record grid: one cell plus the gap between blocks; the row-slide test
    /// measures positions against it.
    /// </summary>
    private static float Step => WordBoundPlayViewController.GetSize() + WordBoundPlayViewController.BlockSize();

    /// <summary>
    /// Runs one 0.02 s frame before returning, so the scene has had its first update before any
    /// test reads it.
    /// </summary>
    private static PlayScene Start(string word = "WORDS", int width = 1080, int height = 2340)
    {
        var scene = new PlayScene(width, height, word);
        Host.RunFrame(0.02f);
        return scene;
    }

    private static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
        {
            Host.RunFrame(deltaTime);
        }
    }

    /// <summary>
    /// Finds an instance field by its exact name on the object's runtime type; a private field
    /// declared only on a base class is not found, and GetValue then throws a
    /// NullReferenceException.
    /// </summary>
    private static T Get<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
    }

    /// <summary>
    /// The game state behind the play view, held in its "ctrl" field; its ShowDatas and Letters are
    /// what the show row displays.
    /// </summary>
    private static WordBoundPlayController Game(PlayScene scene) => Get<WordBoundPlayController>(scene.PlayView, "ctrl");

    private static List<ShowItem> Cells(PlayScene scene) => Get<List<ShowItem>>(scene.ShowWindow, "items");

    private static RectTransform Rect(Component component) => (RectTransform)component.transform;

    /// <summary>
    /// Whether the cell's BtnAniController stored in the named field is playing.
    /// </summary>
    private static bool Playing(ShowItem cell, string animation) => Get<BtnAniController>(cell, animation).IsPlay();

    /// <summary>
    /// Puts a letter in a show cell and marks it filled; a hint alone leaves the cell's state
    /// unchanged.
    /// </summary>
    private static void Fill(GameGridShowData cell, GameCharData letter)
    {
        cell.GameCharData = letter;
        cell.State = ShowState.Fill;
    }

    [Fact]
    public void StartLaysOutTheShowRowAndTheRecordGrid()
    {
        var scene = Start("WORD", 750, 1334);
        var cells = Cells(scene);
        // Four cells on a 750-wide screen sit 139 apart and are centred on zero: -1.5 × 139 =
        // -208.5, then -69.5, 69.5 and 208.5.
        Assert.Equal(new[] { -208.5f, -69.5f, 69.5f, 208.5f }, cells.Select(cell => Rect(cell).anchoredPosition.x));
        Assert.Equal(new Vector2(566, 149), Get<RectTransform>(scene.ShowWindow, "bgRect").sizeDelta);
        var rows = Get<List<RecordRowItem>>(scene.RecordWindow, "recordItems");
        // Record rows stack downward at the same 139 pitch, starting at zero.
        Assert.Equal(new[] { 0f, 139, 278, 417 }, rows.Select(row => Rect(row).anchoredPosition.y));
        Assert.Equal(new Vector2(566, 566), Get<RectTransform>(scene.RecordWindow, "bgRect").sizeDelta);
    }

    [Fact]
    public void ShowRowDisplaysLettersHintsAndPlaces()
    {
        var scene = Start();
        var game = Game(scene);
        var cells = Cells(scene);
        var datas = game.ShowDatas;
        // Of the five cells, 0 and 1 hold letters, 2 holds only a hint, 3 holds both a hint and a
        // letter, and 4 is empty.
        Fill(datas[0], game.Letters[0]);
        Fill(datas[1], game.Letters[1]);
        datas[2].HintData = new HintData { IsHint = true, CharData = game.Letters[2] };
        datas[3].HintData = new HintData { IsHint = true, CharData = game.Letters[3] };
        Fill(datas[3], game.Letters[3]);
        scene.ShowWindow.Refresh(datas, true);

        // The hint-only cell 2 shows its hint letter, so the first four cells still spell WORD.
        Assert.Equal("WORD", string.Concat(cells.Take(4).Select(cell => Get<Text>(cell, "txt").text)));
        // Hint-only text is drawn at 0.7 alpha.
        Assert.Equal(0.7f, Get<Text>(cells[2], "txt").color.a, 3);
        Assert.Equal(new[] { "ShowLetterBG", "ShowLetterBG", "ShowTipBG", "ShowLetterBG", "ShowLetterBG" }, cells.Select(cell => Get<Image>(cell, "bg").sprite.name));
        Assert.False(Get<GameObject>(cells[4], "showPoint").activeSelf);
        // The rightmost filled cell is the boundary; it holds a hint, so its extra-word card plays.
        Assert.Equal(new[] { false, false, false, true, false }, cells.Select(cell => Playing(cell, "showExistExtraWordBtnAni")));
        Assert.DoesNotContain(cells, cell => Playing(cell, "showBtnAni"));
        Assert.Equal("ShowTipBG", Get<BtnAniController>(cells[3], "showExistExtraWordBtnAni").GetComponentBindTool().GetImage("CardBackgound").sprite.name);

        // Only the chosen cell plays its input animation.
        scene.ShowWindow.SetCurInput(2);
        Assert.Equal(new[] { false, false, true, false, false }, cells.Select(cell => Playing(cell, "inputBtnAni")));
        scene.ShowWindow.ShowItem(false);
        Assert.DoesNotContain(cells, cell => cell.gameObject.activeSelf);
        scene.ShowWindow.ShowItem(true);
        Assert.All(cells, cell => Assert.True(cell.gameObject.activeSelf));

        // The argument is one past the cell index: 2 gives cells[1]'s hint effect point, and an
        // index past the row, such as 99, gives the zero vector.
        Assert.Equal(cells[1].GetHintEffectPoint().position, scene.ShowWindow.GetItemPosition(2));
        Assert.Equal(Vector3.zero, scene.ShowWindow.GetItemPosition(99));
        var view = scene.ShowWindow.GetViewData();
        // With five letters on a 1080 × 2340 screen the view reports a font size of 96 and the
        // cell scale from WordBoundPlayViewController.GetScale.
        Assert.Equal(96, view.FontSize);
        Assert.Equal(WordBoundPlayViewController.GetScale(), view.CellScale.x);
        Assert.Equal(cells.Select(cell => Get<GameObject>(cell, "showPoint").transform.position), view.ViewDatas.Select(cell => cell.WorldPosition));

        // A cell given no show data is empty: its point hidden, on the tip background.
        cells[0].Refresh(null, 0);
        Assert.False(Get<GameObject>(cells[0], "showPoint").activeSelf);
        Assert.Equal("ShowTipBG", Get<Image>(cells[0], "bg").sprite.name);
    }

    [Fact]
    public void PressingACellCleansItAndTheCellsAfterIt()
    {
        var scene = Start();
        var game = Game(scene);
        var cells = Cells(scene);
        for (int i = 0; i < 5; i++)
        {
            Fill(game.ShowDatas[i], game.Letters[i]);
        }
        game.ShowDatas[3].HintData = new HintData { IsHint = true, CharData = game.Letters[3] };
        scene.ShowWindow.Refresh(game.ShowDatas);

        // Pressing cell 2 clears the letters of cells 2 to 4 at once, while cells 0 and 1 keep
        // theirs.
        cells[2].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { true, true, false, false, false }, game.ShowDatas.Select(cell => cell.GameCharData != null));
        // After 0.1 s the pressed cell's group is half faded and cell 4 sits 5 units below its
        // place; cell 1, left of the press, is untouched.
        Host.RunFrame(0.1f);
        Assert.Equal(0.5f, Get<CanvasGroup>(cells[2], "group").alpha, 3);
        Assert.Equal(-5, Rect(cells[4]).anchoredPosition.y, 3);
        Assert.Equal(1, Get<CanvasGroup>(cells[1], "group").alpha);
        Frames(2, 0.1f);
        // By 0.3 s the animations have ended: cell 3 still shows its point because it holds a
        // hint, so the visible letters are W, O and D, with D at hint alpha.
        Assert.Equal(new[] { true, true, false, true, false }, cells.Select(cell => Get<GameObject>(cell, "showPoint").activeSelf));
        Assert.Equal(0, Rect(cells[4]).anchoredPosition.y);
        Assert.Equal("WOD", string.Concat(cells.Where((cell, i) => i != 2 && i != 4).Select(cell => Get<Text>(cell, "txt").text)));
        Assert.Equal(0.7f, Get<Text>(cells[3], "txt").color.a, 3);
    }

    [Fact]
    public void ShowRowAnimationsPlayOnEveryCellInTurn()
    {
        var scene = Start();
        var cells = Cells(scene);
        // The wrong animation starts on every cell in the same call.
        scene.ShowWindow.RefreshWrongAnimation(Game(scene).ShowDatas);
        Assert.All(cells, cell => Assert.True(Playing(cell, "wrongBtnAni")));

        // The scale animation is staggered: the first frame (0.01 s) starts cell 0, and each
        // further 0.05 s frame starts one more cell, so after frame k cells 0 to k are playing.
        scene.ShowWindow.RefreshScaleAnimation(Game(scene).ShowDatas);
        for (int frame = 0; frame < 5; frame++)
        {
            Host.RunFrame(frame == 0 ? 0.01f : 0.05f);
            Assert.Equal(Enumerable.Range(0, 5).Select(i => i <= frame), cells.Select(cell => Playing(cell, "curBtnAni")));
        }
    }

    [Fact]
    public void RecordGridShowsGuessesSlidesRowsAndPoolsThem()
    {
        var scene = Start();
        var game = Game(scene);
        // Six guess records, each spelling the game's letters in their current order.
        var records = Enumerable.Range(0, 6).Select(r => new GameRecordData { RecordDatas = game.Letters.Select(letter => new GameGridShowData { GameCharData = letter }).ToList() }).ToList();
        // Two records in a grid of five rows: row 1 shows its guess and row 2 is blank.
        scene.RecordWindow.Init(scene.PlayView, records.GetRange(0, 2), 5);
        var rows = Get<List<RecordRowItem>>(scene.RecordWindow, "recordItems");
        Assert.Equal("WORDS", string.Concat(Get<List<RecordItem>>(rows[1], "items").Select(tile => Get<Text>(tile, "txt").text)));
        Assert.Equal("", Get<Text>(Get<List<RecordItem>>(rows[2], "items")[0], "txt").text);

        scene.RecordWindow.Refresh(records, true);
        // Copies the list, so the checks below keep the same six row objects whatever the window
        // later does with its own list.
        rows = rows.ToList();
        Assert.Equal(6, rows.Count);
        // The new row layout starts one cell size short of each row's place and slides down:
        // halfway after 0.1 s, in place after 0.21 s.
        Assert.Equal(Step - WordBoundPlayViewController.GetSize(), Rect(rows[1]).anchoredPosition.y, 3);
        Host.RunFrame(0.1f);
        Assert.Equal(Step - WordBoundPlayViewController.GetSize() / 2, Rect(rows[1]).anchoredPosition.y, 3);
        // The sixth row fades out over the same time (0.5 at 0.1 s, 0 at 0.21 s) while row 4 stays
        // fully shown.
        Assert.Equal(0.5f, Get<CanvasGroup>(rows[5], "CanvasGroup").alpha, 3);
        Host.RunFrame(0.11f);
        Assert.Equal(Step, Rect(rows[1]).anchoredPosition.y);
        Assert.Equal(0, Get<CanvasGroup>(rows[5], "CanvasGroup").alpha);
        Assert.Equal(1, Get<CanvasGroup>(rows[4], "CanvasGroup").alpha);

        var tile = Get<List<RecordItem>>(rows[5], "items").Last();
        // MyDestroy hides every row and gives rows and tiles back to BoundResourcesManager; the
        // next GetObj hands back the row and tile given back last.
        scene.RecordWindow.MyDestroy();
        Assert.DoesNotContain(rows, row => row.gameObject.activeSelf);
        Assert.Same(rows[5].gameObject, BoundResourcesManager.GetObj(scene.RecordRowPrefab));
        Assert.Same(tile.gameObject, BoundResourcesManager.GetObj(scene.RecordItemPrefab));
    }

    [Fact]
    public void RecordTipFadesInHoldsFadesOutAndEnds()
    {
        var tip = Start().RecordTip;
        var group = Get<CanvasGroup>(tip, "canvasGroup");
        var point = Get<RectTransform>(tip, "aniPoint").gameObject;
        var title = new TextData { Value = "Title", FontSize = 40 };
        var info = new TextData { Value = "Tip", FontSize = 30 };
        // The tip starts visible at alpha 0 and fades in: 0.5 after 0.1 s, fully shown by 1.65 s.
        tip.ShowTip(title, info);
        Assert.True(point.activeSelf);
        Assert.Equal(0, group.alpha);
        Host.RunFrame(0.1f);
        Assert.Equal(0.5f, group.alpha, 3);
        Host.RunFrame(0.15f);
        Host.RunFrame(1.4f);
        Assert.Equal(1, group.alpha);
        // After 1.85 s, another 0.1 s leaves it half faded out, and 0.15 s more hides its point.
        Host.RunFrame(0.2f);
        Host.RunFrame(0.1f);
        Assert.Equal(0.5f, group.alpha, 3);
        Host.RunFrame(0.15f);
        Assert.False(point.activeSelf);

        // Calling ShowTip again while a tip is showing restarts the fade from alpha 0.
        tip.ShowTip(title, info);
        Host.RunFrame(0.1f);
        tip.ShowTip(title, info);
        Assert.Equal(0, group.alpha);
        Host.RunFrame(0.1f);
        Assert.Equal(0.5f, group.alpha, 3);
        // EndGame hides the tip and zeroes its alpha at once, with no fade.
        tip.EndGame();
        Assert.False(point.activeSelf);
        Assert.Equal(0, group.alpha);
    }

    [Fact]
    public void RVButtonOpensTheTipWindowWhileRewardsAreLeft()
    {
        var scene = Start();
        var rvPoint = Get<GameObject>(scene.RVButton, "rvPoint");
        var press = scene.RVButton.GetComponent<Button>().onClick;
        var windows = HiUIManager.Instance.transform;
        var opened = windows.childCount;
        Assert.True(rvPoint.activeSelf);
        // The click sound is written to the console, so standard output is swapped for a
        // StringWriter during the press and restored before the asserts.
        var stdout = Console.Out;
        var console = new StringWriter();
        Console.SetOut(console);
        press.Invoke();
        Console.SetOut(stdout);
        Assert.Contains("audio: s_click", console.ToString());
        // One press opens one RVTipUI window as a new child of the UI manager.
        Assert.Equal(opened + 1, windows.childCount);
        Assert.Equal("RVTipUI", windows.GetChild(opened).name);

        // With no rewards left the point stays shown through five 0.5 s frames and hides on the
        // sixth, at 3 s; a press then opens no further window.
        Game(scene).RVRewardCount = 0;
        Frames(5, 0.5f);
        Assert.True(rvPoint.activeSelf);
        Host.RunFrame(0.5f);
        Assert.False(rvPoint.activeSelf);
        press.Invoke();
        Assert.Equal(opened + 1, windows.childCount);
    }

    [Fact]
    public void ShuffleButtonSpendsFreeShufflesThenCoins()
    {
        var scene = Start();
        var game = Game(scene);
        var letters = string.Concat(game.Letters.Select(letter => letter.Letter).OrderBy(c => c));
        var press = scene.ShuffleButton.GetComponent<Button>().onClick;
        var countPoint = Get<GameObject>(scene.ShuffleButton, "countPoint");
        var costPoint = Get<GameObject>(scene.ShuffleButton, "costPoint");
        // Three presses use the free shuffles, leaving 2, 1, then 0; the count is shown while any
        // remain and the cost appears when none do.
        for (int free = 2; free >= 0; free--)
        {
            press.Invoke();
            Assert.Equal(free.ToString(), Get<Text>(scene.ShuffleButton, "countText").text);
            Assert.Equal(free > 0, countPoint.activeSelf);
            Assert.Equal(free == 0, costPoint.activeSelf);
        }
        Assert.Equal("10", Get<Text>(scene.ShuffleButton, "costText").text);
        // The fourth press costs 10 coins and leaves 0, so this scene starts with 10.
        press.Invoke();
        Assert.Equal(0, game.Coin);
        var order = game.Letters;
        // With no coins and no free shuffles the press leaves the same letters list in place,
        // still holding the word's letters.
        press.Invoke();
        Assert.Same(order, game.Letters);
        Assert.Equal(letters, string.Concat(game.Letters.Select(letter => letter.Letter).OrderBy(c => c)));

        // A zero cost hides the cost display once the button is refreshed.
        game.ShuffleCost = 0;
        scene.ShuffleButton.Refresh();
        Assert.False(costPoint.activeSelf);
    }

    [Fact]
    public void BannerAdapterMoveMakesRoomForTheBanner()
    {
        var panel = Start().Panel;
        var move = panel.GetComponent<BannerAdapterMove>();
        var height = panel.rect.height;
        // Setting the same site twice shrinks the panel once: the top offset becomes -100, not
        // -200.
        move.SetBannerSite(BannerUISite.Top, 100);
        move.SetBannerSite(BannerUISite.Top, 100);
        Assert.Equal(height - 100, panel.rect.height, 3);
        Assert.Equal(-100, panel.offsetMax.y, 3);
        // Moving the banner to the bottom raises the bottom edge by 80 and returns the top offset
        // to zero; SetNormal clears both.
        move.SetBannerSite(BannerUISite.Down, 80);
        Assert.Equal(height - 80, panel.rect.height, 3);
        Assert.Equal(new Vector2(0, 80), panel.offsetMin);
        move.SetNormal();
        Assert.Equal(height, panel.rect.height, 3);
        Assert.Equal(Vector2.zero, panel.offsetMax);
    }

    [Fact]
    public void BannerAdapterScaleFitsTheBoardAndNeverGrowsIt()
    {
        var scene = Start();
        // A 750 × 1000 canvas scales the board to 0.75 to fit, while a 3000-high canvas leaves it
        // at 1 rather than enlarging it.
        scene.Canvas.sizeDelta = new Vector2(750, 1000);
        Host.RunFrame(0.02f);
        Assert.Equal(0.75f, scene.Board.localScale.x, 2);
        scene.Canvas.sizeDelta = new Vector2(750, 3000);
        Host.RunFrame(0.02f);
        Assert.Equal(1, scene.Board.localScale.x);
    }

    [Fact]
    public void BackgroundFillsTheScreenHeight()
    {
        // On 1080 × 2340 the background is 1637.2 high and 1.5 times that wide; on the landscape
        // 2340 × 1080 screen it is 1344 high.
        var size = Start().Background.sizeDelta;
        Assert.Equal(1637.2f, size.y, 1);
        Assert.Equal(1.5f * size.y, size.x, 2);
        Assert.Equal(1344, Start(width: 2340, height: 1080).Background.sizeDelta.y);
    }

    [Fact]
    public void BindPositionFollowsTheChosenAxis()
    {
        var scene = Start();
        var target = scene.ShuffleButton.transform;
        // The marker starts bound to the shuffle button's x, with its own y at -640.
        Assert.Equal(target.position.x, scene.Marker.position.x);
        Assert.Equal(-640, scene.Marker.position.y);
        var bind = scene.Marker.GetComponent<BindPosition>();
        // With only y bound, moving the target to (-100, -300) keeps the marker's x at 250 and
        // takes the target's y.
        PlayScene.Set(bind, "bindX", false);
        PlayScene.Set(bind, "bindY", true);
        target.position = new Vector3(-100, -300, 0);
        Host.RunFrame(0.02f);
        Assert.Equal(new Vector3(250, -300, 0), scene.Marker.position);
    }

    [Fact]
    public void ScreenAdaptiveMovesTheTitleWithTheScreenShape()
    {
        var scene = Start();
        // At width 1080 the title's y is 520 for height 1296, 610 for 1998, and 700 for both 2376
        // and 3000, so it does not rise above 700.
        foreach (var (height, y) in new[] { (1296, 520f), (1998, 610f), (2376, 700f), (3000, 700f) })
        {
            Screen.SetResolution(1080, height, true);
            Host.RunFrame(0.02f);
            Assert.Equal(y, scene.Title.anchoredPosition.y, 2);
        }
        // Raising "min" to 2.2 puts the 1998-high screen at the 700 position too.
        PlayScene.Set(scene.Title.GetComponent<ScreenAdaptive>(), "min", 2.2f);
        Screen.SetResolution(1080, 1998, true);
        Host.RunFrame(0.02f);
        Assert.Equal(700, scene.Title.anchoredPosition.y, 2);
    }

    [Fact]
    public void SetMyParentPutsTheChildAtTheParentsOrigin()
    {
        var scene = Start();
        var parent = scene.ShuffleButton.transform;
        // The parent and marker scales differ beforehand, so the checks show that SetMyParent
        // resets the local scale to one and the local position to zero, putting the marker on the
        // parent's position.
        parent.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        scene.Marker.localScale = new Vector3(2, 2, 2);
        scene.Marker.SetMyParent(parent);
        Assert.Same(parent, scene.Marker.parent);
        Assert.Equal(Vector3.zero, scene.Marker.localPosition);
        Assert.Equal(Vector3.one, scene.Marker.localScale);
        Assert.Equal(parent.position, scene.Marker.position);
    }
}
