using SLua;

namespace WelreNor
{
    /// <summary>
    /// One lazily made instance of T, shared by every caller of Instance.
    /// </summary>
    [DoNotToLua]
    public class Singleton<T> where T : new()
    {
        private static T mInstance;

        public static T Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                }
                return mInstance;
            }
        }
    }
}
