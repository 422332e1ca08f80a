using SLua;

namespace WelreNor
{
    [DoNotToLua]
    public class AppDelegate
    {
        /// <summary>
        /// True while the AppDate that FirstEnterState recorded differs from the client config's,
        /// so a build with a new AppDate starts afresh.
        /// </summary>
        public bool IsFirstEnterGame()
        {
            return Singleton<UserRecord>.Instance.GetString("AppDate", string.Empty) != GameConfig.GetClientConfig("AppDate", string.Empty);
        }
    }
}
