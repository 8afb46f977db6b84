// Stand-in for the Unity engine (UnityEngine): WWW.EscapeURL and ScreenCapture (no screen to capture), plain implementation.
using System.Net;

namespace UnityEngine
{
    public class WWW
    {
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename, int superSize) { }
    }
}
