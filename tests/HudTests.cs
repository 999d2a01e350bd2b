/*
 * Checks how the heart and star images draw after their counts change, reading each as F, H or E,
 * and how the flash fades.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class HudTests
{
    [Fact]
    public void HeartsAndStarsDrawFullHalfAndEmptyImages()
    {
        Scene scene = New();
        Assert.Equal("FFFFFF", Drawn(scene.heartUI));
        Assert.Equal("FFF", Drawn(scene.bombUI));

        // 6 - 2.5 leaves 3.5 hearts, drawn FFFHEE, and 3 - 1.5 leaves 1.5 stars, drawn FHE. The
        // first four hearts sit 40 apart.
        scene.heartUI.DecreaseHP(2.5f);
        scene.bombUI.DecreaseBombs(1.5f);
        Frames(1);
        Assert.Equal("FFFHEE", Drawn(scene.heartUI));
        Assert.Equal("FHE", Drawn(scene.bombUI));
        Assert.Equal(new[] { 0f, 40f, 80f, 120f }, new[] { 0, 1, 2, 3 }.Select(i => scene.heartUI.transform.GetChild(i).localPosition.x));
    }

    [Fact]
    public void OnlyAHalfDrawsAHalfAndCountsClampAtZeroAndTheMaximum()
    {
        Scene scene = New();
        HeartUI hearts = scene.heartUI;
        BombUI stars = scene.bombUI;
        string drawn = "";
        // 5.7 hearts draw FFFFFE and 2.3 stars draw FFE, with no half shown. Taking or adding 10
        // clamps the counts at zero and at the maximum.
        foreach (System.Action change in new System.Action[]
        {
            () => { hearts.DecreaseHP(0.3f); stars.DecreaseBombs(0.7f); },
            () => { hearts.DecreaseHP(10); stars.DecreaseBombs(10); },
            () => { hearts.IncreaseHP(0.5f); stars.IncreaseBombs(0.5f); },
            () => { hearts.IncreaseHP(10); stars.IncreaseBombs(10); },
        })
        {
            change();
            Frames(1);
            drawn += Drawn(hearts) + " " + Drawn(stars) + ", ";
        }
        Assert.Equal("FFFFFE FFE, EEEEEE EEE, HEEEEE HEE, FFFFFF FFF, ", drawn);
    }

    [Fact]
    public void FlashFadesAWhiteRectangleFromOpaqueToClear()
    {
        Scene scene = New();
        StartGame();
        // The rectangle is drawn white and opaque on the first frame. Its alpha then falls by 0.2
        // each frame to 0, and after that nothing is drawn.
        scene.player.GetComponent<FlashController>().Flash(new Rect(10, 20, 300, 200), 0.1f);
        Frames(1);
        Assert.Equal((new Rect(10, 20, 300, 200), new Color(1, 1, 1, 1)), (Graphics.drawnRect, Graphics.drawnColor));
        string alphas = "";
        for (int i = 0; i < 6; i++)
        {
            // An alpha of -1 stays where the frame drew nothing.
            Graphics.drawnColor.a = -1;
            Frames(1);
            alphas += System.MathF.Round(Graphics.drawnColor.a, 2) + " ";
        }
        Assert.Equal("0.8 0.6 0.4 0.2 0 -1 ", alphas);
    }
}
