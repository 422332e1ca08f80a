using SLua;

namespace WelreNor
{
    /// <summary>
    /// A step-by-step asset task: Update runs OnStart once, then OnUpdate each call until it returns
    /// true, then OnEnd, and answers whether the task is done.
    /// </summary>
    [DoNotToLua]
    public abstract class AssetTask
    {
        private bool mIsStarted = false;

        public bool IsDone { get; private set; }

        public abstract int TaskType { get; }

        protected abstract bool OnStart();

        protected abstract bool OnUpdate();

        protected abstract void OnEnd();

        protected abstract void OnReset();

        public bool Update()
        {
            if (IsDone)
            {
                return true;
            }
            if (!mIsStarted)
            {
                mIsStarted = true;
                OnStart();
            }
            if (OnUpdate())
            {
                OnEnd();
                IsDone = true;
            }
            return IsDone;
        }

        public void Reset()
        {
            mIsStarted = false;
            IsDone = false;
            OnReset();
        }
    }
}
