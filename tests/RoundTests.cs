/*
 * Plays a round through the GameTest harness. Each test calls Open to set up a scene, then drives
 * it with Do commands, RunUntil predicates or single Engine.Frame steps, and checks scene objects,
 * sprite paths, rigidbody velocities and saved PlayerPrefs values. StartRound brings a round into
 * play. Tests that need a second opponent call OneOpponent and then reactivate scene.opponents[1]
 * themselves. Within a test, positions and values are set before the frame that should react to
 * them, and calling Open again replaces the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A round: loading, countdown, steering, bumps, knock-offs, the end and the results.
/// </summary>
public class RoundTests : GameTest
{
    [Fact]
    public void LoadingPlacesNineNamedOpponentsFillsTheBarThenOpensTheGame()
    {
        Open();
        Do("tap Play", "wait 3");
        // Opponent spawn points must match Tool.map element for element, in the same order.
        Assert.Equal(Tool.map, scene.opponents.Select(o => (Vector2)o.transform.position));
        // Counts distinct sprites among the name labels, so nine opponents with a repeated name
        // would fail.
        Assert.Equal(9, Get(scene.world, "Names").transform.Cast<Transform>().Select(t => SpriteOf(t.gameObject)).Distinct().Count());
        Assert.Equal(1, Get(scene.loading, "bar").GetComponent<Image>().fillAmount, 3);
        Assert.False(scene.loading.activeSelf);
        Assert.True(scene.game.activeSelf);
    }

    [Fact]
    public void CountdownRunsThreeTwoOneStartThenTheRoundStarts()
    {
        Open();
        Do("tap Play");
        RunUntil(() => scene.game.activeSelf);
        GameObject countdown = Get(scene.game, "countdown");
        // The list is seeded with the sprite showing when the game opens, so the first number is
        // kept. A sprite is only appended when it changes, so a number shown for many frames is
        // recorded once.
        var shown = new System.Collections.Generic.List<string> { SpriteOf(countdown) };
        RunUntil(() =>
        {
            if (SpriteOf(countdown) != shown.Last())
            {
                shown.Add(SpriteOf(countdown));
            }
            return Tool.isStart;
        });
        // Every sprite path carries the FightUsing/ prefix.
        Assert.Equal(new[] { "3@2x", "2@2x", "1@2x", "Start" }.Select(s => "FightUsing/" + s), shown);
        Assert.False(countdown.activeSelf);
    }

    [Fact]
    public void SwipeSteersThePlayerAndAMover()
    {
        Open();
        // The mover is built before StartRound, so it is already in the scene when the swipe
        // happens.
        GameObject mover = new GameObject("mover");
        mover.AddComponent<Rigidbody2D>();
        mover.AddComponent<move>();
        PlayerCntroller player = StartRound();
        Do("swipe 200 0");
        // A rightward swipe of 200 gives the player (2.5, 0) and turns it to 90 degrees, while the
        // mover gets (3, 0).
        Assert.Equal(new Vector2(2.5f, 0), player.rigid.velocity);
        Assert.Equal(90, player.transform.eulerAngles.z, 3);
        Assert.Equal(new Vector2(3, 0), mover.GetComponent<Rigidbody2D>().velocity);
        Open(); // the mover goes with the old scene and no longer hears swipes
        Do("swipe 0 200");
        // The angle is still the 90 from the first swipe, so the later vertical swipe turned
        // nothing.
        Assert.Equal(90, mover.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void BumpPushesTheSmallerHarderAndGivesControlBack()
    {
        Open();
        PlayerCntroller player = StartRound();
        AIController opponent = OneOpponent();
        // The opponent is size 2, so the player is the smaller of the two.
        opponent.numsize = 2;
        player.transform.position = new Vector3(0, 0, -1);
        // At 0.9 units apart the two overlap, and a single frame is enough to register the bump.
        opponent.transform.position = new Vector3(0.9f, 0, 0);
        Engine.Frame();
        Assert.Equal(scene.opponents[0], player.lastOne);
        Assert.Equal(player.gameObject, opponent.lastOne);
        // The smaller player leaves at 12 and the larger opponent at 3, four times slower.
        Assert.Equal(12, player.rigid.velocity.magnitude, 3);
        Assert.Equal(3, opponent.rigid.velocity.magnitude, 3);
        // The player is pushed toward negative x, away from the opponent placed on its right.
        Assert.True(player.rigid.velocity.x < 0);
        Assert.False(player.isControl);
        // Control comes back once 0.6 seconds have passed.
        Do("wait 0.6");
        Assert.True(player.isControl);
    }

    [Fact]
    public void OpponentsWanderBetweenAnchors()
    {
        Open();
        StartRound().isControl = false;
        AIController opponent = OneOpponent();
        Vector2 spawn = opponent.transform.position;
        // Passes once the opponent comes within 0.15 of an anchor other than its spawn point, so
        // standing still at spawn never counts.
        RunUntil(() => Tool.MovePointList.Any(p => p != spawn && Vector2.Distance(p, opponent.transform.position) < 0.15f));
    }

    [Fact]
    public void KnockedOffOpponentDiesFadesAndTheBumperGrows()
    {
        Open();
        PlayerCntroller player = StartRound();
        AIController opponent = OneOpponent();
        // A second opponent stays active after the kill. The win test shows that clearing every
        // opponent opens the Win panel.
        scene.opponents[1].SetActive(true);
        // Marking the player as the last one to touch the opponent credits the knock-off to the
        // player.
        opponent.lastOne = player.gameObject;
        // A y of 9 puts the opponent off the platform.
        opponent.transform.position = new Vector3(0, 9, 0);
        Engine.Frame();
        Assert.True(opponent.isDead);
        Assert.Equal(2, player.numsize);
        Assert.Equal("Character/Two/Red", SpriteOf(player.gameObject));
        Assert.Equal("Character/Two/Red", SpriteOf(Get(player.gameObject, "Shadow")));
        // One knock-off is worth 5 stars and 1 kill, shown as single digit sprites.
        Assert.Equal((5, 1), (player.Star, player.Kill));
        Assert.Equal("Number/5", SpriteOf(Get(scene.game, "Score_One")));
        Assert.Equal("Number/1", SpriteOf(Get(scene.game, "Kill")));
        // Growing to size 2 also widens the camera to 5.2 and moves the arrow to -0.7.
        Assert.Equal(5.2f, Camera.main.orthographicSize, 3);
        Assert.Equal(-0.7f, player.arrowTransform.localPosition.y, 3);
        // After 1.1 seconds the fade has finished, and the opponent and its label Names/1 are both
        // hidden.
        Do("wait 1.1");
        Assert.False(opponent.gameObject.activeSelf);
        Assert.False(Get(scene.world, "Names/1").activeSelf);
    }

    [Fact]
    public void NameLabelsFollowTheirCharacterHigherAsItGrows()
    {
        Open();
        Do("tap Play", "wait 1");
        GameObject label = Get(scene.world, "Names/1");
        // The label sits 0.7 above opponents[0] at its starting size.
        Assert.Equal((Vector2)(scene.opponents[0].transform.position + new Vector3(0, 0.7f, 0)), (Vector2)label.transform.position);
        scene.opponents[0].SendMessage("BecomeBigger", 4);
        Engine.Frame();
        // After BecomeBigger with 4, the offset rises to 0.9.
        Assert.Equal((Vector2)(scene.opponents[0].transform.position + new Vector3(0, 0.9f, 0)), (Vector2)label.transform.position);
    }

    [Fact]
    public void WinOpensThePanelCountsAndUnlocksPurpleThenYellow()
    {
        // Starting from 9 saved wins, one win reaches 10 and unlocks only purple. Starting from
        // 19, it reaches 20 and yellow is unlocked as well.
        foreach ((int wins, int purple, int yellow) in new[] { (9, 1, 0), (19, 1, 1) })
        {
            PlayerPrefs.SetInt("win", wins);
            Open();
            StartRound();
            // With no opponent left active, the next frame counts as a win.
            scene.opponents.ForEach(o => o.SetActive(false));
            Engine.Frame();
            Assert.True(Get(scene.game, "Win").activeSelf);
            Assert.Equal(wins + 1, PlayerPrefs.GetInt("win"));
            Assert.Equal((purple, yellow), (Tool.GetSkin(Skin.Purple), Tool.GetSkin(Skin.Yellow)));
        }
    }

    [Fact]
    public void FallOffersOneReviveEachRoundThenLoses()
    {
        Open();
        PlayerCntroller player = StartRound();
        // A y of -9 is off the platform; z stays at -1, as for the player elsewhere.
        player.transform.position = new Vector3(0, -9, -1);
        Engine.Frame();
        Assert.True(scene.revive.activeSelf);
        // A timeScale of 0 pauses the round while the revive offer is shown.
        Assert.Equal(0, Time.timeScale);
        Do("tap Revive");
        Assert.False(scene.revive.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // A second fall in the same round skips the offer and goes straight to Lose.
        player.transform.position = new Vector3(0, -9, -1);
        Engine.Frame();
        Assert.False(scene.revive.activeSelf);
        Assert.True(Get(scene.game, "Lose").activeSelf);
        Do("tap Again");
        Assert.True(scene.startMenu.activeSelf);
        // A new round after Again offers the revive again.
        StartRound().transform.position = new Vector3(0, -9, -1);
        Engine.Frame();
        Assert.True(scene.revive.activeSelf);
    }

    [Fact]
    public void ResultsShowTheDigitsSaveTheStarsAndDoubleOnce()
    {
        Open();
        PlayerCntroller player = StartRound();
        (player.Star, player.Kill) = (12, 2);
        Get(scene.game, "Lose").SetActive(true);
        GameObject lose = Get(scene.game, "Lose");
        Assert.Equal(new[] { "SettlementNumber/1@2x", "SettlementNumber/2@2x" }, new[] { "One", "Two" }.Select(n => SpriteOf(Get(lose, "Score_Two/" + n))));
        Assert.Equal("SettlementNumber/2@2x", SpriteOf(Get(lose, "Kill")));
        // The 12 stars are already saved when the panel opens.
        Assert.Equal(12, Tool.GetDataInt());
        // Double is tapped twice but takes effect once: 12 becomes 24, the second digit shows 4
        // and the saved total is 24.
        Do("tap Double", "tap Double");
        Assert.Equal("SettlementNumber/4@2x", SpriteOf(Get(lose, "Score_Two/Two")));
        Assert.Equal(24, Tool.GetDataInt());
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        Open();
        PlayerCntroller player = StartRound();
        Do("swipe 200 0", "wait 0.5");
        Vector3 camera = Camera.main.transform.position;
        // The camera matches the player's x and y but keeps z at -10.
        Assert.Equal((player.transform.position.x, player.transform.position.y, -10f), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void AIControllersChaseAndClickToMoveFollowsThePointer()
    {
        Open();
        GameObject clicker = new GameObject("clicker");
        clicker.AddComponent<ClickToMove>();
        // The pointer is held 100 pixels right of screen centre. The clicker must come within 0.11
        // of the matching world point.
        Input.mousePosition = new Vector3(Camera.screenWidth / 2 + 100, Camera.screenHeight / 2, 0);
        Input.mouseHeld = true;
        Vector2 goal = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RunUntil(() => Vector2.Distance(clicker.transform.position, goal) <= 0.11f, 2);
        Input.mouseHeld = false;

        Do("tap Play", "wait 3");
        OneOpponent();
        scene.opponents[1].SetActive(true);
        scene.opponents[0].AddComponent<NormalAIController>();
        scene.opponents[1].AddComponent<EliteAIController>();
        // Two frames pass before the velocities are read.
        Engine.Frame();
        Engine.Frame();
        // The normal AI heads toward the only other active opponent at speed 3. The elite AI moves
        // at speed 1.
        Vector2 nearest = (scene.opponents[1].transform.position - scene.opponents[0].transform.position).normalized;
        Assert.Equal(nearest * 3, scene.opponents[0].GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, scene.opponents[1].GetComponent<Rigidbody2D>().velocity.magnitude, 3);
    }
}
