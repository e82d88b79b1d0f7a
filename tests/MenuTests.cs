/*
 * Each test stores values through PlayerPrefs, opens a fresh scene and drives it with tap, type
 * and wait commands, then checks sprites, active flags, Tool's statics and stored values. Opening
 * again after a SetInt is how a test sees what the menus read when they start, so the order of
 * SetInt, Open and Do in each test matters. The store file is new for every test, so a test that
 * stores nothing begins with no stars, wins or settings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The start menu, the settings and the rank screen.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void NameFieldShowsTheStoredNameAndKeepsAnEditedOne()
    {
        // The name is stored before Open, so the field shows it when the menu starts; the typed
        // name must then reach the store.
        PlayerPrefs.SetString("name", "Ann");
        Open();
        Assert.Equal("Ann", Get(scene.startMenu, "Name").GetComponent<InputField>().text);
        Do("type Bob");
        Assert.Equal("Bob", PlayerPrefs.GetString("name"));
    }

    [Fact]
    public void DailyStarsAddOneHundredAndLockUntilAnotherDay()
    {
        Open();
        // The store is empty here, so the 100 stars come from this one tap alone.
        Do("tap DailyStar");
        Assert.Equal(100, Tool.GetDataInt());
        Open();
        Assert.False(Get(scene.startMenu, "DailyStar").GetComponent<Button>().interactable);
        // A stored year one back makes the last claim count as another day, so the reopened menu
        // offers the button again.
        PlayerPrefs.SetInt("year", System.DateTime.Now.Year - 1);
        Open();
        Assert.True(Get(scene.startMenu, "DailyStar").GetComponent<Button>().interactable);
    }

    [Fact]
    public void StarCountShowsDigitsThenThousandsWithKAndTheRankIcon()
    {
        // Stars are shown ones digit first over the slots One, Two, Three: 345 shows 5, 4, 3, and
        // 3500 shows K then 3, with Bronze for 7 and 345 and Platinum for 3500.
        foreach ((int stars, string[] shown, string icon) in new[] {
            (7, new[] { "7" }, "Bronze"),
            (345, new[] { "5", "4", "3" }, "Bronze"),
            (3500, new[] { "K", "3" }, "Platinum") })
        {
            PlayerPrefs.SetInt("star", stars);
            Open();
            GameObject star = Get(scene.startMenu, "star");
            // Only active slots are read, so the count of shown digits is checked as well as their
            // sprites.
            string[] digits = new[] { "One", "Two", "Three" }.Select(n => Get(star, n)).Where(o => o.activeSelf).Select(SpriteOf).ToArray();
            Assert.Equal(shown.Select(d => "StartNumber/" + d + "@2x"), digits);
            Assert.Equal("StartNumber/" + icon, SpriteOf(Get(scene.startMenu, "icon")));
        }
    }

    [Fact]
    public void SkinButtonsWrapAndShowLockedSkinsGreyWithTheirLock()
    {
        Open();
        // Left from the start skin Red lands on Yellow, and Right below comes back to Red.
        Do("tap Left");
        Assert.Equal(Skin.Yellow, Tool.skinCode);
        GameObject character = Get(scene.startMenu, "Character");
        Assert.Equal("Character/Three/Yellow", SpriteOf(character));
        // A red channel of 0.6 is the grey of a locked skin; an open one stays white.
        Assert.Equal(0.6f, character.GetComponent<SpriteRenderer>().color.r);
        Assert.Equal("Lock/Win20", SpriteOf(Get(scene.startMenu, "LockImage")));
        Assert.False(scene.startMenu.GetComponent<StartMenu>().playBtn.interactable);
        Assert.True(Get(scene.startMenu, "Try").activeSelf);
        Do("tap Right");
        Assert.Equal(Skin.Red, Tool.skinCode);
        Assert.Equal(Color.white, character.GetComponent<SpriteRenderer>().color);
        Assert.Equal("Lock/Choose", SpriteOf(Get(scene.startMenu, "LockImage")));
        Assert.True(scene.startMenu.GetComponent<StartMenu>().playBtn.interactable);
        PlayerPrefs.SetInt("win", 10); // ten wins open Purple, whatever its stored unlock says
        Open();
        // Two Lefts go Red, Yellow, Purple, so Purple shows white and playable once ten wins are
        // stored.
        Do("tap Left", "tap Left");
        Assert.Equal(Color.white, Get(scene.startMenu, "Character").GetComponent<SpriteRenderer>().color);
        Assert.True(scene.startMenu.GetComponent<StartMenu>().playBtn.interactable);
    }

    [Fact]
    public void TryingALockedSkinLetsItPlay()
    {
        Open();
        // Right from Red gives Blue; Try sets proSkin, and the player's sprite after Play uses it.
        Do("tap Right", "tap Try");
        Assert.Equal(Skin.Blue, Tool.proSkin);
        Assert.False(Get(scene.startMenu, "Try").activeSelf);
        Assert.Equal(Color.white, Get(scene.startMenu, "Character").GetComponent<SpriteRenderer>().color);
        Do("tap Play");
        Assert.Equal("Character/One/Blue", SpriteOf(scene.player));
    }

    [Fact]
    public void RankScreenHighlightsTheHeldRankAndShowsTheStarDigits()
    {
        // 450 stars give Silver_One, and the rank digits run ones first: 0, 5, 4, with the fourth
        // slot hidden.
        PlayerPrefs.SetInt("star", 450);
        Open();
        Do("tap Rank");
        Assert.Equal("Ranking/Silver_One", SpriteOf(Get(scene.rank, "grade")));
        Assert.Equal(1, Get(scene.rank, "Ranks/Silver_One/Image").GetComponent<Image>().color.a);
        Assert.Equal(0, Get(scene.rank, "Ranks/Gold_One/Image").GetComponent<Image>().color.a);
        GameObject digits = Get(scene.rank, "star/starManage");
        Assert.Equal(new[] { "Ranking/0@3x", "Ranking/5@3x", "Ranking/4@3x" }, new[] { "One", "Two", "Three" }.Select(n => SpriteOf(Get(digits, n))));
        Assert.False(Get(digits, "Four").activeSelf);
        // Back clears the highlight, so the alpha of the held rank falls to 0 again.
        Do("tap Back");
        Assert.Equal(0, Get(scene.rank, "Ranks/Silver_One/Image").GetComponent<Image>().color.a);
    }

    [Fact]
    public void ClickOnAHigherRankShowsItsNeedForASecond()
    {
        PlayerPrefs.SetInt("star", 450);
        Open();
        Do("tap Rank", "tap Silver_One");
        Assert.True(Get(scene.rank, "star").activeSelf);
        // The tip for a higher rank reads its need most significant digit first, 1, 2, 0, 0,
        // unlike the star digits, and hides the star count while shown.
        Do("tap Gold_One");
        GameObject tip = Get(scene.rank, "Four_tip");
        Assert.True(tip.activeSelf);
        Assert.False(Get(scene.rank, "star").activeSelf);
        Assert.Equal(new[] { "1", "2", "0", "0" }.Select(d => "Ranking/" + d + "@3x"), new[] { "One", "Two", "Three", "Four" }.Select(n => SpriteOf(Get(tip, "num_" + n))));
        // One second later the tip is gone and the star count is back.
        Do("wait 1");
        Assert.False(tip.activeSelf);
        Assert.True(Get(scene.rank, "star").activeSelf);
    }

    [Fact]
    public void TogglesSetVibrationAndSound()
    {
        Open();
        // The first tap turns shaking off from its default on; the second turns it on and vibrates
        // once.
        Do("tap Settings", "tap Shake");
        Assert.False(Tool.isShake);
        // Handheld.vibrations is static and never reset between tests, so only the rise by one is
        // checked.
        int vibrations = Handheld.vibrations;
        Do("tap Shake");
        Assert.True(Tool.isShake);
        Assert.Equal(vibrations + 1, Handheld.vibrations);
        Do("tap Sound");
        // Reopening shows that the sound setting was stored, and Play then mutes the player's
        // AudioSource.
        Open();
        Do("tap Settings");
        Assert.False(Get(scene.settings, "Sound").GetComponent<Toggle>().isOn);
        Do("tap Back", "tap Play");
        Assert.True(scene.player.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void SkinClickPicksTheSkinOfTheRankAndReturns()
    {
        // With 1200 stars the Skin button picks Green and leaves settings for the start menu.
        PlayerPrefs.SetInt("star", 1200);
        Open();
        Do("tap Settings", "tap Skin");
        Assert.Equal(Skin.Green, Tool.skinCode);
        Assert.False(scene.settings.activeSelf);
        Assert.True(scene.startMenu.activeSelf);
    }

    [Fact]
    public void MapChoiceShowsThatMapAndItsAnchorsFeedWanderAndSpawns()
    {
        Open();
        Do("tap Map2");
        GameObject maps = Get(scene.world, "Maps");
        Assert.True(Get(maps, "Arena2").activeSelf);
        Assert.False(Get(maps, "Arena1").activeSelf);
        // The anchors are the children of Arena2/point in child order; Vector2's Equals allows
        // 1e-5, so small float differences still compare equal.
        Vector2[] anchors = Get(maps, "Arena2/point").transform.Cast<Transform>().Select(t => (Vector2)t.position).ToArray();
        Assert.Equal(anchors, Tool.MovePointList);
        // After three seconds each opponent stands on the anchor of the same index.
        Do("tap Play", "wait 3");
        Assert.Equal(anchors, scene.opponents.Select(o => (Vector2)o.transform.position));
    }
}
