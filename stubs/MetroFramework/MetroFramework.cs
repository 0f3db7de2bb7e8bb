// Stand-in for the MetroFramework WinForms controls: plain WinForms controls; style and theme are only kept.
using System.Windows.Forms;

namespace MetroFramework
{
    public enum MetroColorStyle { Default }
    public enum MetroThemeStyle { Default, Light }
}

namespace MetroFramework.Controls
{
    public class MetroProgressBar : ProgressBar { }

    public class MetroLabel : Label
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
    }

    public class MetroTabControl : TabControl
    {
        public MetroColorStyle Style { get; set; }
        public MetroThemeStyle Theme { get; set; }
    }

    public class MetroTabPage : TabPage
    {
        public bool HorizontalScrollbarBarColor { get; set; }
        public bool VerticalScrollbarBarColor { get; set; }
    }
}
