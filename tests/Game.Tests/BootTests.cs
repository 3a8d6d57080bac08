/*
 * Boots the game through the test host and steps whole frames to check two flows. The first is
 * that the loading screen gives way to the game only once both the scene load and the intro
 * animation are done. The second is that scrolling the sea list moves its boards and refills them
 * with fish for their new depths. Boot clears two flags before starting, and each test then reads
 * game state through Scenes after a set number of frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary> The game as the start boots it: LoadScene, then the prototype scene's objects. </summary>
public class BootTests
{
    static LoadScene Boot(bool animDone)
    {
        ActivateScene.allowActivate = false;
        BRAVOLIA_Ads.allowInitLoadAds = false;
        var load = Scenes.Boot();
        LoadScene.IsAnimDone = animDone;
        return load;
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void SwitchesToTheGameOnlyAfterSceneLoadAndAnimation(bool animFirst)
    {
        // Truth tests below use Object's bool conversion, which turns false once the loading
        // screen object is destroyed.
        var loadingScreen = Boot(animFirst).destroyGOList[0];
        TestSetup.Frames(2);
        Assert.True(loadingScreen);

        // Twelve frames in all, past the scene manager's five-frame load. With the animation still
        // running, the loading screen stays and the camera still renders into a target texture.
        TestSetup.Frames(10);
        Assert.NotNull(Scenes.camera);
        if (!animFirst)
        {
            Assert.True(loadingScreen);
            Assert.NotNull(Scenes.camera.targetTexture);
            LoadScene.IsAnimDone = true;
            TestSetup.Frames(2);
        }

        Assert.False(loadingScreen);
        Assert.Null(Scenes.camera.targetTexture);
        Assert.True(BRAVOLIA_Ads.Api.enabled && BRAVOLIA_IAP.Api.enabled && BRAVOLIA_Analytics.Api.enabled);
        Assert.True(BRAVOLIA_Ads.allowInitLoadAds);
    }

    [Fact]
    public void ScrollingTheSeaRecyclesBoardsWithTheFishOfTheirDepths()
    {
        Boot(true);
        TestSetup.Frames(12);
        var sea = Scenes.sea;
        var board0 = sea.content.GetChild(0);
        var fish = board0.GetComponentsInChildren<Fish>();
        Assert.Equal(9, fish.Length);
        Assert.All(fish, f => Assert.InRange(f.depth, 0, 1));

        // Scrolling up by one item height sends the top board below the others: board 0 now shows
        // index 3 at -3 × itemHeight. Its fish move from depths 0–1 to 6–7, so each board covers
        // two depth rows.
        sea.content.anchoredPosition = new Vector2(0, sea.itemHeight);
        TestSetup.Frames(1);
        Assert.Equal(-3 * sea.itemHeight, board0.localPosition.y);
        fish = board0.GetComponentsInChildren<Fish>();
        Assert.Equal(9, fish.Length);
        int[] types = { 7, 8, 16, 22 }; // Depth.txt rows 6 and 7
        Assert.All(fish, f => Assert.Contains(f.FishType, types));
        Assert.Equal(new[] { 6, 7 }, fish.Select(f => f.depth).Distinct().OrderBy(d => d));

        // Index -1 and past the last board are out of the list: their boards are hidden.
        sea.content.anchoredPosition = new Vector2(0, -sea.itemHeight);
        TestSetup.Frames(1);
        // At -itemHeight the first board stands for index -1 and is hidden, leaving 2 of these 3
        // boards shown; at 5 × itemHeight only 1 is shown.
        Assert.Equal(2, Enumerable.Range(0, 3).Count(i => sea.content.GetChild(i).gameObject.activeSelf));
        sea.content.anchoredPosition = new Vector2(0, 5 * sea.itemHeight);
        TestSetup.Frames(1);
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => sea.content.GetChild(i).gameObject.activeSelf));
    }
}
