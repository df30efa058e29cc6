// Stand-in for the Unity engine (UnityEngine): WWW, a finished web request made by the ad-server stand-in.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW
    {
        public WWW(string text, string error, Dictionary<string, string> responseHeaders)
        {
            this.text = text;
            this.error = error;
            this.responseHeaders = responseHeaders ?? new Dictionary<string, string>();
            isDone = true;
        }

        public string text { get; private set; }
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; }
        public bool isDone { get; private set; }
    }
}
