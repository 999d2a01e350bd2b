using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void WinScreenStepsOncePerHeldThrottleAndQuitsOnExit()
    {
        Scene scene = New(s => s.enemy.StartHP = 2);
        UIManager ui = scene.uiManager;
        StartGame();
        FireUntil(ui.ClearUI, 1000, true);
        Frames(20);
        Assert.Equal("StartScreenBack", Active(ui.StartScreenBack, ui.ExitBack));

        Step(KeyCode.DownArrow);
        Assert.Equal("ExitBack", Active(ui.StartScreenBack, ui.ExitBack));
        Frames(1);
        Step(KeyCode.DownArrow);
        Assert.Equal("StartScreenBack", Active(ui.StartScreenBack, ui.ExitBack));
        Step(KeyCode.UpArrow);
        Assert.Equal("ExitBack", Active(ui.StartScreenBack, ui.ExitBack));
        Tap(KeyCode.Z);
        Assert.True(EngineLoop.quit);
    }

    [Fact]
    public void GameOverScreenTakesOneStepPerPressAndANewZ()
    {
        Scene scene = New();
        UIManager ui = scene.uiManager;
        StartGame();
        FireUntil(ui.GameOverUI, 2000);
        Frames(30, KeyCode.Z);
        Assert.True(ui.GameOverUI.activeSelf);

        Frames(3, KeyCode.DownArrow);
        Assert.Equal("GameOverExitBack", Active(ui.GameOverStartScreenBack, ui.GameOverExitBack));
        Tap(KeyCode.UpArrow);
        Tap(KeyCode.Z);
        Frames(1);
        Assert.True(ui.StartUI.activeSelf);
    }
}
