/*
 * Watches key-down messages in the WinForms message loop and raises OnKeyDown for them.
 * InstallHook and UnInstallHook register and remove the filter on the calling thread's message
 * loop, and they must be used as a pair.
 */
using System.Windows.Forms;

namespace Report.Com.Hook
{
    //键盘钩子: 作为 WinForms 消息筛选器，按键消息先到这里，再照常传下去；发给文本框(单元格编辑框、对话框的输入框)的按键不报告
    public class Hook : IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;

        public event KeyEventHandler OnKeyDown;

        //安装钩子
        public void InstallHook()
        {
            Application.AddMessageFilter(this);
        }

        //卸载钩子
        public void UnInstallHook()
        {
            Application.RemoveMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Control.FromHandle returns null for windows that are not WinForms controls, so keys
            // sent to those windows are still reported.
            if (m.Msg == WM_KEYDOWN && OnKeyDown != null && !(Control.FromHandle(m.HWnd) is TextBoxBase))
            {
                // WParam carries only the virtual-key code, so the current Ctrl/Shift/Alt state is
                // OR-ed in, e.g. Keys.C | Keys.Control.
                OnKeyDown(this, new KeyEventArgs((Keys)(int)m.WParam | Control.ModifierKeys));
            }
            // Returning false never swallows the message, so the target still receives the key.
            return false;
        }
    }
}
