/*
 * Lets the user set one priority and tolerance per group name across all groups of the main view
 * model. The constructor keeps the first group found for each name, sorts these by name and
 * records their values in two lists in that order. Load binds the grid to those groups, so edits
 * change them directly. OK copies their values to every other group with the same name, and Cancel
 * writes the recorded values back. The grid handlers show a negative priority or a NaN tolerance
 * as an empty cell, turn empty input into -1 or NaN, and refuse non-numeric text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using VdcModuleVm;
using VdcObjects;
using VdcCommon;

namespace VdcModuleVmUi.ClashDetection
{
    public partial class GroupPriorityDialog : Form
    {
        private VmMainViewModel _viewModel;
        public VmMainViewModel ViewModel
        {
            // Looked up once: the first VmMainViewModel in the project store is cached, and the
            // getter stays null until one is there. The constructor reads ViewModel.Groups, so the
            // store must hold one before the dialog is created.
            get
            {
                if (_viewModel == null)
                {                    
                    var lo = VdcProject.Instance.Store.Where(x => x is VmMainViewModel);
                    if (lo.Count() > 0)
                    {
                        _viewModel = lo.First() as VmMainViewModel;
                    }

                }

                return _viewModel;
            }
            set
            {
                _viewModel = value;
            }
        }

        /// <summary>
        /// Hold each group's values from when the dialog opened, at the same index as its group in
        /// uniquegroups; Cancel depends on that alignment.
        /// </summary>
        List<int> oldPriorities = new List<int>();
        List<double> oldTolerances = new List<double>();
        List<VdcVmGroup> uniquegroups = new List<VdcVmGroup>();
        public GroupPriorityDialog()
        {
            InitializeComponent();

            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.RowHeadersVisible = false;

            // For groups named A, B, A only the first A and B are kept; the second A gets the
            // edited values when OK is pressed.
            foreach (VdcVmGroup gro in ViewModel.Groups)
            {
                bool isalreadyinlist = false;
                foreach (VdcVmGroup tmpgroup in uniquegroups)
                {
                    if (gro.Name == tmpgroup.Name)
                    {
                        isalreadyinlist = true;
                        break;
                    }
                }
                if (!isalreadyinlist)
                {
                    uniquegroups.Add(gro);
                }
            }

            // Sorting before the values are recorded keeps the two lists aligned with the sorted
            // order.
            uniquegroups.Sort(new VmGroupNameComparer());


            oldPriorities.Clear();
            for (int i = 0; i < uniquegroups.Count; i++)
            {
                oldPriorities.Add(uniquegroups[i].Priority);
                oldTolerances.Add(uniquegroups[i].Tolerance);
            }

        }
 
        private void GroupPriorityDialog_Load(object sender, System.EventArgs e)
        {
           this.dataGridView1.DataSource = uniquegroups;
        }

        // OK
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The reference test g1 != g2 skips the shown group itself, whose values the grid has
            // already changed; the form then closes through the button's DialogResult.
            foreach (VdcVmGroup g1 in uniquegroups)
            {
                foreach (VdcVmGroup g2 in ViewModel.Groups)
                {
                    if (g1 != g2 & g1.Name == g2.Name)
                    {
                        g2.Priority = g1.Priority;
                        g2.Tolerance = g1.Tolerance;
                    }
                }
            }
        }

        // Cancel
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < uniquegroups.Count; i++)
            {
                uniquegroups[i].Priority = oldPriorities[i];
                uniquegroups[i].Tolerance = oldTolerances[i];
            }
        }

        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Index 1 is the Priority column, by the order the columns are added to the grid.
            if (dataGridView1.CurrentCell.ColumnIndex == 1) //Priority Column
            {
                // The grid can reuse the same editing control, so the handler is taken off before
                // it is added again.
                e.Control.KeyPress -= new KeyPressEventHandler(CheckKey);
                e.Control.KeyPress += new KeyPressEventHandler(CheckKey);
            }
        }

        void CheckKey(object sender, KeyPressEventArgs e)
        {
        }

        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var formattedValue = e.FormattedValue.ToString();
            // Empty text passes so that CellParsing can turn it into -1 or NaN; setting Cancel
            // keeps focus in the cell until the text parses.
            if (formattedValue == "") return;

            if (e.ColumnIndex == 1)//Priority
            {
                int val = 0;
                if (!Int32.TryParse(formattedValue, out val))
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (e.ColumnIndex == 2)//Tolerance
            {
                double val = 0;
                if (!Double.TryParse(formattedValue, out val))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void dataGridView1_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            var val = e.Value;
            if (this.dataGridView1.Columns[e.ColumnIndex].Name == "Tolerance")
            {
                if (val.Equals(""))
                {
                    e.Value = double.NaN;
                    // Only the empty case is parsed here; other text is left to the grid's own
                    // parsing.
                    e.ParsingApplied = true;
                }
            }
            else if (this.dataGridView1.Columns[e.ColumnIndex].Name == "Priority")
            {
                if (val.Equals(""))
                {
                    e.Value = -1;
                    e.ParsingApplied = true;
                }
            }
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (this.dataGridView1.Columns[e.ColumnIndex].Name == "Tolerance")
            {

                // A boxed double's Equals counts NaN as equal to NaN, so this matches the value
                // CellParsing stores for an empty cell, whereas NaN == NaN is false for doubles.
                if (e.Value.Equals(double.NaN))
                {
                    e.Value = "";
                    e.FormattingApplied = true;

                }
                else
                {
                    e.FormattingApplied = false;
                }
            }
            else if (this.dataGridView1.Columns[e.ColumnIndex].Name == "Priority")
            {
                // Any negative priority shows as empty, not only -1; for 5, FormattingApplied is
                // false and the grid formats it as usual.
                if ((int)e.Value < 0)
                {
                    e.Value = "";
                    e.FormattingApplied = true;
                }
                else
                {
                    e.FormattingApplied = false;
                }
            }
        }

        /// <summary>
        /// Used for sorting groups
        /// </summary>
        class VmGroupNameComparer : IComparer<VdcVmGroup>
        {
            public int Compare(VdcVmGroup x, VdcVmGroup y)
            {
                // String.CompareTo compares by the current culture, so the sort order follows that
                // culture's rules.
                return x.Name.CompareTo(y.Name);
            }
        }
    }
}
