/*
 * Checks two visual effects by running engine frames. SortingLayerController must push its layer
 * and render queue to the renderer, both on a frame and on direct calls. MedalEffect must step
 * through its frames under paused or halved time scale and then deactivate its object.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectTests : Fixture
{
    [Fact]
    public void SortingLayerControllerAppliesAtStartAndWhenAsked()
    {
        GameObject go = new GameObject("wing");
        Renderer r = go.AddComponent<Renderer>();
        SortingLayerController c = go.AddComponent<SortingLayerController>();
        c.mLayer = "ui";
        c.mRenderQueue = 3100;
        // A single frame is enough for the values set before it to reach the renderer.
        Engine.RunFrame(0.02f);
        Assert.Equal("ui", r.sortingLayerName);
        Assert.Equal(3100, r.material.renderQueue);

        c.mLayer = "top";
        c.mUpdate = true;
        Engine.RunFrame(0.02f);
        Assert.Equal("top", r.sortingLayerName);
        Assert.False(c.mUpdate);

        c.SetRenderQueue(3200);
        c.SetRenderLayer("back");
        Assert.Equal(3200, r.material.renderQueue);
        Assert.Equal("back", r.sortingLayerName);
    }

    [Fact]
    public void MedalEffectShowsItsFramesInUnscaledTimeThenHides()
    {
        GameObject go = Placeholder.Create("medal effect");
        MedalEffect e = go.GetComponent<MedalEffect>();
        List<string> shown = new List<string>();
        // The loop stops once the object deactivates, with a cap of 40 frames, and records a name
        // only when it changes, so a frame held over several steps counts once.
        for (int i = 0; i < 40 && go.activeSelf; i++)
        {
            // the first frame is paused
            Time.timeScale = i == 0 ? 0f : 0.5f;
            Engine.RunFrame(0.03f);
            if (shown.Count == 0 || shown[shown.Count - 1] != e.mMedalSprite.spriteName) shown.Add(e.mMedalSprite.spriteName);
        }
        Assert.False(go.activeSelf);
        // Thirteen frames are expected, each named "000" followed by the unpadded frame index; for
        // example, index 10 gives "00010".
        Assert.Equal(new[] { "0000", "0001", "0002", "0003", "0004", "0005", "0006", "0007", "0008", "0009", "00010", "00011", "00012" }, shown);
    }
}
