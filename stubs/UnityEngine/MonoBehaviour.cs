// Stand-in for the Unity engine's MonoBehaviour and its frame loop. The host calls RunFrame() once a
// frame: it calls the component's Start() on the first frame and Update() on each, then steps every
// coroutine whose wait (null, a WWW or an AsyncOperation) is over.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation
    {
        private readonly Task mTask;

        protected AsyncOperation(Task task)
        {
            mTask = task;
        }

        public bool isDone
        {
            get { return mTask.IsCompleted; }
        }
    }

    public class MonoBehaviour
    {
        private readonly List<IEnumerator> mRoutines = new List<IEnumerator>();

        private bool mStarted = false;

        public void StartCoroutine(IEnumerator routine)
        {
            // As in the engine, a coroutine runs to its first yield at once.
            if (routine.MoveNext())
            {
                mRoutines.Add(routine);
            }
        }

        public void RunFrame()
        {
            // Coroutines started during this frame wait for the next one.
            IEnumerator[] routines = mRoutines.ToArray();
            if (!mStarted)
            {
                mStarted = true;
                Call("Start");
            }
            Call("Update");
            foreach (IEnumerator routine in routines)
            {
                object wait = routine.Current;
                if ((wait is WWW www && !www.isDone) || (wait is AsyncOperation operation && !operation.isDone))
                {
                    continue;
                }
                if (!routine.MoveNext())
                {
                    mRoutines.Remove(routine);
                }
            }
        }

        private void Call(string name)
        {
            MethodInfo method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }
    }
}
