/*
 * Presses keys through the menus and checks which highlight or back image is active, which page is
 * open, which clip plays and when the engine is told to quit. It covers the start menu and its
 * pages, the difficulty menu, the pause after a page change, and the win and game-over screens
 * with their reset back to the start page.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    static string Highlight(UIManager ui) => Active(ui.ColorStart, ui.ColorStory, ui.ColorManual, ui.ColorCredit, ui.ColorExit);

    static string Difficulty(UIManager ui) => Active(ui.EasyBack, ui.NormalBack, ui.HardBack, ui.UltimateBack);

    [Fact]
    public void StartMenuWrapsBothWaysStepsWhileHeldAndXJumpsToExit()
    {
        UIManager ui = New().uiManager;
        // Start is highlighted and clip1 plays before any key is pressed.
        Assert.Equal("ColorStart", Highlight(ui));
        Assert.Equal("clip1", ui.GetComponent<AudioSource>().playing.name);

        // Up from Start wraps to Exit, and Down wraps back to Start.
        Step(KeyCode.UpArrow);
        Assert.Equal("ColorExit", Highlight(ui));
        Step(KeyCode.DownArrow);
        Assert.Equal("ColorStart", Highlight(ui));
        // Holding Down for 14 frames steps twice, Start to Story to Manual.
        Frames(14, KeyCode.DownArrow);
        Assert.Equal("ColorManual", Highlight(ui));
        // X jumps straight to Exit. The two taps of Down then wrap through Start to Story.
        Tap(KeyCode.X);
        Assert.Equal("ColorExit", Highlight(ui));
        // A new press steps at once, between the held key's steps.
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.DownArrow);
        Assert.Equal("ColorStory", Highlight(ui));
    }

    [Fact]
    public void StoryManualAndCreditsOpenOnZAndCloseOnX()
    {
        UIManager ui = New().uiManager;
        foreach (GameObject page in new[] { ui.StoryUI, ui.ManualUI, ui.CreditUI })
        {
            // The highlight stays put when a page closes, so each pass steps one further: Story,
            // Manual, then Credit.
            Step(KeyCode.DownArrow);
            Tap(KeyCode.Z);
            Assert.True(page.activeSelf);
            Assert.False(ui.StartUI.activeSelf);
            Tap(KeyCode.X);
            Assert.True(ui.StartUI.activeSelf);
            Assert.False(page.activeSelf);
        }
    }

    [Fact]
    public void ExitEscapeAndGameOverExitQuit()
    {
        New();
        // X then Z chooses Exit. Escape during play also quits.
        Tap(KeyCode.X);
        Tap(KeyCode.Z);
        Assert.True(EngineLoop.quit);

        New();
        StartGame();
        Tap(KeyCode.Escape);
        Assert.True(EngineLoop.quit);

        UIManager ui = New().uiManager;
        StartGame();
        FireUntil(ui.GameOverUI, 2000);
        // Down alone only moves the selection without quitting, and the following Z quits.
        Tap(KeyCode.DownArrow);
        Assert.False(EngineLoop.quit);
        Tap(KeyCode.Z);
        Assert.True(EngineLoop.quit);

        // With StartHP 2, the shots from one tap are enough to reach the win screen.
        ui = New(s => s.enemy.StartHP = 2).uiManager;
        StartGame();
        Tap(KeyCode.Z);
        Bomb(1000, ui.ClearUI);
        Step(KeyCode.DownArrow);
        Tap(KeyCode.Z);
        Assert.True(EngineLoop.quit);
    }

    [Fact]
    public void DifficultyMenuWrapsTurnsItsBacksAndStartsTheChosenGame()
    {
        UIManager ui = New().uiManager;
        // Z on Start opens the difficulty menu with Normal chosen.
        Tap(KeyCode.Z);
        Assert.True(ui.DifficultyUI.activeSelf);
        Assert.Equal("NormalBack", Difficulty(ui));
        // Right then Down step from Normal to Hard to Ultimate. Down wraps to Easy and Left wraps
        // back. Three taps of Right from Ultimate wrap through Easy and Normal to Hard.
        Step(KeyCode.RightArrow);
        Step(KeyCode.DownArrow);
        Assert.Equal("UltimateBack", Difficulty(ui));
        Step(KeyCode.DownArrow);
        Assert.Equal("EasyBack", Difficulty(ui));
        Step(KeyCode.LeftArrow);
        Assert.Equal("UltimateBack", Difficulty(ui));
        Tap(KeyCode.RightArrow);
        Tap(KeyCode.RightArrow);
        Tap(KeyCode.RightArrow);
        Assert.Equal("HardBack", Difficulty(ui));
        // The chosen back keeps turning, so its up vector changes over one frame.
        Vector3 turned = ui.HardBack.transform.up;
        Frames(1);
        Assert.NotEqual(turned, ui.HardBack.transform.up);

        Tap(KeyCode.X);
        Assert.True(ui.StartUI.activeSelf);
        // The menu kept Hard through X, so two steps back land on Easy. The expected counts double
        // per level: Easy 32, Normal 64, Hard 128, Ultimate 256.
        string bursts = FirstBurst(-2);
        Assert.True(ui.GameUI.activeSelf && ui.Player.activeSelf && ui.Enemy.activeSelf);
        Assert.Equal("clip2", ui.GetComponent<AudioSource>().playing.name);
        foreach (int steps in new[] { 0, 1, 2 })
        {
            New();
            bursts += FirstBurst(steps);
        }
        Assert.Equal("32 64 128 256 ", bursts);

        // Each difficulty's loop fires first a rose burst of its own count.
        static string FirstBurst(int steps)
        {
            StartGame(steps);
            Bomb(160);
            return Get<int>(scene.enemy, "bulletCount") + " ";
        }
    }

    [Fact]
    public void ZOpensNoMorePagesForThePauseAfterAPageChange()
    {
        UIManager ui = New().uiManager;
        // One Z frame opens the difficulty menu. A Z after five idle frames is ignored, and one
        // after ten more starts the game.
        Frames(1, KeyCode.Z);
        Assert.True(ui.DifficultyUI.activeSelf);
        Frames(5);
        Tap(KeyCode.Z);
        Assert.True(ui.DifficultyUI.activeSelf);
        Frames(10);
        Tap(KeyCode.Z);
        Assert.True(ui.GameUI.activeSelf);
    }

    [Fact]
    public void WinScreenStepsOncePerHeldThrottleAndStartScreenResetsTheGame()
    {
        Scene scene = New(s => s.enemy.StartHP = 2);
        UIManager ui = scene.uiManager;
        StartGame();
        // Item 0 turns the normal icon green and the bullet costs a heart, so the reset below has
        // changes to undo.
        Spawn(scene.uiManager.itemGenerator.items[0], scene.player.transform.position);
        Spawn(BulletPrefab("n"), scene.player.transform.position);
        Frames(3);
        Assert.Equal(Color.green, scene.attributeUI.normalBulletIcon.color);
        Assert.Equal("FFFFFE", Drawn(scene.heartUI));
        // Fired late, the pair reaches the boss after its first, attribute-0 phase.
        Bomb(850);
        Tap(KeyCode.Z);
        Frames(3, KeyCode.LeftArrow);
        Bomb(1000, ui.ClearUI);
        // Twenty frames into the win screen, StartScreenBack is chosen.
        Frames(20);
        Assert.Equal("StartScreenBack", Active(ui.StartScreenBack, ui.ExitBack));

        // Step Down moves to Exit, and a second Step after one frame goes back. Single taps of Up
        // and Down each step once.
        Step(KeyCode.DownArrow);
        Assert.Equal("ExitBack", Active(ui.StartScreenBack, ui.ExitBack));
        Frames(1);
        Step(KeyCode.DownArrow);
        Assert.Equal("StartScreenBack", Active(ui.StartScreenBack, ui.ExitBack));
        Tap(KeyCode.UpArrow);
        Assert.Equal("ExitBack", Active(ui.StartScreenBack, ui.ExitBack));
        Tap(KeyCode.DownArrow);
        Assert.Equal("StartScreenBack", Active(ui.StartScreenBack, ui.ExitBack));
        // Z on StartScreenBack returns to Start and resets all of the following: the player's
        // position, hp 12 and attribute 0, the boss's HP to its StartHP of 2, its attribute 0 with
        // shooting off, the white icon and full hearts.
        Tap(KeyCode.Z);
        Assert.True(ui.StartUI.activeSelf);
        Assert.Equal(new Vector3(-2.3f, -4f, 0), scene.player.transform.position);
        Assert.Equal((12, 0), (Get<int>(scene.player, "hp"), Get<int>(scene.player, "BulletAttribute")));
        Assert.Equal((2f, 0, false), (scene.enemy.Hp, Get<int>(scene.enemy, "attribute"), Get<bool>(scene.enemy, "canShoot")));
        Assert.Equal(Color.white, scene.attributeUI.normalBulletIcon.color);
        Assert.Equal("FFFFFF", Drawn(scene.heartUI));

        // A new game after the reset has the boss firing again within 160 frames.
        StartGame();
        Frames(160);
        Assert.True(ui.GameUI.activeSelf);
        Assert.NotEqual(0, EnemyBullets);
    }

    [Fact]
    public void GameOverScreenTakesOneStepPerPressAndANewZResetsTheGame()
    {
        Scene scene = New();
        UIManager ui = scene.uiManager;
        StartGame();
        FireUntil(ui.GameOverUI, 2000);
        // Thirty frames of held Z leave the game-over screen open with GameOverStartScreenBack
        // still chosen.
        Frames(30, KeyCode.Z);
        Assert.True(ui.GameOverUI.activeSelf);
        Assert.Equal("GameOverStartScreenBack", Active(ui.GameOverStartScreenBack, ui.GameOverExitBack));

        // Three frames of held Down step once, to the exit entry. Up then Z returns to Start with
        // the hearts, the player's hp and the boss's HP reset.
        Frames(3, KeyCode.DownArrow);
        Assert.Equal("GameOverExitBack", Active(ui.GameOverStartScreenBack, ui.GameOverExitBack));
        Tap(KeyCode.UpArrow);
        Tap(KeyCode.Z);
        Assert.True(ui.StartUI.activeSelf);
        Assert.Equal("FFFFFF", Drawn(scene.heartUI));
        Assert.Equal(12, Get<int>(scene.player, "hp"));
        Assert.Equal(scene.enemy.StartHP, scene.enemy.Hp);
    }
}
