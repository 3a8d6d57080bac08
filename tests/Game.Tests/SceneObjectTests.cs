/*
 * Tests the game's scene behaviours by building GameObjects by hand, setting fields directly and
 * pumping engine frames with TestSetup.Frames. Each test then checks a visible result: pooled
 * objects, gradient and sky colours, fish sprites, volume and visual state, played clips, follow
 * positions, tweens, link logs and a VR cursor's pointer events. Shared instances such as
 * AssetDB.Api and FishMusic.Api supply the colours, sprites and audio source the behaviours use.
 * Some objects are created inactive and switched on only after wiring, so their start-up code sees
 * the fields already set.
 */
using System.Collections.Generic;
using torlabex.vs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using Gradient = UnityEngine.UI.Extensions.Gradient;

/// <summary> The game's behaviours on objects of a scene, run by the engine's frames. </summary>
public class SceneObjectTests
{
    [Fact]
    public void PoolPrewarmsHandsOutAndTakesBack()
    {
        // The prefab sits under an inactive parent, so it stays inactive in the hierarchy while
        // its instances are handed out.
        var prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        var prefab = new GameObject("coin");
        prefab.transform.SetParent(prefabs.transform, false);
        var go = new GameObject("pool");
        // Kept inactive until the pools array is set, so the prewarm on activation finds it.
        go.SetActive(false);
        var pool = new APool { prefab = prefab, prewarm = 2, autoActivate = true, pool = new List<GameObject>() };
        go.AddComponent<PrefabPool>().pools = new[] { pool };
        go.SetActive(true);
        // prewarm 2 creates two instances as children of the pool object.
        Assert.Equal(2, go.transform.childCount);

        // Get looks up the prefab's name. autoActivate switches the instance on, and it leaves the
        // list, so one instance remains.
        var coin = PrefabPool.Get("coin");
        Assert.True(coin.activeSelf);
        Assert.Single(pool.pool);
        // Return deactivates the instance, re-parents it under the pool object and puts it back in
        // the list.
        PrefabPool.Return(coin);
        Assert.False(coin.activeSelf);
        Assert.Same(go.transform, coin.transform.parent);
        Assert.Equal(2, pool.pool.Count);

        // An unknown id yields null and logs a message naming that id.
        Assert.Contains("No pool with id: shell", TestSetup.Log(() => Assert.Null(PrefabPool.Get("shell"))));
    }

    [Fact]
    public void BoardColoursRunFromItsDepthToTheNext()
    {
        var board = new GameObject("board", typeof(Image), typeof(Gradient), typeof(SeaLevelColor));
        var gradient = board.GetComponent<Gradient>();
        board.GetComponent<SeaLevelColor>().bgColor = gradient;
        // Reset(2) puts depth 2's colour on vertex2 and depth 3's on vertex1.
        board.GetComponent<SeaLevelColor>().Reset(2);
        Assert.Equal(AssetDB.Api.depthColors[2], gradient.vertex2);
        Assert.Equal(AssetDB.Api.depthColors[3], gradient.vertex1);
    }

    [Fact]
    public void FishTypePicksTheSpriteOfItsCategoryAtNativeSize()
    {
        var go = new GameObject("fish", typeof(Image));
        var fish = go.AddComponent<Fish>();
        fish.fishImage = go.GetComponent<Image>();
        // Golden with type 14 shows goldenFishes[1] at its native size, 104 by 52.
        fish._fishCateogry = FishCategory.Golden;
        fish.FishType = 14;
        Assert.Same(AssetDB.Api.goldenFishes[1], fish.fishImage.sprite);
        Assert.Equal(new Vector2(104, 52), fish.fishImage.rectTransform.sizeDelta);

        // The sprite is cleared first, so a refresh would be visible.
        fish.fishImage.sprite = null;
        fish.FishType = 14; // unchanged: no refresh
        Assert.Null(fish.fishImage.sprite);
    }

    [Fact]
    public void SkyTakesTheNextColourAfterTheEffect()
    {
        var go = new GameObject("sky", typeof(Image), typeof(Animator), typeof(SkyColor));
        var sky = go.GetComponent<SkyColor>();
        var red = new Color(1, 0, 0);
        var green = new Color(0, 1, 0);
        // Two colours make the choice visible: the first Randomize picks green, the next one red.
        sky.listColors = new[] { red, green };
        sky.g = go.GetComponent<Image>();
        sky.effectGraphic = new GameObject("effect").AddComponent<Image>();
        sky.effect = go.GetComponent<Animator>();

        // The effect graphic takes the new colour and Sky_color plays at once, while the main
        // image changes only later.
        sky.Randomize();
        Assert.Equal(green, sky.effectGraphic.color);
        Assert.Equal("Sky_color", sky.effect.lastStatePlayed);
        // After 45 frames the main image is still white, and by 65 it holds the new colour.
        TestSetup.Frames(45);
        Assert.Equal(Color.white, sky.g.color);
        TestSetup.Frames(20);
        Assert.Equal(green, sky.g.color);

        sky.Randomize();
        Assert.Equal(red, sky.effectGraphic.color);
    }

    /// <summary>
    /// Counts OnVSChange calls. It sits as a child of the object that holds the VisualState.
    /// </summary>
    class Listener : MonoBehaviour, IVisualStateListener
    {
        public int changes;
        public void OnVSChange() => changes++;
    }

