// The host program's part, in short: a project with a 3D view, a few groups and boxes, and one
// main form that holds the clash settings panel and the docked clash results.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using VdcCommon;
using VdcCommon.Geometry;
using VdcModuleVm;
using VdcModuleVmUi.ClashDetection;
using VdcObjects;
using VidLibManaged;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();

        // The panel binds its lists and merge settings when a project starts.
        ClashUserControl panel = new ClashUserControl { Dock = DockStyle.Left };
        VdcProject.Instance.CreateNewProject();

        VmRenderControl renderControl = new VmRenderControl { Dock = DockStyle.Fill };
        VdcProject.Instance.Store.Add(new VmMainViewModel { RenderControl = renderControl });
        VdcVmGroup walls = new VdcVmGroup { Name = "Walls", Priority = 5, Tolerance = 0.05 };
        VdcVmGroup ducts = new VdcVmGroup { Name = "Ducts", Priority = 3, Tolerance = 0.2 };
        VdcVmGroup beams = new VdcVmGroup { Name = "Beams", Priority = 1, Tolerance = 0 };
        // Pipes takes its priority and tolerance from Ducts.
        VdcVmGroup pipes = new VdcVmGroup { Name = "Pipes", ParentId = ducts.Id, Priority = -1, Tolerance = double.NaN };
        foreach (VdcVmGroup group in new[] { walls, ducts, beams, pipes })
        {
            VdcProject.Instance.Store.Add(group);
        }

        VmViewerManagedAPI.AddBox("Walls", "Wall 1", new VdcPoint3D(0, 0, 0), new VdcPoint3D(10, 0.3, 3));
        VmViewerManagedAPI.AddBox("Beams", "Beam 1", new VdcPoint3D(0, -1, 2.8), new VdcPoint3D(10, 1, 3.2));
        VmViewerManagedAPI.AddBox("Ducts", "Duct 1", new VdcPoint3D(2, -1, 2), new VdcPoint3D(2.5, 1, 2.5));
        VmViewerManagedAPI.AddBox("Pipes", "Pipe 1", new VdcPoint3D(2.1, 0.6, 2.1), new VdcPoint3D(2.3, 3, 2.3));
        // 0.1 in front of the wall, within the pipes' tolerance of 0.2
        VmViewerManagedAPI.AddBox("Pipes", "Pipe 2", new VdcPoint3D(6, 0.4, 1), new VdcPoint3D(6.2, 2, 1.2));

        // The results control looks for its dock panel as its parent's parent.
        DockPanel dockPanel = new DockPanel { DockManager = new DockManager(), Dock = DockStyle.Bottom, Height = 260, Visibility = DockVisibility.Hidden };
        Panel container = new Panel { Dock = DockStyle.Fill };
        dockPanel.Controls.Add(container);
        container.Controls.Add(ClashDetectionControl.Instance);

        Form mainForm = new Form { Text = "Clash detection", ClientSize = new Size(1000, 700) };
        mainForm.Controls.Add(renderControl);
        mainForm.Controls.Add(dockPanel);
        mainForm.Controls.Add(panel);
        Application.Run(mainForm);
    }
}
