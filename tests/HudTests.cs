using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts share one engine world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HudTests
{
    static Image Picture(string name, Transform parent)
    {
        Image image = new GameObject(name, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        image.transform.parent = parent;
        image.rectTransform.sizeDelta = new Vector2(30, 30);
        return image;
    }

    [Fact]
    public void HeartUIDrawsFullHalfAndEmptyHearts()
    {
        EngineLoop.Reset();
        Transform prefabs = new GameObject("Prefabs").transform;
        prefabs.gameObject.SetActive(false);
        HeartUI hearts = new GameObject("HeartUI", typeof(RectTransform), typeof(HeartUI)).GetComponent<HeartUI>();
        hearts.fullHeart = Picture("Full", prefabs);
        hearts.halfHeart = Picture("Half", prefabs);
        hearts.emptyHeart = Picture("Empty", prefabs);
        hearts.maxHP = hearts.StartHP = 6;
        EngineLoop.Frame();

        hearts.DecreaseHP(2.5f);
        EngineLoop.Frame();

        string drawn = string.Concat(Enumerable.Range(0, hearts.transform.childCount).Select(i => hearts.transform.GetChild(i).name[0]));
        Assert.Equal("FFFHEE", drawn);
        Assert.Equal(80f, hearts.transform.GetChild(2).localPosition.x);
    }
}
