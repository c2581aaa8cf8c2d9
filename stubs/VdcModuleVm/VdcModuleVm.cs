// Stand-in for VdcModuleVm, the host program's 3D view: the view model kept in the project
// store, its render control and the model that draws the clash lines. The renderer is not
// rebuilt: the model keeps the state of the clash lines and draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VdcCommon;
using VdcCommon.Geometry;
using VdcObjects;
using VidLibManaged;

namespace VdcModuleVm
{
    public class VmRenderControl : UserControl
    {
        public static bool _allowGlutTasks = true;
    }

    /// <summary>
    /// A camera position (X, Y, Z) with its look direction (LX, LY, LZ).
    /// </summary>
    public class KeyFrame
    {
        public double X;
        public double Y;
        public double Z;
        public double LX;
        public double LY;
        public double LZ;
    }

    public class VmMainViewModel : VdcBaseObject
    {
        private VmModel model;

        public VmRenderControl RenderControl { get; set; }

        /// <summary>
        /// The groups of the model, which are kept in the project store.
        /// </summary>
        public IEnumerable<VdcVmGroup> Groups
        {
            get { return VdcProject.Instance.Store.OfType<VdcVmGroup>().ToList(); }
        }

        public VmModel GetModel()
        {
            if (model == null)
            {
                model = new VmModel(this);
            }
            return model;
        }

        public static KeyFrame GetCameraPos()
        {
            VMFileLib_Point position = VmViewerManagedAPI.CameraPosition;
            VMFileLib_Point direction = VmViewerManagedAPI.CameraDirection;
            return new KeyFrame { X = position.x, Y = position.y, Z = position.z, LX = direction.x, LY = direction.y, LZ = direction.z };
        }
    }

    public class VmModel
    {
        /// <summary>
        /// The clash lines of one clash.
        /// </summary>
        public class ClashLine
        {
            public List<VdcLine3D> Lines;
            public bool IsOld;
            public bool IsActive;
        }

        private readonly VmMainViewModel viewModel;

        public List<ClashLine> ClashLines { get; } = new List<ClashLine>();

        internal VmModel(VmMainViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public void ClearIntersectionResults()
        {
            ClashLines.Clear();
        }

        public void CreateClashLines(ref ObservableBindingCollection<ObjectIntersection> clashes)
        {
            foreach (ObjectIntersection clash in clashes)
            {
                ClashLines.Add(new ClashLine { Lines = clash.lines });
            }
        }

        public void SetClashLineOld(int index)
        {
            ClashLines[index].IsOld = true;
        }

        public void DeActivateAllClashLines()
        {
            ClashLines.ForEach(l => l.IsActive = false);
        }

        public void ActivateClashLine(int index, ref ObservableBindingCollection<ObjectIntersection> clashes)
        {
            if (index >= 0 && index < ClashLines.Count)
            {
                ClashLines[index].IsActive = true;
            }
        }

        public void DrawClashLines()
        {
        }

        public void UpdateView(int mode, bool force)
        {
        }

        public void GlutTasks()
        {
        }

        /// <summary>
        /// Projects a point through the camera (60 degrees wide, z up) onto the render control.
        /// </summary>
        public void PointToScreenXY(double x, double y, double z, ref int screenX, ref int screenY)
        {
            KeyFrame camera = VmMainViewModel.GetCameraPos();
            double[] d = Normalize(camera.LX, camera.LY, camera.LZ);
            // right = d x up and up' = right x d, with up the z axis (the y axis when looking
            // straight up or down)
            double[] right = Math.Abs(d[2]) > 0.999 ? Normalize(-d[2], 0, d[0]) : Normalize(d[1], -d[0], 0);
            double[] up = { right[1] * d[2] - right[2] * d[1], right[2] * d[0] - right[0] * d[2], right[0] * d[1] - right[1] * d[0] };
            double[] v = { x - camera.X, y - camera.Y, z - camera.Z };
            double depth = Math.Max(v[0] * d[0] + v[1] * d[1] + v[2] * d[2], 1e-6);
            int width = viewModel.RenderControl.Width;
            int height = viewModel.RenderControl.Height;
            double focal = (width / 2.0) / Math.Tan(Math.PI / 6);
            screenX = (int)Math.Round(width / 2.0 + focal * (v[0] * right[0] + v[1] * right[1] + v[2] * right[2]) / depth);
            screenY = (int)Math.Round(height / 2.0 - focal * (v[0] * up[0] + v[1] * up[1] + v[2] * up[2]) / depth);
        }

        private static double[] Normalize(double x, double y, double z)
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            return new[] { x / length, y / length, z / length };
        }
    }
}
