/*
 * Starts an additive load of the named scene, waits for the economy to report ready, and
 * initialises DOTween. It then lets the scene activate once both the load has finished and
 * IsAnimDone has been set. The two can happen in either order, because whichever is set second
 * calls SwitchScene, which also destroys the listed loader objects.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene: MonoBehaviour {
	private static LoadScene Api;

    public GameObject[] destroyGOList;
    public Text debugTf;

    // Make sure the animation will play at least once
	private static bool _isAnimDone;
    private bool _sceneLoaded;
	public static bool IsAnimDone {
		get{return _isAnimDone;}
		set {
			_isAnimDone = value;
			// Goes through the static Api, so it needs Awake to have run first.
			if (_isAnimDone && Api._sceneLoaded)
				Api.SwitchScene();
		}
	}

    public string sceneName = "prototype";

    System.Text.StringBuilder sb = new System.Text.StringBuilder();

	void Awake() {
		Api = this;
	}

    // Use this for initialization
    IEnumerator Start () {

        Debug.unityLogger.logEnabled = true;

        Economy.LOCAL_ECONOMY = false;

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        //==================================================
        //== Load ASSETDB -> Should be all loaded by now
        //==================================================
        yield return null;
        // FORCE LOADING ASSETDB
        var temp = AssetDB.Api.normalFishes;
        yield return null;
        // Polls once per frame, so Start goes no further until the economy is ready.
        while (Economy.isReady == false) {
            yield return null;
        }

        //==================================================
        //== Load Player
        //==================================================
        if (Player.Api != null)
            // Awake should have been called already
            yield return null;

        //==================================================
        //== Init DOTween
        //==================================================
        DOTween.Init();

        //==================================================
        //== Load MainScene + Switch when ready
        //==================================================
        yield return async;
        // Reached only when the additive load completes. If the animation has already finished,
        // the switch happens now; otherwise the IsAnimDone setter does it later.
        _sceneLoaded = true;
        if (_isAnimDone)
            SwitchScene();
    }

    void SwitchScene() {
        // A static flag is set here rather than activating the scene directly.
        ActivateScene.allowActivate = true;

        //==================================================
        //== Destroy me
        //==================================================
        for (int i = 0; i < destroyGOList.Length; i++)
            Destroy(destroyGOList[i]);
    }
}
