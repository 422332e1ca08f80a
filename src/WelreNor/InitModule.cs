using SLua;

namespace WelreNor
{
    /// <summary>
    /// The views of the startup screen: the loading view, and the view open over it.
    /// </summary>
    [DoNotToLua]
    public class InitModule
    {
        public InitLoadingView GInitLoadingView { get; private set; } = new InitLoadingView();

        /// <summary>
        /// The view open over the loading view: the last message box that ShowMsgBox opened.
        /// </summary>
        public InitView GInitView { get; private set; } = new InitView();

        public InitMsgBoxView ShowMsgBox()
        {
            InitMsgBoxView view = new InitMsgBoxView();
            GInitView = view;
            return view;
        }
    }
}