    [Fact]
    public void MuteToggleFlipsTheVolumeAndTheVisualState()
    {
        AudioListener.volume = 1;
        var go = new GameObject("mute");
        go.SetActive(false);
        var mute = go.AddComponent<ToggleMute>();
        mute.vs = go.AddComponent<VisualState>();
        var listener = new GameObject("icon").AddComponent<Listener>();
        listener.transform.SetParent(go.transform, false);
        // Activating at volume 1 sets state 1 and notifies the child once.
        go.SetActive(true);
        Assert.Equal(1, mute.vs.state);
        Assert.Equal(1, listener.changes);

        // Muting gives volume 0, state 0 and a second notification.
        mute.Toggle();
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, mute.vs.state);
        Assert.Equal(2, listener.changes);

        AudioListener.volume = 0.5f; // any volume counts as on
        mute.Toggle();
        Assert.Equal(0, AudioListener.volume);
        // The state is already 0, so no third notification follows.
        Assert.Equal(2, listener.changes);
    }

    [Fact]
    public void ButtonPlaysItsClipThroughFishMusic()
    {
        var button = new GameObject("button").AddComponent<ButtonAudio>();
        button.clip = new AudioClip { name = "click" };
        // OnClick plays the clip on FishMusic's AudioSource.
        button.OnClick();
        Assert.Same(button.clip, FishMusic.Api.GetComponent<AudioSource>().lastClipPlayed);
    }

    [Fact]
    public void TwinesFollowThePivotWithCentering()
    {
        var pivot = new GameObject("pivot").transform;
        pivot.position = new Vector3(100, 50, 0);
        var parent = new GameObject("rope").transform;
        parent.position = new Vector3(10, 0, 0);
        var twines = new GameObject("twines").AddComponent<RectTransform>().gameObject.AddComponent<Twines>();
        twines.transform.SetParent(parent, false);
        twines.pivot = pivot;
        // With centering 0.5, x is 45 from a parent at 10, i.e. 55, halfway toward the pivot's
        // 100, while y matches the pivot's 50.
        twines.centering = 0.5f;
        TestSetup.Frames(1);
        Assert.Equal(new Vector2(45, 50), ((RectTransform)twines.transform).anchoredPosition);

        // At centering 0 the object sits exactly on the pivot in world space.
        twines.centering = 0;
        TestSetup.Frames(1);
        Assert.Equal(new Vector3(100, 50, 0), twines.transform.position);
    }

    [Fact]
    public void SizeDeltaYTweensOnlyTheHeight()
    {
        var rt = new GameObject("panel").AddComponent<RectTransform>();
        rt.sizeDelta = new Vector2(10, 20);
        // Height goes from 20 to 80 over 0.5 s. After 15 frames it is near the middle, so a frame
        // is about 1/60 s.
        rt.DOSizeDeltaY(80, 0.5f);
        TestSetup.Frames(15);
        Assert.InRange(rt.sizeDelta.y, 45, 55);
        // A width set mid-tween survives to the end, because only y is driven.
        rt.sizeDelta = new Vector2(30, rt.sizeDelta.y);
        TestSetup.Frames(16);
        Assert.Equal(new Vector2(30, 80), rt.sizeDelta);
    }

    [Fact]
    public void LinkClickIsLoggedWhileEnabled()
    {
        // testHref logs TextPic link clicks while its object is active.
        var go = new GameObject("text", typeof(TextPic), typeof(testHref));
        var text = go.GetComponent<TextPic>();
        Assert.Contains("Click on the shop", TestSetup.Log(() => text.onHrefClick.Invoke("shop")));
        go.SetActive(false);
        Assert.DoesNotContain("Click", TestSetup.Log(() => text.onHrefClick.Invoke("shop")));
    }

    class Handler : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISubmitHandler
    {
        public List<string> events = new List<string>();
        public void OnPointerEnter(PointerEventData eventData) => events.Add("enter");
        public void OnPointerExit(PointerEventData eventData) => events.Add("exit");
        public void OnSubmit(BaseEventData eventData) => events.Add("submit");
    }

    [Fact]
    public void VrCursorFollowsTheMouseAndSendsPointerEvents()
    {
        var cursor = new GameObject("cursor").AddComponent<VRCursor>();
        cursor.xSens = 0.5f;
        cursor.ySens = 2;
        cursor.transform.position = new Vector3(0, 0, 5);
        var target = new GameObject("button", typeof(Collider), typeof(Handler));
        // Mouse (100, 10) with these sensitivities puts the cursor at (50, 19), keeps z at 5, and
        // VRInputModule reports the same position.
        Input.mousePosition = new Vector3(100, 10, 0);
        TestSetup.Frames(1);
        Assert.Equal(new Vector3(50, 19, 5), cursor.transform.position);
        Assert.Equal(new Vector3(50, 19, 5), VRInputModule.cursorPosition);

        // Entering the trigger sends pointer enter, and a press of button 0 inside submits.
        // Leaving sends pointer exit, and the press after leaving sends nothing.
        cursor.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        Input.buttonsDown.Add(0);
        TestSetup.Frames(1);
        cursor.gameObject.SendMessage("OnTriggerExit", target.GetComponent<Collider>());
        Input.buttonsDown.Add(0);
        TestSetup.Frames(1);
        Assert.Equal(new[] { "enter", "submit", "exit" }, target.GetComponent<Handler>().events);
    }
}
