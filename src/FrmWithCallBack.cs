using Sunny.UI;

namespace Obsalin
{
    /// <summary>What a tool form shares: its session and account, the menu program that opened it, and its browser.</summary>
    public class FrmWithCallBack : UIForm
    {
        public AppSession Session { get; protected set; }
        public Account Account { get; protected set; }
        public dynamic FrmMenu { get; protected set; }
        public Browser Browser { get; protected set; }
        public Browser CurrentBrowser => Browser;
        public string ToolName => Session.Name;
    }
}
