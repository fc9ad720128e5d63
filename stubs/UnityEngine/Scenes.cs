// Stand-in for the Unity engine, not Unity: scene loading (scenes are blank) and web requests over HttpClient.
using System;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "LoadScene";
        static string next;
        static AsyncOperation loading;

        public static Scene GetActiveScene() => new Scene { name = active };

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            next = sceneName;
            return loading = new AsyncOperation();
        }

        // Progress rises each frame and stops at 0.9 until activation is allowed.
        internal static void Step()
        {
            if (loading == null) return;
            if (loading.progress < 0.9f) loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            else if (loading.allowSceneActivation)
            {
                AsyncOperation done = loading;
                Load(next);
                done.progress = 1;
                done.isDone = true;
            }
        }

        // The scene's objects go, but for those kept across scenes; null is the start scene.
        internal static void Load(string sceneName)
        {
            foreach (Transform t in Transform.roots.ToList()) if (!t.gameObject.keep) Object.Destroy(t.gameObject);
            active = sceneName ?? "LoadScene";
            loading = null;
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        static readonly HttpClient http = new HttpClient();
        string url, body, contentType;
        public DownloadHandler downloadHandler = new DownloadHandler();
        public string error;

        public static UnityWebRequest Post(string uri, string postData, string contentType)
            => new UnityWebRequest { url = uri, body = postData, contentType = contentType };

        // The reply is in when this returns; the coroutine that yields it goes on next frame.
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                HttpResponseMessage reply = http.PostAsync(url, new StringContent(body, Encoding.UTF8, contentType)).GetAwaiter().GetResult();
                downloadHandler.text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!reply.IsSuccessStatusCode) error = "HTTP " + (int)reply.StatusCode;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }
    }
}
