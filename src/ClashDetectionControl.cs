/*
 * Shows clash-detection results in a WPF data grid and toolbar, both hosted inside this WinForms
 * control, and drives the 3D view from them. ShowClashDetectionDialog reads the two group lists
 * from the store's ObjectIntersectionWrapper, resolves per-group tolerances and priorities through
 * the parent chain, and builds group pairs sorted by priority. It then runs a worker thread while
 * a modal progress window blocks, merges the results by hash into listCollisions, marks clashes
 * not found again as Old, redraws clash lines, and computes priority and risk. Grid selection
 * changes drive the show-only group filter, clash-line highlighting and the resolution combo box.
 * ShowClashResults points listCollisions at the stored list, and the analysis loops iterate
 * listCollisions, so it must be assigned before an analysis runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Windows.Threading;

using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

using DevExpress.XtraEditors;
using VdcCommon;
using VdcUi;
using VdcObjects;
using VdcModuleVm;

using DevExpress.XtraBars.Docking;
using System.Linq;
using DataGridView = System.Windows.Forms.DataGridView;
using DataGridViewCell = System.Windows.Forms.DataGridViewCell;
using DataGridViewSelectionMode = System.Windows.Forms.DataGridViewSelectionMode;
using DataGridViewAutoSizeColumnMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode;
using DataGridViewContentAlignment = System.Windows.Forms.DataGridViewContentAlignment;
using UserControl = System.Windows.Forms.UserControl;
using MessageBox = System.Windows.Forms.MessageBox;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using Control = System.Windows.Forms.Control;
using VdcDorvavia;
using VdcLocalization;

namespace VdcModuleVmUi.ClashDetection
{
    /// <summary>
    /// User control, that shows clash detection results.
    /// </summary>
    [ToolboxItem(true)]
    public partial class ClashDetectionControl : UserControl
    {
        /// <summary>
        /// Singleton
        /// </summary>
        private static ClashDetectionControl instance;

        /// <summary>
        /// Assigned in setClashDockPanelVisible from this control's grandparent, and null when that
        /// grandparent is not a DockPanel.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel dockPanelClashResults;

        /// <summary>
        /// The instance of the render control.
        /// </summary>
        public VmRenderControl RenderControl
        {
            get;
            set;
        }

        /// <summary>
        /// ClearClashDetectionResults makes every group in this sequence visible again; when it is
        /// null that method does nothing.
        /// </summary>
        public IEnumerable<VdcVmGroup> visibleGroups;

        /// <summary>
        /// An observable list of collisions/clashes
        /// </summary>
        public ObservableBindingCollection<VidLibManaged.ObjectIntersection> listCollisions;

        /// <summary>
        /// The VmMainViewModel found in the project store.
        /// </summary>
        private VmMainViewModel _viewModel;
        /// <summary>
        /// On first read, finds the first VmMainViewModel in the project store and caches it;
        /// returns null if the store has none. A cached value stays until the setter replaces it,
        /// because later reads no longer query the store.
        /// </summary>
        public VmMainViewModel ViewModel
        {
            get
            {
                if (_viewModel == null)
                {
                    var lstView = VdcProject.Instance.Store.Where(x => x is VmMainViewModel);
                    if (lstView.Count() > 0)
                    {
                        _viewModel = lstView.First() as VmMainViewModel;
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
        /// Guard flag: SetResolutionValue sets it to false while it changes the combo box's
        /// SelectedIndex in code, so ComboBox_Resolution_SelectionChanged ignores that change
        /// instead of writing it back onto the selected clashes.
        /// </summary>
        bool _selectionMadeByUser = true;

        /// <summary>
        /// The constructor
        /// </summary>
        public ClashDetectionControl()
        {
            // Must run first, because every handler attached below hooks into HostedGrid and
            // HostedClashDetectionToolbar, which InitializeComponent creates.
            InitializeComponent();

            HostedGrid.DataGrid.MouseDoubleClick += new MouseButtonEventHandler(DataGrid_MouseDoubleClick);
            HostedGrid.DataGrid.SelectedCellsChanged += new SelectedCellsChangedEventHandler(DataGrid_SelectedCellsChanged);

            HostedClashDetectionToolbar.Button_Delete.Click += new RoutedEventHandler(toolStripButton_DeleteClash_Click);
            HostedClashDetectionToolbar.Button_CreateTopic.Click += new RoutedEventHandler(toolStripButton_CreateTopic_Click);

            HostedClashDetectionToolbar.ComboBox_Resolution.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Resolution_SelectionChanged);
            HostedClashDetectionToolbar.VdcCheckBox_ShowOnly.OnCheckedChanged += new EventHandler(VdcCheckBox_ShowOnly_OnCheckedChanged);

            // Creating and loading a project both route to the same handler.
            VdcProject.Instance.OnNewProjectCreated += new VdcProject.OnNewProjectCreatingEventHandler(Instance_OnProjectChanged);
            VdcProject.Instance.OnProjectLoaded += new VdcProject.OnProjectLoadedEventHandler(Instance_OnProjectChanged);

            // With no license object there is no subscription, and setEditMode leaves the grid
            // editable.
            if (VdcLicense.License != null)
            {
                VdcLicense.License.OnKakeStateUpdated += License_OnKakeStateUpdated;
            }

            // Sets the grid's initial read-only state from the license as it is at construction
            // time.
            setEditMode();
        }

        /// <summary>
        /// Re-evaluates the grid's read-only state whenever the license raises its state update.
        /// </summary>
        void License_OnKakeStateUpdated(object sender, EventArgs e)
        {
            setEditMode();
        }

        private void isVmpzLoaded_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            setEditMode();
        }

        /// <summary>
        /// The grid becomes read-only only when a license exists and does not validate the
        /// VmClashAnalyzer feature; with no license at all it stays editable.
        /// </summary>
        private void setEditMode()
        {

            bool isLocked = false;

            if (VdcLicense.License != null)
            {
                isLocked = !VdcLicense.License.IsValid(LicenseManagerBaseClass.Features.VmClashAnalyzer);
            }

            if (isLocked)
            {
                this.HostedGrid.DataGrid.IsReadOnly = true;
            }
            else
            {
                this.HostedGrid.DataGrid.IsReadOnly = false;
            }
        }

        void Instance_OnProjectChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Writes the chosen combo index onto every selected clash by casting it to
        /// ClashResolutions, so the combo items must be in the same order as the enum values; for
        /// example SelectedIndex 2 becomes (ClashResolutions)2. Clashes that already hold that
        /// value are left untouched.
        /// </summary>
        void ComboBox_Resolution_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_selectionMadeByUser == false)
                return;

            foreach (VidLibManaged.ObjectIntersection obj in HostedGrid.DataGrid.SelectedItems)
            {
                if ((int)obj.Resolution != HostedClashDetectionToolbar.ComboBox_Resolution.SelectedIndex)
                {
                    obj.Resolution = (VidLibManaged.ClashResolutions)HostedClashDetectionToolbar.ComboBox_Resolution.SelectedIndex;
                }
            }
            // Raised once after the loop so the bound grid re-reads the clashes whose Resolution
            // was edited in place.
            listCollisions.RaiseCollectionChanged();
        }

        void VdcCheckBox_ShowOnly_OnCheckedChanged(object sender, EventArgs e)
        {
            setOnlySelectedGroupsVisible();
        }

        /// <summary>
        /// Each selection change runs three steps in order: apply the show-only group filter,
        /// highlight the selected clashes' lines, and sync the resolution combo to the new
        /// selection.
        /// </summary>
        void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            setOnlySelectedGroupsVisible();
            highlightSelectedClashLines();
            SetResolutionValue();
        }

        /// <summary>
        /// Syncs the combo with the selection: no selection clears and disables it; otherwise the
        /// distinct resolutions are collected and the combo shows that value only when all selected
        /// clashes share it. For example resolutions {1,1} select index 1, while {0,2} select -1,
        /// which shows an empty combo.
        /// </summary>
        private void SetResolutionValue()
        {
            if (HostedGrid.DataGrid.SelectedItems.Count == 0)
            {
                // The flag brackets the change so the resulting SelectionChanged event does not
                // reset the resolution of clashes.
                _selectionMadeByUser = false;
                HostedClashDetectionToolbar.ComboBox_Resolution.SelectedIndex = -1;
                _selectionMadeByUser = true;
                // Disabled after clearing, so the user cannot pick a resolution while nothing is
                // selected.
                HostedClashDetectionToolbar.ComboBox_Resolution.IsEnabled = false;
                return;
            }
            HostedClashDetectionToolbar.ComboBox_Resolution.IsEnabled = true;
            var distResolutions = new List<VidLibManaged.ClashResolutions>();
            foreach (VidLibManaged.ObjectIntersection obj in HostedGrid.DataGrid.SelectedItems)
            {
                if (distResolutions.Contains(obj.Resolution) == false)
                {
                    distResolutions.Add(obj.Resolution);
                }
            }
            // The flag stays false for both branches below, so neither programmatic selection is
            // applied back to the clashes.
            _selectionMadeByUser = false;
            if (distResolutions.Count == 1)
            {
                HostedClashDetectionToolbar.ComboBox_Resolution.SelectedIndex = (int)distResolutions[0];
            }
            else
            {
                HostedClashDetectionToolbar.ComboBox_Resolution.SelectedIndex = -1;
            }
            _selectionMadeByUser = true;
        }
        /// <summary>
        /// Sets the visibility of all groups that are selected in the datagrid to visible.
        /// </summary>
        private void setOnlySelectedGroupsVisible()
        {
            // Acts only while the show-only checkbox is checked; when it is unchecked the method
            // changes nothing, so groups hidden earlier stay hidden.
            if (HostedClashDetectionToolbar.VdcCheckBox_ShowOnly.IsChecked)
            {
                // Collects each group name once from both sides of every selected clash; for
                // example clashes (A,B) and (B,C) give [A,B,C].
                List<string> qualified = new List<string>();
                foreach (VidLibManaged.ObjectIntersection elem in HostedGrid.DataGrid.SelectedItems)
                {
                    if (!qualified.Contains(elem.groupA))
                        qualified.Add(elem.groupA);
                    if (!qualified.Contains(elem.groupB))
                        qualified.Add(elem.groupB);
                }

                // All groups are hidden first and only matching names are shown again, so with an
                // empty selection every group ends up hidden.
                ViewModel.Groups.ToList().ForEach(g => g.IsVisible = false);

                foreach (string s in qualified)
                {
                    foreach (VdcVmGroup g in this.ViewModel.Groups)
                    {
                        // The break stops at the first group with that name, so of several groups
                        // sharing a name only the first is made visible.
                        if (g.Name == s)
                        {
                            g.IsVisible = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns every clash line off, activates one line per selected clash by its
        /// intersectionindex, then draws the lines and refreshes the view so only the selected
        /// clashes are highlighted.
        /// </summary>
        private void highlightSelectedClashLines()
        {
            ViewModel.GetModel().DeActivateAllClashLines();
            foreach (VidLibManaged.ObjectIntersection elem in HostedGrid.DataGrid.SelectedItems)
            {
                ViewModel.GetModel().ActivateClashLine(elem.intersectionindex, ref listCollisions);
            }
            ViewModel.GetModel().DrawClashLines();
            ViewModel.GetModel().UpdateView(0, false);
        }

        /// <summary>
        /// A double-click moves the camera to the selected clash's stored view point and look-at; a
        /// click that leaves no clash selected does nothing.
        /// </summary>
        void DataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            VidLibManaged.ObjectIntersection obj = HostedGrid.DataGrid.SelectedItem as VidLibManaged.ObjectIntersection;
            if (obj != null)
            {
                FlyToZoomedOut(obj.viewP, obj.lookAt);
            }
        }

        /// <summary>
        /// Returns the single instance of the clash detection user control.
        /// </summary>
        public static ClashDetectionControl Instance
        {
            // The control is created on the first read of Instance and the same object is returned
            // afterwards.
            get
            {
                if (instance == null)
                {
                    instance = new ClashDetectionControl();
                }
                return instance;
            }
        }

        /// <summary>
        /// This method show again the groups that were hidden while 
        /// the clash detection was running
        /// </summary>
        public void ClearClashDetectionResults()
        {
            // A null sequence means there is nothing to restore.
            if (visibleGroups == null)
                return;

            visibleGroups.ToList().ForEach(g=>g.IsVisible = true);
        }

        public void ClearClashDetectionGrid()
        {
        }

        /// <summary>
        /// Check if the group name (plus subgroups)
        /// is physically in the given list
        /// </summary>
        private bool HasGroup(List<string> groups, string groupName)
        {
            // A name matches an entry when it equals it or is a subgroup path, meaning the entry
            // followed by '/'. Example: with entry "Walls", "Walls/Inner" matches because the
            // character at index 5 is '/', while "WallsX" does not because that character is 'X'.
            foreach (string tmp in groups)
            {
                //the entire group name already exists in the list
                if (tmp == groupName)
                    return true;

                //maybe the provided name is a subgroup
                if (groupName.StartsWith(tmp))
                {
                    if (groupName[tmp.Length] == '/')
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds an empty ObjectIntersectionWrapper when the store query returns null, so callers
        /// can take First() of the same query afterwards.
        /// </summary>
        public static void MakeSureObjectcollisionIsInStore()
        {         
            if (VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper)) == null)
            {
                ObjectIntersectionWrapper obj = null;
                
                //If not found, create it
                obj = new ObjectIntersectionWrapper();
                VdcProject.Instance.Store.Add(obj);
            }
        }


        /// <summary>
        /// The result collection and combinations are passed through static MyClass fields, while
        /// group strings, tolerances and merge distance go on the instance. The worker runs on its
        /// own thread while ShowDialog blocks this thread until the progress window is closed; only
        /// then are the results merged into objects.
        /// </summary>
        private void OnWorkerMethodStart(string g1, string o1, string g2, string o2, float tolerance, Dictionary<string, double> tolerances, bool setShownGroups, VdcCommon.ObservableBindingCollection<VidLibManaged.ObjectIntersection> objects, List<ClashDetectionControl.GroupGroupValue> combinations, double mergeDist)
        {
            var workerClass = new MyClass {g1 = g1, o1 = o1, g2 = g2, o2 = o2, tolerance = tolerance, tolerances = tolerances, mergeDist = mergeDist };
            MyClass.objects = objects;
            MyClass.combinations = combinations;
            // The shared static flag is reset to false before each run.
            Cancelled = false;

            pbw = new MyProgressBarWindow();
            var helper = new System.Windows.Interop.WindowInteropHelper(pbw);
            // Makes this control's window handle the owner of the WPF progress window, so the
            // dialog stays tied to it.
            helper.Owner = this.Handle;

            // Completion of the worker closes the progress window, which is what lets ShowDialog
            // below return.
            workerClass.OnWorkerComplete += OnWorkerMethodComplete;

            Thread t = new Thread(workerClass.WorkerMethod);
            t.Start();

            // Returns only once the progress window has been closed.
            pbw.ShowDialog();

            // Merge
            foreach (var mergeObj in workerClass.GetObjects())
            {
                bool matchFound = false;
                foreach (var obj in objects)
                {

                    if (obj.hash == mergeObj.hash)
                    {
                        matchFound = true;
                        obj.status = mergeObj.status;
                        obj.Probability = mergeObj.Probability;
                        obj.Risk = mergeObj.Risk;
                        obj.Size = mergeObj.Size;
                        obj.washandled = mergeObj.washandled;
                        obj.intersectionindex = mergeObj.intersectionindex;
                        obj.minDist = mergeObj.minDist;

                        break;
                    }
                }

                if (matchFound == false)
                {
                    objects.Add(mergeObj);
                }
            }

            t.Abort();
            OnWorkerMethodComplete("");

            // With the checkbox cleared, the following call leaves group visibility unchanged.
            this.HostedClashDetectionToolbar.VdcCheckBox_ShowOnly.IsChecked = false;
            setOnlySelectedGroupsVisible();

        }

        /// <summary>
        /// Runs the close through the progress window's Dispatcher because the worker raises
        /// completion on its own thread, and a WPF window may only be touched from the thread that
        /// owns it.
        /// </summary>
        private void OnWorkerMethodComplete(string message)
        {
            pbw.Dispatcher.Invoke(
                DispatcherPriority.Normal,
                new Action(
                    delegate ()
                    {
                        pbw.Close();
                    }));
        }

        /// <summary>
        /// Checks, if a (group1 <-> group2) combination already exists in the provided list.
        /// </summary>
        private bool CombinationExists(List<GroupGroupValue> combinations, string group1, string group2)
        {
            foreach (GroupGroupValue combination in combinations)
            {
                if (group1 == combination.Group1 && group2 == combination.Group2)
                    return true;

                if (group1 == combination.Group2 && group2 == combination.Group1)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the value of the provided group, recursively check the parents, if value -1.
        /// </summary>
        private int getValueRecursively(VdcVmGroup group)
        {
            if (group.Priority >= 0)
                return group.Priority;

            VdcVmGroup parentGroup = getParentGroup(group);
            if (parentGroup == null)
                return 0;

            return getValueRecursively(parentGroup);
        }


        /// <summary>
        /// Returns the tolerance of the provided group, recursively check the parents, if tolerance is NaN.
        /// </summary>
        private double getToleranceRecursively(VdcVmGroup group)
        {
            if (double.IsNaN(group.Tolerance))
            {
                VdcVmGroup parentGroup = getParentGroup(group);
                if (parentGroup == null)
                    return 0d;

                return getToleranceRecursively(parentGroup);
            }

            return group.Tolerance;
        }

       

        /// <summary>
        /// Returns the parentGroup for a given group object
        /// </summary>
        private VdcVmGroup getParentGroup(VdcVmGroup group)
        {
            foreach (VdcVmGroup g in this.ViewModel.Groups)
            {
                if (g.Id == group.ParentId)
                    return g;
            }
            return null;
        }

        /// <summary>
        /// Created anew for each run in OnWorkerMethodStart and closed through its Dispatcher by
        /// OnWorkerMethodComplete.
        /// </summary>
        MyProgressBarWindow pbw;


        /// <summary>
        /// Shows a dialog window to the user, that allows him/her to execute
        /// a clash detection.
        /// </summary>
        public void ShowClashDetectionDialog()
        {
            // Guarantees the wrapper exists so the First() call on the next line has an element to
            // return.
            MakeSureObjectcollisionIsInStore();
            ObjectIntersectionWrapper intersectionWrapper = VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper)).First() as ObjectIntersectionWrapper;;

            // Copies the stored lists so removing hidden groups below leaves the wrapper's own
            // lists unchanged.
            List<string> l1 = new List<string>();
            foreach (string s in intersectionWrapper.List1)
            {
                l1.Add(s);
            }
            List<string> l2 = new List<string>();
            foreach (string s in intersectionWrapper.List2)
            {
                l2.Add(s);
            }
            

            // Removes the names of invisible groups from both lists, so hidden groups take no part
            // in the analysis.
            if (ClashUserControl.bIgnoreHiddenGroups)
            {
                IEnumerable<VdcVmGroup> grps = ViewModel.Groups.Where(g => g != null && g.IsVisible == false);
                foreach(VdcVmGroup g in grps)
                {
                    if(l1.Contains(g.Name))
                    {
                        l1.Remove(g.Name);
                    }
                }

                foreach (VdcVmGroup g in grps)
                {
                    if (l2.Contains(g.Name))
                    {
                        l2.Remove(g.Name);
                    }
                }
            }

            string firstGroup = "";
            string secondGroup = "";

            // The comma-joined names go to the worker as its two group strings and also serve as
            // the emptiness test below.
            firstGroup = String.Join(",", l1);
            secondGroup = String.Join(",", l2);

            
            // Tolerance per group name, resolved through parents; when several groups share a
            // name, the first one in ViewModel.Groups decides.
            Dictionary<string, double> tolerances = new Dictionary<string, double>();
            foreach (VdcVmGroup g in ViewModel.Groups)
            {
                if (tolerances.ContainsKey(g.Name) == false)
                {
                    double val = getToleranceRecursively(g);
                    tolerances.Add(g.Name, val);
                }
            }

            // Priority per group name, resolved the same way and with the same first-wins rule for
            // repeated names.
            Dictionary<string, int> values = new Dictionary<string, int>();
            foreach (VdcVmGroup g in ViewModel.Groups)
            {
                if (values.ContainsKey(g.Name) == false)
                {
                    int val = getValueRecursively(g);
                    values.Add(g.Name, val);
                }
            }

            // Both lists must keep at least one name after filtering, otherwise there is nothing
            // to pair and the analysis stops with a message.
            if ( String.IsNullOrEmpty(firstGroup) || String.IsNullOrEmpty(secondGroup) )
            {
                MessageBox.Show("Nothing to analyze. Either nothing was selected or groups were filtered out", "Cannot analyze", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // Pairs each name in l1 with each in l2, skips self pairs unless
                // bIncludeSelfIntersectingGroups is set, skips pairs already present in either
                // order, and stores the sum of both priorities. Example: l1=[A,B], l2=[B,C] with
                // A=2, B=1, C=3 gives (A,B)=3, (A,C)=5, (B,C)=4; sorting yields 5, 4, 3.
                List<GroupGroupValue> combinations = new List<GroupGroupValue>();
                foreach (string g1 in l1)
                {
                    foreach (string g2 in l2)
                    {
                        bool addNew = true;

                        if (!ClashUserControl.bIncludeSelfIntersectingGroups && g1 == g2)
                            addNew = false;

                        if (addNew && CombinationExists(combinations, g1, g2) == false)
                        {
                            // Calculate priority
                            int val1 = 0;
                            // Names that match no group keep a priority of 0.
                            int val2 = 0;
                            // Find group 1
                            foreach (VdcVmGroup g in this.ViewModel.Groups)
                            {
                                if (g.Name == g1)
                                {
                                    val1 = values[g.Name];
                                    break;
                                }
                            }

                            // Find group 2
                            foreach (VdcVmGroup g in this.ViewModel.Groups)
                            {
                                if (g.Name == g2)
                                {
                                    val2 = values[g.Name];
                                    break;
                                }
                            }


                            var combination = new GroupGroupValue(g1, g2, val1 + val2);
                            combinations.Add(combination);
                        }
                    }
                }

                // Sort by priority, so that the clashes with the highest priority will be executed first.
                combinations.Sort(new GroupGroupValueComparer());

                // Every known clash starts unhandled, so after the merge only the ones the run
                // reported again carry washandled = true.
                foreach (var obj in listCollisions)
                {
                    obj.washandled = false;
                }

                // The merge distance stays 0 unless the wrapper's merge-distance option is
                // checked.
                var mergeDistance = 0.0;
                if (intersectionWrapper.IsMergeDistanceChecked)
                {
                    mergeDistance = intersectionWrapper.MergeDistance;
                }

                // Glut tasks in the render control are switched off while the worker runs and
                // switched back on once OnWorkerMethodStart returns.
                VmRenderControl._allowGlutTasks = false;
                OnWorkerMethodStart(firstGroup, "", secondGroup, "", 0, tolerances, false, listCollisions, combinations, mergeDistance);
                VmRenderControl._allowGlutTasks = true;

                // Clashes that the run did not report again are marked Old.
                foreach (var obj in listCollisions)
                {
                    if (!obj.washandled)
                    {
                        obj.status = VidLibManaged.ClashStatus.Old;
                    }
                }

              

                // Show clash lines
                ShowClashLines();

                // Refresh
                ViewModel.GetModel().UpdateView(0, false);


                // Set priority
                for (int i = 0; i < listCollisions.Count; i++)
                {
                   
                    // Priority and risk are recomputed only for clashes that are not Old.
                    int val1 = 0;
                    int val2 = 0;

                    // Counts group matches so the search stops once both sides are found; when
                    // groupA equals groupB, one group satisfies both checks and found reaches 2 at
                    // once.
                    int found = 0;

                    if (listCollisions[i].status != VidLibManaged.ClashStatus.Old)
                    {
                        // Find group 1
                        foreach (VdcVmGroup g in this.ViewModel.Groups)
                        {
                            if (listCollisions[i].groupA == g.Name)
                            {
                                val1 = values[g.Name];
                                found++;
                            }
                            if (listCollisions[i].groupB == g.Name)
                            {
                                val2 = values[g.Name];
                                found++;
                            }

                            if (found == 2)
                                break;
                        }

                        listCollisions[i].priority = val1 + val2;
                        // Risk is the priority scaled by the probability percentage, rounded to
                        // two decimals; for example priority 5 with probability 37 gives 1.85.
                        listCollisions[i].Risk = Math.Round(listCollisions[i].priority * (listCollisions[i].Probability / 100d), 2);
                    }
                }


                // Rebinds only when the grid is not already showing this collection.
                if (HostedGrid.ItemsSource != listCollisions)
                    HostedGrid.ItemsSource = listCollisions;

                if (listCollisions.Count == 0)
                {
                    MessageBox.Show(VdcLocalization.Resources.No_collisions_detected, "Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception exc)
            {
                // On an error the message is shown and the method returns before the dock panel is
                // made visible.
                MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            setClashDockPanelVisible();
            return;
        }

        /// <summary>
        /// Walks up the parent chain and returns the first Form found; it examines this control and
        /// at most nine ancestors, then gives up with null.
        /// </summary>
        private Form getParentForm()
        {
            var ctrl = this as Control;
            int level = 0;
            while (ctrl != null)
            {
                if (ctrl is Form)
                {
                    return (Form)ctrl;
                }
                ctrl = ctrl.Parent;
                level++;
                if (level >= 10)
                {
                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// When the grandparent is a DockPanel, it is made visible and active, and this control is
        /// resized to fill its parent and anchored on all four sides so it follows later resizes.
        /// </summary>
        private void setClashDockPanelVisible()
        {
            if (this.Parent != null)
            {
                dockPanelClashResults = this.Parent.Parent as DevExpress.XtraBars.Docking.DockPanel;
                if (this.Parent.Parent is DevExpress.XtraBars.Docking.DockPanel)
                {
                    dockPanelClashResults.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
                    dockPanelClashResults.DockManager.ActivePanel = dockPanelClashResults;

                    //To align with the whole width of the parking
                    this.Top = Parent.Top;
                    this.Left = Parent.Left;
                    this.Width = Parent.Width;
                    this.Height = Parent.Height;
                    this.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                    | System.Windows.Forms.AnchorStyles.Left)
                                                                    | System.Windows.Forms.AnchorStyles.Right))));
                }
            }
        }

        /// <summary>
        /// Shows the Clash results (the ones that already exist in the datastore) in a docking dialog.
        /// </summary>
        public void ShowClashResults()
        {
            // Requires an ObjectIntersectionWrapper in the store, because First() throws on an
            // empty sequence; listCollisions then shares the wrapper's own list, so grid edits
            // change the stored clashes.
            ObjectIntersectionWrapper wrapper = VdcProject.Instance.Store.Where(x => x is ObjectIntersectionWrapper).Cast<ObjectIntersectionWrapper>().First();
            this.listCollisions = wrapper.ObjectIntersectionList;

            if (HostedGrid.ItemsSource != listCollisions)
                HostedGrid.ItemsSource = listCollisions;

            setClashDockPanelVisible();
        }

        /// <summary>
        /// This method draws lines between two watched groups of the collision
        /// </summary>
        public static void ShowClashLines()
        {
            VmMainViewModel mainView = null;

            var lstView = VdcProject.Instance.Store.Where(x => x is VmMainViewModel);
            if (lstView.Count() > 0)
            {
                mainView = lstView.First() as VmMainViewModel;
            }

            if (mainView != null)
            {
                mainView.GetModel().ClearIntersectionResults();

                var intersectionLst = VdcProject.Instance.Store.Where(x => x is ObjectIntersectionWrapper);
                if (intersectionLst.Count() > 0)
                {
                    var listCollisions = (intersectionLst.First() as ObjectIntersectionWrapper).ObjectIntersectionList;

                    mainView.GetModel().CreateClashLines(ref listCollisions);

                    //Set current status to old
                    for (int i = 0; i < listCollisions.Count; i++)
                    {
                        if (listCollisions[i].status == VidLibManaged.ClashStatus.Old)
                        {
                            mainView.GetModel().SetClashLineOld(i);
                        }
                    }
                }
                mainView.GetModel().UpdateView(0, false);
            }
        }

        private void dataGridViewClashDetection_DoubleLClick(object sender, EventArgs e)
        {
            this.ShowSelected(sender, e);
        }

        /// <summary>
        /// The WinForms-grid counterpart of the double-click handler: it uses the first selected
        /// row and returns quietly when there is no row or no clash bound to it.
        /// </summary>
        private void ShowSelected(object sender, EventArgs e)
        {
            DataGridView dg = (DataGridView)sender;

            if (dg == null)
            {
                return;
            }
            if (dg.SelectedRows.Count == 0)
            {
                return;
            }
            VidLibManaged.ObjectIntersection obj = dg.SelectedRows[0].DataBoundItem as VidLibManaged.ObjectIntersection;
            if (obj == null)
            {
                return;
            }

            FlyToZoomedOut(obj.viewP, obj.lookAt);
        }

        /// <summary>
        /// Backs the camera away from the clash along the current viewing direction until the clash
        /// fits. The camera sits at view minus the current look vector times k; after each fly the
        /// segment view±lookAt is projected, and the loop repeats with k raised by 0.5 while its
        /// horizontal screen width exceeds half the render width.
        /// </summary>
        private void FlyToZoomedOut(object oView, object oLookAt)
        {
            KeyFrame currKf = VmMainViewModel.GetCameraPos();
            if (oView == null || oLookAt == null)
            {
                return;
            }
            if (oView is VidLibManaged.VMFileLib_Point && oLookAt is VidLibManaged.VMFileLib_Point)
            {
                // k starts at six times the length of lookAt and is kept at 4 or more; for example
                // a length of 0.5 gives 3, which is raised to 4.
                double k = 6;
                VidLibManaged.VMFileLib_Point view = (VidLibManaged.VMFileLib_Point)oView;
                VidLibManaged.VMFileLib_Point lookAt = (VidLibManaged.VMFileLib_Point)oLookAt;
                double lookAtDist = Math.Sqrt(lookAt.x * lookAt.x + lookAt.y * lookAt.y + lookAt.z * lookAt.z);
                k = k * lookAtDist;
                k = Math.Max(k, 4);

                VidLibManaged.VMFileLib_Point newView = new VidLibManaged.VMFileLib_Point();
                VidLibManaged.VMFileLib_Point newLookAt = new VidLibManaged.VMFileLib_Point();
                newLookAt.x = currKf.LX;
                newLookAt.y = currKf.LY;
                newLookAt.z = currKf.LZ;

                VidLibManaged.VMFileLib_Point pointOnScreen = new VidLibManaged.VMFileLib_Point(0, 0, 0);
                // The large start value guarantees at least one pass unless half the render width
                // is 10000 pixels or more.
                int z = 10000;
                int kk = 0;
                int mw = this.ViewModel.RenderControl.Width / 2;
                while (z > mw)
                {
                    newView.x = view.x - newLookAt.x * k;
                    newView.y = view.y - newLookAt.y * k;
                    newView.z = view.z - newLookAt.z * k;

                    VidLibManaged.VmViewerManagedAPI.FlyTo(newView, newLookAt, 0.25, 0);

                    int scrx1 = 0;
                    int scrx2 = 0;
                    int scry1 = 0;
                    int scry2 = 0;

                    // The view is updated and Glut tasks are run before projecting, so the screen
                    // coordinates reflect the new camera.
                    this.ViewModel.GetModel().UpdateView(0, false);
                    this.ViewModel.GetModel().GlutTasks();

                    this.ViewModel.GetModel().PointToScreenXY(view.x + lookAt.x, view.y + lookAt.y, view.z + lookAt.z, ref scrx1, ref scry2);
                    this.ViewModel.GetModel().PointToScreenXY(view.x - lookAt.x, view.y - lookAt.y, view.z - lookAt.z, ref scrx2, ref scry1);

                    // Horizontal pixel distance between the two projected ends of the segment.
                    z = Math.Abs(scrx2 - scrx1);

                    k += 0.5;

                    kk++;
                    // Caps the loop at eleven passes, even if the clash is still wider than half
                    // the view.
                    if (kk > 10)
                        break;
                }
            }
        }

        private void grid_MouseEnter(object sender, EventArgs e)
        {
            this.HostedGrid.Focus();
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
        }

        private void grid_KeyDown(object sender, KeyEventArgs e)
        {

        }




        /// <summary>
        /// Asks for confirmation with the selection count, for example "Do you want to delete the
        /// selected 3 clashes?", and stops on No. The selected items are copied first because
        /// removing entries from the bound collection changes SelectedItems during iteration. Clash
        /// lines are redrawn afterwards.
        /// </summary>
        private void deleteRows()
        {
            System.Collections.IList rows = HostedGrid.DataGrid.SelectedItems;
            if (rows.Count == 0)
            {
                return;
            }

            string message = "";
            if (rows.Count > 1)
            {
                message = "Do you want to delete the selected " + rows.Count + " clashes?";
            }
            else
            {
                message = "Do you want to delete the selected clash?";
            }

            if( MessageBox.Show(message, "Delete clash", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            var intersectionLst = VdcProject.Instance.Store.GetObjectsOfType(typeof(ObjectIntersectionWrapper));
            ObservableBindingCollection<VidLibManaged.ObjectIntersection> objCollisions = null;
            if (intersectionLst != null)
            {
                // Removal targets the wrapper's stored list rather than the grid's source.
                objCollisions = (intersectionLst.First() as ObjectIntersectionWrapper).ObjectIntersectionList;
            }

            if (objCollisions != null)
            {
                List<VidLibManaged.ObjectIntersection> objs = new List<VidLibManaged.ObjectIntersection>();
                foreach (VidLibManaged.ObjectIntersection obj in rows)
                {
                    objs.Add(obj);
                }

                foreach (VidLibManaged.ObjectIntersection obj in objs)
                {
                    objCollisions.Remove(obj);
                }
            }

            ShowClashLines();
        }

        private void toolStripComboBox_clashStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void toolStripButton_DeleteClash_Click(object sender, EventArgs e)
        {
            deleteRows();
        }

        /// <summary>
        /// Creates one topic per selected clash, named "groupA - groupB", with the clash comment as
        /// description and the clash camera as its view.
        /// </summary>
        private void toolStripButton_CreateTopic_Click(object sender, EventArgs e)
        {
            foreach (VidLibManaged.ObjectIntersection obj in HostedGrid.DataGrid.SelectedItems)
            {
                VdcTopic topic = new VdcTopic();
                topic.Name = obj.groupA + " - " + obj.groupB;
                topic.Description = obj.Comment;
                topic.ViewPoint = obj.viewP;
                topic.LookAt = obj.lookAt;
                VdcProject.Instance.Store.Add(topic);
            }
        }

        private void toolStripButton_Refresh_Click(object sender, EventArgs e)
        {
            ShowClashLines();
        }

        private void ClashDetectionControl_MouseEnter(object sender, EventArgs e)
        {
            // Takes focus when the mouse enters the control.
            this.Focus();
        }

        private void toolStripButton_ShowOnlySelectedGroups_Click(object sender, EventArgs e)
        {
            setOnlySelectedGroupsVisible();
        }

        private void ClashDetectionControl_VisibleChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// An unordered pair of group names with their summed priority, used to order the analysis.
        /// </summary>
        public class GroupGroupValue
        {
            public GroupGroupValue(string group1, string group2, int value)
            {
                Group1 = group1;
                Group2 = group2;
                Value = value;
            }

            public string Group1 { get; set; }
            public string Group2 { get; set; }

            public int Value { get; set; }
        }

        public class GroupGroupValueComparer : IComparer<GroupGroupValue>
        {
            public int Compare(GroupGroupValue x, GroupGroupValue y)
            {
                // Compares y to x, so sorting puts the highest value first; for example values 3,
                // 5, 4 sort as 5, 4, 3. List.Sort is not stable, so pairs with equal values may
                // come out in any order.
                return y.Value.CompareTo(x.Value);
            }
        }

        /// <summary>
        /// Static flag shared with the worker, reset to false at the start of each run.
        /// </summary>
        public static bool Cancelled;

        public static Thread waitWindowThread;




    }
}
