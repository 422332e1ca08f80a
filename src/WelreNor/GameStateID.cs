/*
 * Identifies the startup states, in the order the launcher registers them.
 */
using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public enum GameStateID
    {
        FirstEnter,
        GetServerInfo,
        CheckResVersion,
        GetFileList,
        CompareFileList,
        UpdateRes,
        GetScriptList,
        CheckScriptList,
        Loading
    }
}
