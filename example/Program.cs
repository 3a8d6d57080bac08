// The start: plays the Unity player's part. It builds the boot scene and, when "prototype" has loaded,
// the objects that scene's file would hold, runs frames until the camera draws to the screen, and
// prints the sea and the player.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Gradient = UnityEngine.UI.Extensions.Gradient;

public static class Program
{
    public static int Main()
    {
        Scenes.Boot();
        for (int frame = 1; Scenes.camera == null || Scenes.camera.targetTexture != null; frame++)
        {
            // The loading animation has played once.
            if (frame == 10)
                LoadScene.IsAnimDone = true;
            Engine.Frame();
        }

        var content = Scenes.sea.content;
        for (int i = 0; i < content.childCount; i++)
        {
            var board = content.GetChild(i);
            var colors = board.GetComponent<Gradient>();
            Console.WriteLine("Board " + Mathf.FloorToInt(-board.localPosition.y / Scenes.sea.itemHeight)
                + ": colours " + colors.vertex2 + " to " + colors.vertex1);
            foreach (var fish in board.GetComponentsInChildren<Fish>())
                Console.WriteLine("  fish " + fish.FishType + " " + fish._fishCateogry + ", depth " + fish.depth + ", at " + fish.transform.localPosition);
        }
        var player = Player.Api;
        Console.WriteLine("Money " + SFUtils.FormatMoney(player.Money) + ", net level " + player.NetIndex
            + ", depth level " + player.DepthIndex + ", offline level " + player.OfflineIndex);
        Application.Quit();
        return 0;
    }
}

/// <summary> What the scene files would hold. </summary>
public static class Scenes
{
    /// <summary> How many boards the sea has: two depths each. </summary>
    const int BOARDS = 6;
    public static Camera camera;
    public static RecycleLV sea;

    static Scenes()
    {
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "prototype")
                Prototype();
        };
    }

    /// <summary> The boot scene: the loading screen and its LoadScene. </summary>
    public static LoadScene Boot()
    {
        var loadingScreen = new GameObject("LoadingScreen");
        var load = new GameObject("LoadScene").AddComponent<LoadScene>();
        load.destroyGOList = new[] { loadingScreen };
        return load;
    }

    /// <summary> The game scene: its objects wait, inactive, for ActivateScene. </summary>
    static void Prototype()
    {
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.targetTexture = new RenderTexture(SFUtils.SCREEN_WIDTH, SFUtils.SCREEN_HEIGHT, 24);

        var prefabs = Inactive("Prefabs").transform;
        var pool = Inactive("PrefabPool").AddComponent<PrefabPool>();
        pool.pools = new[] {
            Pool(prefabs, "fish_normal", FishCategory.Normal, 12),
            Pool(prefabs, "fish_golden", FishCategory.Golden, 4),
            Pool(prefabs, "fish_special", FishCategory.Special, 4) };

        sea = Inactive("Sea").AddComponent<RecycleLV>();
        sea.content = new GameObject("Content").AddComponent<RectTransform>();
        sea.content.SetParent(sea.transform, false);
        sea.itemHeight = SFUtils.SCREEN_HEIGHT;
        sea.count = BOARDS;
        for (int i = 0; i < 3; i++)
        {
            var board = new GameObject("Board", typeof(Image), typeof(Gradient), typeof(SeaLevel), typeof(SeaLevelColor));
            board.GetComponent<SeaLevelColor>().bgColor = board.GetComponent<Gradient>();
            board.transform.SetParent(sea.content, false);
        }

        var activate = new GameObject("ActivateScene").AddComponent<ActivateScene>();
        activate.main = camera;
        activate.rootList = new[] { new ActivateScene.RootInfo {
            children = new List<GameObject> { pool.gameObject, sea.gameObject },
            behaviours = new List<MonoBehaviour>() } };
    }

    static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A pool of fish of one category; its prefab's name is the pool's id. The prefab is kept under
    /// an inactive holder, as an asset outside the scene, and its clones come out active.
    /// </summary>
    static APool Pool(Transform prefabs, string id, FishCategory category, int prewarm)
    {
        var prefab = new GameObject(id);
        prefab.transform.SetParent(prefabs, false);
        var fish = prefab.AddComponent<Fish>();
        fish.fishImage = prefab.AddComponent<Image>();
        fish._fishCateogry = category;
        return new APool { prefab = prefab, autoActivate = true, prewarm = prewarm, pool = new List<GameObject>() };
    }
}
