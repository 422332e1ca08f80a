using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// A view of the startup screen. No UI toolkit runs here: a view shows what it shows through
    /// Debug.Log.
    /// </summary>
    [DoNotToLua]
    public class InitView
    {
        public bool IsOpen { get; protected set; }

        public void CloseView()
        {
            if (IsOpen)
            {
                IsOpen = false;
                Debug.Log("[" + GetType().Name + "] closed");
            }
        }
    }
}
