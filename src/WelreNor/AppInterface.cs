using System;
using System.Collections;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// Hooks into the running app; the start component sets StartCoroutine to its own.
    /// </summary>
    [DoNotToLua]
    public static class AppInterface
    {
        public static Action<IEnumerator> StartCoroutine;
    }
}
