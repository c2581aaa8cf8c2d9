// Stand-in for DevExpress.XtraEditors, a commercial WinForms control suite that no registry here
// serves: each editor is a thin subclass of the WinForms control that does the work.
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new CheckEditProperties(this);
        }

        public CheckEditProperties Properties { get; }
    }

    /// <summary>
    /// The settings of a CheckEdit; the caption is the check box's text.
    /// </summary>
    public class CheckEditProperties : ISupportInitialize
    {
        private readonly CheckEdit owner;

        internal CheckEditProperties(CheckEdit owner)
        {
            this.owner = owner;
        }

        public string Caption
        {
            get { return owner.Text; }
            set { owner.Text = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
