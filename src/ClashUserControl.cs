/*
 * A WinForms panel that edits two lists of group names, kept in the project's
 * ObjectIntersectionWrapper, and starts clash detection on them. Almost every handler looks the
 * wrapper up in the store again, so the lists live there and not in the control; the list boxes
 * are rebound after each change. Each list button carries a Tag with an operation in its low three
 * bits plus a second-list flag, and PerformOp decodes it. Project events drop names of groups that
 * no longer exist. The OK button copies the checkbox states to static fields and opens the clash
 * dialog with the wrapper's intersection list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using VdcCommon;
using VdcObjects;
using VdcModuleVm;
using System.Globalization;
namespace VdcModuleVmUi.ClashDetection
{
    public class ClashUserControl : System.Windows.Forms.UserControl 
    {
        #region Properties
        /// <summary>
        /// Names of the view model's non-null groups, rebuilt when the panel becomes visible and
        /// when the add operation runs.
        /// </summary>
        public List<string> groups;

        /// <summary>
        /// These statics are written only in buttonOk_Click from the checkboxes, so they keep the
        /// last confirmed choice after this control is gone.
        /// </summary>
        public static bool bIgnoreHiddenGroups = false;
        public static bool bIncludeSelfIntersectingGroups = true;
        public static bool bMergeDistance = false; // for merging the ballons

        private VmMainViewModel _viewModel = null;

        /// <summary>
        /// Finds the first VmMainViewModel in the store on first use and caches it; if none is
        /// there, the result is null and the search is repeated on the next read.
        /// </summary>
        public VmMainViewModel ViewModel
        {
            get
            {
                if (this._viewModel == null)
                {
                    IEnumerable<IVdcObject> enumerable = from x in VdcProject.Instance.Store
                                                         where x is VmMainViewModel
                                                         select x;

                    if (enumerable.Count() > 0)
                    {
                        this._viewModel = enumerable.First() as VmMainViewModel;
                    }
                }
                return this._viewModel;
            }
            // A value set here replaces the lookup until it is set back to null.
            set { this._viewModel = value; }
        }
        #endregion

        /// <summary>
        /// All values fit in the three bits that PerformOp masks with 0x07; opClearAll is zero, so
        /// a tag of 0, or the second-list flag alone (8 &amp; 7 = 0), decodes to it.
        /// </summary>
        public enum ButtonOperations
        {
            opAdd = 0x01,
            opRemove = 0x02,
            opClear = 0x04,
            opClearAll= 0x00
        }

        // marks an operation on the second group list
        private const int SecondListFlag = 0x08;

        /// <summary>
        /// Cached only by Instance_OnProjectChanged and used by the merge-distance handlers; the
        /// other handlers fetch the wrapper from the store each time.
        /// </summary>
        private ObjectIntersectionWrapper _oiw;
        public ClashUserControl()
        {
            InitializeComponent();

            // Anchored on all four sides, so the panel stretches with its parent and
            // ClashUserControl_Resize recomputes the group box heights.
            this.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            	| System.Windows.Forms.AnchorStyles.Left) 
            	| System.Windows.Forms.AnchorStyles.Right)));


            // Group removal and project changes can happen while this panel is hidden. These
            // handlers keep the stored lists in line with the project until Dispose takes them off.
            VdcProject.Instance.OnVmGroupRemoved += Instance_OnVmGroupRemoved;
            VdcProject.Instance.OnNewProjectCreated += Instance_OnProjectChanged;
            VdcProject.Instance.OnProjectLoaded += Instance_OnProjectChanged;
        }

        private void Instance_OnProjectChanged(object sender, EventArgs e)
        {
            // First() below throws if the store holds no wrapper of this type.
            ClashDetectionControl.MakeSureObjectcollisionIsInStore();
            List<IVdcObject> objects = VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper), VdcBaseObject.ObjectStates.Any);
            _oiw = objects.First() as ObjectIntersectionWrapper;

            List<IVdcObject> allGroups = VdcProject.Instance.Store.GetObjectsOfType(typeof(VdcVmGroup), VdcBaseObject.ObjectStates.Any);


            // Names are collected first and removed afterwards, because removing from a List<T>
            // while a foreach runs over it throws.
            List<string> toRemove = new List<string>();
            // remove group names that are no longer valid
            foreach (string name in _oiw.List1)
            {
                bool found = false;
                foreach(IVdcObject group in allGroups)
                {
                    string n = ((VdcVmGroup)group).Name;
                    // Names must match exactly, with case-sensitive string equality.
                    if (n == name )
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    toRemove.Add(name);
                }

            }

            foreach(string name in toRemove)
            {
                _oiw.List1.Remove(name);
            }


             // Same pruning for the second list, against the same set of groups.
             toRemove = new List<string>();
            // remove group names that are no longer valid
            foreach (string name in _oiw.List2)
            {
                bool found = false;
                foreach (IVdcObject group in allGroups)
                {
                    string n = ((VdcVmGroup)group).Name;
                    if (n == name)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    toRemove.Add(name);
                }

            }

            foreach (string name in toRemove)
            {
                _oiw.List2.Remove(name);
            }

            listBox1.DataSource = _oiw.List1;
            listBox2.DataSource = _oiw.List2;
             
            listBox1.Refresh();
            listBox2.Refresh();
            
            checkEdit_MergeDistance.Checked = _oiw.IsMergeDistanceChecked; 
            // Zero gets the default format, because ".0#####" would print it as ".0"; other values
            // get one to six decimals, e.g. 0.25 shows as ".25" and 2.5 as "2.5" with a dot
            // culture, or with a comma in a comma culture, which the Validating handler turns back
            // into a dot.
            if (_oiw.MergeDistance == 0.0)
            {
                textBox_MergeDistance.Text = _oiw.MergeDistance.ToString();
            }
            else
            {
                textBox_MergeDistance.Text = _oiw.MergeDistance.ToString(".0#####", CultureInfo.CurrentCulture);
            }
        }


        /// <summary>
        /// Runs the clear-all operation: both lists are emptied, the clash results are cleared and
        /// the ignore-hidden box is unchecked.
        /// </summary>
        public void clearClashResults()
        {
            PerformOp((int)ClashUserControl.ButtonOperations.opClearAll);
        }
        /// <summary>
        /// Binds the list boxes to the stored lists and gives each button the Tag that
        /// ControlButton_Click hands to PerformOp.
        /// </summary>
        private void ClashUserControl_Load(object sender, EventArgs e)
        {
            ClashDetectionControl.MakeSureObjectcollisionIsInStore();
            List<IVdcObject> objects = VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper), VdcBaseObject.ObjectStates.Any);
            ObjectIntersectionWrapper oiw = objects.First() as ObjectIntersectionWrapper;

            listBox1.DataSource = oiw.List1;
            listBox2.DataSource = oiw.List2;
            // First-list tags are boxed enum values and second-list tags boxed ints; both unbox to
            // int in ControlButton_Click because int is the enum's underlying type.
            button1.Tag = ButtonOperations.opAdd;
            button2.Tag = ButtonOperations.opRemove;
            button3.Tag = ButtonOperations.opClear;
            buttonCancel.Tag = ButtonOperations.opClearAll;
            // 8 | 1 = 9, so this button adds to the second list; button5 gets 10 and button4 gets
            // 12.
            button6.Tag = SecondListFlag | (int)ButtonOperations.opAdd;
            button5.Tag = SecondListFlag | (int)ButtonOperations.opRemove;
            button4.Tag = SecondListFlag | (int)ButtonOperations.opClear;
        }

        private void Instance_OnVmGroupRemoved(object sender, EventArgs e)
        {
            // The sender is the removed group itself; its name is dropped from whichever lists
            // hold it.
            VdcExplorableBaseObject vmGroup = (VdcExplorableBaseObject)sender;
            ClashDetectionControl.MakeSureObjectcollisionIsInStore();
            List<IVdcObject> objects = VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper), VdcBaseObject.ObjectStates.Any);
            ObjectIntersectionWrapper oiw = objects.First() as ObjectIntersectionWrapper;

            if (oiw.List1.Contains(vmGroup.Name))
            {
                oiw.List1.Remove(vmGroup.Name);
            }

            if (oiw.List2.Contains(vmGroup.Name))
            {
                oiw.List2.Remove(vmGroup.Name);
            }

            // List<string> raises no change notifications, so the binding is reset to make each
            // box show the edited list.
            listBox1.DataSource = null;
            listBox1.DataSource = oiw.List1;
            listBox2.DataSource = null;
            listBox2.DataSource = oiw.List2;
           
        }

        //check how the user intitiated the action
        // and then perform it
        private void ControlButton_Click(object sender, EventArgs e)
        {
            int op = (int)(((SimpleButton)sender).Tag);
            PerformOp(op);
        }

        private void PerformOp(int tag)
        {
            ClashDetectionControl.MakeSureObjectcollisionIsInStore();
            List<IVdcObject> objects = VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper), VdcBaseObject.ObjectStates.Any);
            ObjectIntersectionWrapper oiw = objects.First() as ObjectIntersectionWrapper;

            // The flag picks both the stored list and its list box; e.g. tag 10 has bit 8 set, so
            // the second list, and 10 & 7 = 2, so opRemove.
            List<string> list = ((tag & SecondListFlag) != 0) ?  oiw.List2 : oiw.List1;
            ListBoxControl listBox = ((tag & SecondListFlag) != 0) ? listBox2 : listBox1;
            ButtonOperations bop = (ButtonOperations)(tag & 0x07);
            switch(bop)
            {
                case ButtonOperations.opAdd:
                    // Only names not already in the target list are offered, each once and sorted;
                    // names the dialog returns are appended in its order, and a null result adds
                    // nothing.
                    groups = (ViewModel.Groups.Where(g => g != null).Select(g => g.Name)).ToList();

                    List<string> g1 = new List<string>();
                    foreach (string g in groups)
                    {
                        if (list.IndexOf(g) == -1)
                        {
                            // is element of not in list
                            // is the element already in list which gets generated
                            if (!g1.Contains(g)) // if not in the new list, its a new element, so add it
                            {
                                g1.Add(g);
                            }
                        }
                    }

                    // sort the list
                    g1.Sort();
                    // show dialog with list
                    List<string>result = new AddGroupsForm(g1).ShowDialog(this);
                    if (result != null)
                    {
                        foreach (string s in result)
                        {
                            list.Add(s);
                        }
                    }
                    
                    
                    break;
                case ButtonOperations.opRemove:
                    if (listBox.SelectedItems.Count != 0)
                    {
                        // The selected names are copied out before any removal, then removed from
                        // the stored list by value; Remove drops only the first match of each
                        // name.
                        List<string> tmp = new List<string>();
                        for (int i = 0; i < listBox.SelectedItems.Count; i++)
                        {
                            tmp.Add(listBox.SelectedItems[i] as string);
                        }

                        for(int i = 0; i < tmp.Count; i++)
                        {
                            list.Remove(tmp[i]);
                        }
                    }
                    break;
                case ButtonOperations.opClear:
                    list.Clear();
                    break;
                // A clear-all tag has no second-list flag, so list and listBox here are the first
                // list and listBox1, which the shared rebind after the switch resets.
                case ButtonOperations.opClearAll:
                    if (oiw.List1 != null) oiw.List1.Clear();
                    if (oiw.List2 != null) oiw.List2.Clear();
                    listBox1.Refresh();
                    listBox2.Refresh();
                    // List box 1 is rebound below with the other operations.
                    listBox2.DataSource = null;
                    listBox2.DataSource = oiw.List2;
                    ClashDetectionControl.Instance.ClearClashDetectionResults();
                    checkBoxIgnoreHiddenGroups.Checked = false;
                    break;
            }

            // Resetting to null first makes the box re-read the list after the changes above.
            listBox.DataSource = null;
            listBox.DataSource = list;
        }

        //instead of using ok and cancel, use "Check for Collision for event handler
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The statics take the checkbox states only here, at the moment detection is started.
            bIgnoreHiddenGroups = checkBoxIgnoreHiddenGroups.Checked;
            bIncludeSelfIntersectingGroups = checkEdit_IncludeSelfIntersecting.Checked;
            bMergeDistance = checkEdit_MergeDistance.Checked;

            ClashDetectionControl.MakeSureObjectcollisionIsInStore();
            List<IVdcObject> objects = VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper), VdcBaseObject.ObjectStates.Any);
            ObjectIntersectionWrapper oiw = objects.First() as ObjectIntersectionWrapper;
            // Hands the wrapper's intersection list to the shared ClashDetectionControl before its
            // dialog is shown.
            ClashDetectionControl.Instance.listCollisions = oiw.ObjectIntersectionList;
            ClashDetectionControl.Instance.ShowClashDetectionDialog();
            ClashDetectionControl.Instance.Show();
        }


        private void ClashUserControl_Resize(object sender, EventArgs e)
        {
            // resize the groups, so that they fit to the form
            groupBox1.Height = (this.Height - 100) / 2 - 35;
            groupBox2.Height = groupBox1.Height;
            groupBox2.Top = groupBox1.Top + groupBox1.Height + 10;
        }

        private void ClashUserControl_VisibleChanged(object sender, EventArgs e)
        {
            // Each time the panel is shown, the group names and the shared list of visible groups
            // are rebuilt from the current view model.
            if (Visible)
            {
                if (this.ViewModel != null)
                {
                    if (this.ViewModel.Groups != null)
                    {
                        groups = null;
                        groups = (this.ViewModel.Groups.Where(g => g != null).Select(g => g.Name)).ToList();
                        ClashDetectionControl.Instance.visibleGroups = ViewModel.Groups.Where(x => x.IsVisible == true).ToList();
                    }
                }
            }
        }

        private void Button_GroupProperties_Click(object sender, EventArgs e)
        {
            // The dialog is modal, so it is disposed only after it closes.
            GroupPriorityDialog gpd = new GroupPriorityDialog();
            gpd.ShowDialog();
            gpd.Dispose();
        }

        /// <summary>
        /// Commas become dots and spaces are dropped before an invariant-culture parse, e.g. "1,5"
        /// parses as 1.5, while "1,000.5" becomes "1.000.5" and is rejected.
        /// </summary>
        private void textBox_MergeDistance_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // change , to . for Canada!
            string value = textBox_MergeDistance.Text.Replace(",", ".").Replace(" ", "");
            double result = 0.0;
            if (!double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                // Cancelling keeps focus in the text box, and the pink background marks the bad
                // value until valid text is entered.
                e.Cancel = true;
                textBox_MergeDistance.BackColor = System.Drawing.Color.Pink;
            }
            else
            {
                e.Cancel = false;
                textBox_MergeDistance.BackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Runs only after Validating has accepted the text, reparses it the same way and stores it
        /// in the cached wrapper.
        /// </summary>
        private void textBox_MergeDistance_Validated(object sender, EventArgs e)
        {
            string value = textBox_MergeDistance.Text.Replace(",", ".").Replace(" ", "");
            double result = 0.0;
            if (double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                _oiw.MergeDistance = result;

                // The same two formats as in Instance_OnProjectChanged, so the box shows the value
                // in the form it is reloaded in.
                if (result == 0)
                {
                    textBox_MergeDistance.Text = result.ToString();
                }
                else
                {
                    textBox_MergeDistance.Text = result.ToString(".0#####", System.Globalization.CultureInfo.CurrentCulture);
                }
            }
        }

        private void checkEdit_MergeDistance_CheckedChanged(object sender, EventArgs e)
        {
            // The checkbox state is written to the wrapper at once, while bMergeDistance takes it
            // only when OK is clicked.
            _oiw.IsMergeDistanceChecked = checkEdit_MergeDistance.Checked;
        }

        #region windows code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Detaches the three project handlers added in the constructor, so project events stop
            // reaching this control's lists after it is disposed.
            if (disposing)
            {
                VdcProject.Instance.OnVmGroupRemoved -= Instance_OnVmGroupRemoved;
                VdcProject.Instance.OnNewProjectCreated -= Instance_OnProjectChanged;
                VdcProject.Instance.OnProjectLoaded -= Instance_OnProjectChanged;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list buttons and buttonCancel all share ControlButton_Click and are told apart only
        /// by the Tags set in ClashUserControl_Load; both list boxes allow multiple selection,
        /// which the remove operation relies on.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClashUserControl));
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.checkBoxIgnoreHiddenGroups = new DevExpress.XtraEditors.CheckEdit();
            this.groupBox2 = new DevExpress.XtraEditors.GroupControl();
            this.listBox2 = new DevExpress.XtraEditors.ListBoxControl();
            this.button4 = new DevExpress.XtraEditors.SimpleButton();
            this.button5 = new DevExpress.XtraEditors.SimpleButton();
            this.button6 = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox1 = new DevExpress.XtraEditors.GroupControl();
            this.listBox1 = new DevExpress.XtraEditors.ListBoxControl();
            this.button3 = new DevExpress.XtraEditors.SimpleButton();
            this.button2 = new DevExpress.XtraEditors.SimpleButton();
            this.button1 = new DevExpress.XtraEditors.SimpleButton();
            this.Button_GroupProperties = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit_IncludeSelfIntersecting = new DevExpress.XtraEditors.CheckEdit();
            this.checkEdit_MergeDistance = new DevExpress.XtraEditors.CheckEdit();
            this.textBox_MergeDistance = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIgnoreHiddenGroups.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_IncludeSelfIntersecting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_MergeDistance.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.ControlButton_Click);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // checkBoxIgnoreHiddenGroups
            // 
            resources.ApplyResources(this.checkBoxIgnoreHiddenGroups, "checkBoxIgnoreHiddenGroups");
            this.checkBoxIgnoreHiddenGroups.Name = "checkBoxIgnoreHiddenGroups";
            this.checkBoxIgnoreHiddenGroups.Properties.Caption = resources.GetString("checkBoxIgnoreHiddenGroups.Properties.Caption");
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.listBox2);
            this.groupBox2.Controls.Add(this.buttonCancel);
            this.groupBox2.Controls.Add(this.button4);
            this.groupBox2.Controls.Add(this.button5);
            this.groupBox2.Controls.Add(this.button6);
            this.groupBox2.Name = "groupBox2";
            // 
            // listBox2
            // 
            resources.ApplyResources(this.listBox2, "listBox2");
            this.listBox2.Name = "listBox2";
            this.listBox2.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.Click += new System.EventHandler(this.ControlButton_Click);
            // 
            // button5
            // 
            this.button5.Image = ((System.Drawing.Image)(resources.GetObject("button5.Image")));
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.Click += new System.EventHandler(this.ControlButton_Click);
            // 
            // button6
            // 
            this.button6.Image = ((System.Drawing.Image)(resources.GetObject("button6.Image")));
            resources.ApplyResources(this.button6, "button6");
            this.button6.Name = "button6";
            this.button6.Click += new System.EventHandler(this.ControlButton_Click);
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Name = "groupBox1";
            // 
            // listBox1
            // 
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.Click += new System.EventHandler(this.ControlButton_Click);
            // 
            // button2
            // 
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.Click += new System.EventHandler(this.ControlButton_Click);
            // 
            // button1
            // 
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.Click += new System.EventHandler(this.ControlButton_Click);
            // 
            // Button_GroupProperties
            // 
            resources.ApplyResources(this.Button_GroupProperties, "Button_GroupProperties");
            this.Button_GroupProperties.Name = "Button_GroupProperties";
            this.Button_GroupProperties.Click += new System.EventHandler(this.Button_GroupProperties_Click);
            // 
            // checkEdit_IncludeSelfIntersecting
            // 
            resources.ApplyResources(this.checkEdit_IncludeSelfIntersecting, "checkEdit_IncludeSelfIntersecting");
            this.checkEdit_IncludeSelfIntersecting.Name = "checkEdit_IncludeSelfIntersecting";
            this.checkEdit_IncludeSelfIntersecting.Properties.Caption = resources.GetString("checkEdit_IncludeSelfIntersecting.Properties.Caption");
            // 
            // checkEdit_MergeDistance
            // 
            resources.ApplyResources(this.checkEdit_MergeDistance, "checkEdit_MergeDistance");
            this.checkEdit_MergeDistance.Name = "checkEdit_MergeDistance";
            this.checkEdit_MergeDistance.Properties.Caption = resources.GetString("checkEdit_MergeDistance.Properties.Caption");
            this.checkEdit_MergeDistance.CheckedChanged += new System.EventHandler(this.checkEdit_MergeDistance_CheckedChanged);
            // 
            // textBox_MergeDistance
            // 
            resources.ApplyResources(this.textBox_MergeDistance, "textBox_MergeDistance");
            this.textBox_MergeDistance.Name = "textBox_MergeDistance";
            this.textBox_MergeDistance.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_MergeDistance_Validating);
            this.textBox_MergeDistance.Validated += new System.EventHandler(this.textBox_MergeDistance_Validated);
            // 
            // ClashUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.textBox_MergeDistance);
            this.Controls.Add(this.checkEdit_MergeDistance);
            this.Controls.Add(this.checkEdit_IncludeSelfIntersecting);
            this.Controls.Add(this.Button_GroupProperties);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.checkBoxIgnoreHiddenGroups);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.DoubleBuffered = true;
            this.Name = "ClashUserControl";
            this.Load += new System.EventHandler(this.ClashUserControl_Load);
            this.VisibleChanged += new System.EventHandler(this.ClashUserControl_VisibleChanged);
            this.Resize += new System.EventHandler(this.ClashUserControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxIgnoreHiddenGroups.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_IncludeSelfIntersecting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit_MergeDistance.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public DevExpress.XtraEditors.SimpleButton buttonCancel;
        public DevExpress.XtraEditors.SimpleButton buttonOk;
        public DevExpress.XtraEditors.CheckEdit checkBoxIgnoreHiddenGroups;
        public DevExpress.XtraEditors.GroupControl groupBox2;
        private DevExpress.XtraEditors.ListBoxControl listBox2;
        private DevExpress.XtraEditors.SimpleButton button4;
        private DevExpress.XtraEditors.SimpleButton button5;
        private DevExpress.XtraEditors.SimpleButton button6;
        public DevExpress.XtraEditors.GroupControl groupBox1;
        private DevExpress.XtraEditors.ListBoxControl listBox1;
        private DevExpress.XtraEditors.SimpleButton button3;
        private DevExpress.XtraEditors.SimpleButton button2;
        private DevExpress.XtraEditors.SimpleButton button1;
        public DevExpress.XtraEditors.SimpleButton Button_GroupProperties;
        public DevExpress.XtraEditors.CheckEdit checkEdit_IncludeSelfIntersecting;
        public DevExpress.XtraEditors.CheckEdit checkEdit_MergeDistance;
        private System.Windows.Forms.TextBox textBox_MergeDistance;

        #endregion
    }
}
