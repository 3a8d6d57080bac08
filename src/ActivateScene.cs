/*
 * Unity coroutine that, on Start, activates each root's inactive children and enables its listed
 * behaviours, yielding a frame after every second change to spread the work. It then enables three
 * Api components a frame apart, waits for the static allowActivate flag to become true, and
 * finally switches the main camera off its render texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActivateScene : MonoBehaviour
{
    public static bool allowActivate = false;

    public Text loadingText;

    [System.Serializable]
    public class RootInfo
    {
        public GameObject root;
        public List<GameObject> children;
        public List<MonoBehaviour> behaviours;
    }

    public RootInfo[] rootList;
    public Camera main;
    public RenderTexture targetTexture;

    IEnumerator Start()
    {
        int counter = 0;
        // One counter spans both loops, so a frame is yielded after changes 2, 4, 6 and so on,
        // whatever their kind.
        int stopPer = 2;

        for (int i = 0; i < rootList.Length; ++i)
        {
            List<GameObject> list = rootList[i].children;

            for (int j = 0; j < list.Count; ++j)
            {
                if (list[j] == null)
                    continue;

                // Already active objects are skipped and don't count toward a pause.
                if (list[j].activeSelf == true)
                    continue;

                list[j].SetActive(true);
                counter++;

                if (counter % stopPer == 0)
                {
                    yield return null;
                }
            }

            List<MonoBehaviour> list2 = rootList[i].behaviours;

            // Behaviours are enabled in reverse list order.
            for (int j = list2.Count - 1; j >= 0; --j)
            {
                if (list2[j] == null)
                    continue;

                list2[j].enabled = true;
                counter++;

                if (counter % stopPer == 0)
                {
                    yield return null;
                }
            }
        }

        BRAVOLIA_Ads.Api.enabled = true;
        yield return null;
        BRAVOLIA_IAP.Api.enabled = true;
        yield return null;
        BRAVOLIA_Analytics.Api.enabled = true;
        yield return null;

        while (allowActivate == false)
            yield return null;

        // A null targetTexture makes the camera render to the screen again.
        main.targetTexture = null;
        BRAVOLIA_Ads.allowInitLoadAds = true;
    }
}
