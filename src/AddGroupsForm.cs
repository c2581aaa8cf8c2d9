using System.Collections.Generic;
using System.Windows.Forms;

namespace VdcModuleVmUi.ClashDetection
{
    /// <summary>
    /// Lets the user pick groups to add to a group list.
    /// </summary>
    public partial class AddGroupsForm : Form
    {
        public AddGroupsForm(List<string> groups)
        {
            InitializeComponent();

            this.listBoxGroups.Items.AddRange(groups.ToArray());
        }

        /// <summary>
        /// The names picked, in list order, on OK; null on Cancel.
        /// </summary>
        public new List<string> ShowDialog(IWin32Window owner)
        {
            if (base.ShowDialog(owner) != DialogResult.OK)
            {
                return null;
            }

            List<string> picked = new List<string>();
            for (int i = 0; i < this.listBoxGroups.Items.Count; i++)
            {
                if (this.listBoxGroups.GetSelected(i))
                {
                    picked.Add((string)this.listBoxGroups.Items[i]);
                }
            }
            return picked;
        }
    }
}
