// 替身: Office 的命令栏 (Microsoft.Office.Core) 在这里不能运行。只按加载项的调用写成。
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton }
    public enum MsoCTPDockPosition { msoCTPDockPositionLeft, msoCTPDockPositionTop, msoCTPDockPositionRight, msoCTPDockPositionBottom, msoCTPDockPositionFloating }
    public delegate void CommandBarButtonClickHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars
    {
        private readonly Dictionary<string, CommandBar> bars = new Dictionary<string, CommandBar>();

        public CommandBar this[string name]
        {
            get
            {
                // An unknown bar name creates an empty bar here instead of raising an error as
                // Office does.
                if (!bars.ContainsKey(name)) bars[name] = new CommandBar();
                return bars[name];
            }
        }
    }

    public class CommandBar
    {
        public CommandBarControls Controls { get; } = new CommandBarControls();

        //还原内置菜单: 加上的按钮都去掉
        public void Reset()
        {
            Controls.Clear();
        }
    }

    public class CommandBarControls : List<CommandBarButton>
    {
        public CommandBarButton Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
        {
            CommandBarButton button = new CommandBarButton();
            base.Add(button);
            return button;
        }
    }

    public class CommandBarButton
    {
        public string Caption { get; set; }
        public event CommandBarButtonClickHandler Click;

        public void Execute()
        {
            bool cancelDefault = false;
            Click?.Invoke(this, ref cancelDefault);
        }
    }
}
