/*
 * Tests two clash-detection dialogs by driving them while they are modal. Each test builds a fresh
 * project holding a view model and four groups, then opens a dialog with ShowDialog. From the
 * dialog's Shown event it finds controls by name, edits grid cells or list selections and clicks a
 * button. After the modal loop ends it asserts on the groups or on the returned list. The grid
 * tests check that names shared by two groups appear once, that OK writes a row to every namesake,
 * and that Cancel restores values captured at construction; the list tests check ordering, empty
 * selection and Cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VdcCommon;
using VdcModuleVm;
using VdcModuleVmUi.ClashDetection;
using VdcObjects;
using Xunit;

namespace VdcModuleVmUi.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Instance fields, so xUnit's new class instance per test gives each test fresh groups;
        /// walls and wallsToo share a name but differ in priority and tolerance, while beams keeps
        /// its default values.
        /// </summary>
        private readonly VdcVmGroup ducts = new VdcVmGroup { Name = "Ducts", Priority = 3, Tolerance = 0.5 };
        private readonly VdcVmGroup walls = new VdcVmGroup { Name = "Walls", Priority = 5, Tolerance = 0.25 };
        private readonly VdcVmGroup wallsToo = new VdcVmGroup { Name = "Walls", Priority = 1, Tolerance = 2 };
        private readonly VdcVmGroup beams = new VdcVmGroup { Name = "Beams" };

        public DialogTests()
        {
            // Each test starts from a new project before adding its own objects to the store.
            VdcProject.Instance.CreateNewProject();
            VdcProject.Instance.Store.Add(new VmMainViewModel { RenderControl = new VmRenderControl() });
            // Added in the order walls, ducts, wallsToo, beams, so the alphabetical rows checked
            // later do not just follow insertion order.
            foreach (VdcVmGroup group in new[] { walls, ducts, wallsToo, beams })
            {
                VdcProject.Instance.Store.Add(group);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches every descendant by name; Single throws when no control or several controls
            // have that name, and the cast throws when the control has another type.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Shows the dialog modally and drives it once it is on screen.
        /// </summary>
        private static void Drive(Form dialog, Action drive, Func<Form, object> show)
        {
            // The handler must be attached before showing: ShowDialog blocks until the dialog
            // closes, so the script has to run from Shown inside the modal loop, and it must end
            // by closing the dialog or show never returns.
            dialog.Shown += (sender, e) => drive();
            show(dialog);
        }

        private static void TypeInto(DataGridView grid, int row, string column, string text)
        {
            // Setting CurrentCell selects the cell, BeginEdit(true) opens its editing control, and
            // EndEdit commits the typed text to the cell as a user edit would.
            grid.CurrentCell = grid.Rows[row].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        [Fact]
        public void GroupPriorityDialog_ShowsEachNameOnce_AndOkGivesTheShownValuesToNamesakes()
        {
            GroupPriorityDialog dialog = new GroupPriorityDialog();
            List<string[]> shown = null;
            Drive(dialog, () =>
            {
                DataGridView grid = Find<DataGridView>(dialog, "dataGridView1");
                // Captures the formatted text of every cell in every row while the dialog is open
                // and before any edit.
                shown = grid.Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue.ToString()).ToArray()).ToList();
                // Row 2 is the Walls row, because the rows come out as Beams, Ducts, Walls, as the
                // first assertion checks.
                TypeInto(grid, 2, "Priority", "8");
                Find<Button>(dialog, "buttonOK").PerformClick();
            }, d => d.ShowDialog());

            // Three rows for four groups, because the two groups named Walls share one row.
            Assert.Equal(new[] { "Beams", "Ducts", "Walls" }, shown.Select(r => r[0]));
            // The Beams row, whose group was built without a priority or tolerance, shows empty
            // text in both value cells rather than a number.
            Assert.Equal(new[] { "", "" }, shown[0].Skip(1));
            // Both namesakes take the typed 8, and wallsToo's tolerance becomes walls' 0.25
            // instead of its own 2, so OK writes the whole shown row to every namesake, not only
            // the edited cell.
            Assert.Equal(new[] { 8, 8 }, new[] { walls.Priority, wallsToo.Priority });
            Assert.Equal(0.25, wallsToo.Tolerance);
        }

        [Fact]
        public void GroupPriorityDialog_CancelBringsBackTheValuesFromWhenItWasBuilt()
        {
            GroupPriorityDialog dialog = new GroupPriorityDialog();
            // Changed after the dialog is built, so getting 3 back after Cancel shows that the
            // values captured at construction are restored, not those present when the dialog was
            // shown.
            ducts.Priority = 4;
            Drive(dialog, () =>
            {
                // Row 1 is the Ducts row.
                TypeInto(Find<DataGridView>(dialog, "dataGridView1"), 1, "Tolerance", "7.5");
                Find<Button>(dialog, "buttonCancel").PerformClick();
            }, d => d.ShowDialog());

            Assert.Equal(3, ducts.Priority);
            Assert.Equal(0.5, ducts.Tolerance);
        }

        [Fact]
        public void AddGroupsForm_OkReturnsThePickedNamesInListOrder_AndNothingPickedGivesNone()
        {
            List<string> names = new List<string> { "Beams", "Ducts", "Walls" };
            AddGroupsForm form = new AddGroupsForm(names);
            List<string> picked = null;
            Drive(form, () =>
            {
                ListBox list = Find<ListBox>(form, "listBoxGroups");
                // Index 2 is selected before index 0, so the expected Beams, Walls order proves
                // the result follows list order, not selection order.
                list.SetSelected(2, true);
                list.SetSelected(0, true);
                Find<Button>(form, "buttonOK").PerformClick();
            }, f => picked = ((AddGroupsForm)f).ShowDialog(null));
            Assert.Equal(new[] { "Beams", "Walls" }, picked);

            // A second form over the same names with nothing selected: OK gives an empty list, not
            // null.
            AddGroupsForm untouched = new AddGroupsForm(names);
            Drive(untouched, () => Find<Button>(untouched, "buttonOK").PerformClick(), f => picked = ((AddGroupsForm)f).ShowDialog(null));
            Assert.Empty(picked);
        }

        [Fact]
        public void AddGroupsForm_CancelReturnsNull()
        {
            AddGroupsForm form = new AddGroupsForm(new List<string> { "Beams" });
            // Starts non-null so that the null assertion proves Cancel returned null, even with an
            // item selected.
            List<string> picked = new List<string>();
            Drive(form, () =>
            {
                Find<ListBox>(form, "listBoxGroups").SetSelected(0, true);
                Find<Button>(form, "buttonCancel").PerformClick();
            }, f => picked = ((AddGroupsForm)f).ShowDialog(null));
            Assert.Null(picked);
        }
    }
}
