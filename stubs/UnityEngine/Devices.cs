// Stand-in for Unity's camera, sound, animation, input, physics and web classes: plain, with no device behind them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary> null draws to the screen. </summary>
        public RenderTexture targetTexture;
    }

    public class RenderTexture : Object
    {
        public RenderTexture(int width, int height, int depth) { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip lastClipPlayed;
        public void PlayOneShot(AudioClip clip) => lastClipPlayed = clip;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Animator : Behaviour
    {
        public string lastStatePlayed;
        public void Play(string stateName) => lastStatePlayed = stateName;
    }

    /// <summary> Set by the host; the buttons pressed count for one frame. </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<int> buttonsDown = new HashSet<int>();
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
    }

    public class Collider : Component { }

    public class AssetBundle : Object
    {
        public byte[] bytes;
    }

    /// <summary> file:// reads the file, http(s):// asks the server; yields until done. </summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient http = new HttpClient();
        readonly Task<byte[]> task;

        public WWW(string url) => task = Get(url);

        static async Task<byte[]> Get(string url)
        {
            if (url.StartsWith("file://"))
                return await File.ReadAllBytesAsync(new Uri(url).LocalPath);
            var response = await http.GetAsync(url);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsByteArrayAsync();
        }

        public bool isDone => task.IsCompleted;
        public string error => task.IsFaulted ? task.Exception.InnerException.Message : null;
        public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public AssetBundle assetBundle => new AssetBundle { bytes = bytes };
        public override bool keepWaiting => !isDone;
    }
}
