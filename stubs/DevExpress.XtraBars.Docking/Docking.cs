// Stand-in for DevExpress.XtraBars.Docking, the docking part of a commercial WinForms control
// suite that no registry here serves: a dock panel is a plain panel that its manager brings to
// the front.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public enum DockVisibility
    {
        Visible,
        Hidden
    }

    public class DockPanel : Panel
    {
        public DockManager DockManager { get; set; }

        public DockVisibility Visibility
        {
            get { return Visible ? DockVisibility.Visible : DockVisibility.Hidden; }
            set { Visible = value == DockVisibility.Visible; }
        }
    }

    public class DockManager
    {
        private DockPanel activePanel;

        public DockPanel ActivePanel
        {
            get { return activePanel; }
            set
            {
                activePanel = value;
                activePanel.BringToFront();
            }
        }
    }
}
