// Stand-in for the game engine's UI API (namespace UnityEngine.UI): a text and a button, as src/ and the
// scenes use them.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        // What a tap on the button calls.
        public Action onClick;
    }
}
