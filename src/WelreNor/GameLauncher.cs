/*
 * Start hands this component's StartCoroutine to AppInterface, so HttpRequest can run coroutines.
 * It then registers one state object per GameStateID and enters FirstEnter. Each Update ticks the
 * shared state machine.
 */
using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// The start component: registers every startup state, enters FirstEnter, and drives the state
    /// machine each frame.
    /// </summary>
    [DoNotToLua]
    public class GameLauncher : MonoBehaviour
    {
        void Start()
        {
            // This is set first, so it is in place before any state runs.
            AppInterface.StartCoroutine = StartCoroutine;
            GameStateMachine machine = GameStateMachine.GetInstance();
            machine.AddState(GameStateID.FirstEnter, new FirstEnterState());
            machine.AddState(GameStateID.GetServerInfo, new GetServerInfoState());
            machine.AddState(GameStateID.CheckResVersion, new CheckResState());
            machine.AddState(GameStateID.GetFileList, new GetFileListState());
            machine.AddState(GameStateID.CompareFileList, new CompareFileListState());
            machine.AddState(GameStateID.UpdateRes, new UpdateResState());
            machine.AddState(GameStateID.GetScriptList, new GetScriptListState());
            machine.AddState(GameStateID.CheckScriptList, new CheckScriptListState());
            machine.AddState(GameStateID.Loading, new LoadingState());
            machine.ChangeState(GameStateID.FirstEnter);
        }

        void Update()
        {
            GameStateMachine.GetInstance().Update();
        }
    }
}
