using UnityEngine;
using Xunit;

public class HudTests
{
    [Fact]
    public void HeartUIDrawsFullHalfAndEmptyHearts()
    {
        Scene scene = Play.New();

        scene.heartUI.DecreaseHP(2.5f);
        Play.Frames(1);

        Assert.Equal("FFFHEE", Play.Drawn(scene.heartUI));
        Assert.Equal(80f, scene.heartUI.transform.GetChild(2).localPosition.x);
    }
}
