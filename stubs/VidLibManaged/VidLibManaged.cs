// Stand-in for VidLibManaged, the managed side of the host's native 3D engine. It holds the model
// as named axis-aligned boxes, each under a group name, finds the clashes between two groups from
// them, and keeps the camera that FlyTo moves. It draws nothing.
using System;
using System.Collections.Generic;
using VdcCommon.Geometry;

namespace VidLibManaged
{
    public enum ClashStatus
    {
        New,
        Active,
        Old
    }

    public enum ClashResolutions
    {
        None,
        Approved,
        Ignored,
        Resolved
    }

    public class VMFileLib_Point
    {
        public double x;
        public double y;
        public double z;

        public VMFileLib_Point()
        {
        }

        public VMFileLib_Point(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    /// <summary>
    /// One clash between two objects of the model.
    /// </summary>
    public class ObjectIntersection
    {
        public uint id { get; set; }
        public string groupA { get; set; }
        public string groupB { get; set; }
        public int priority { get; set; }
        public string hash { get; set; }
        public string clashtype { get; set; }
        public ClashStatus status { get; set; }
        public ClashResolutions Resolution { get; set; }
        public double Size { get; set; }
        public double Probability { get; set; }
        public double Risk { get; set; }
        public string Comment { get; set; }
        public double diagonalsize { get; set; }
        public bool isactualclash { get; set; }
        public double minDist { get; set; }
        public object viewP { get; set; }
        public object lookAt { get; set; }
        public List<VdcLine3D> lines { get; set; }
        public bool washandled { get; set; }
        public int intersectionindex { get; set; }
    }

    public static class VmViewerManagedAPI
    {
        private class Box
        {
            public string Group;
            public string Name;
            public double[] Min;
            public double[] Max;
        }

        private static readonly List<Box> boxes = new List<Box>();

        internal static VMFileLib_Point CameraPosition = new VMFileLib_Point(0, 0, 0);
        internal static VMFileLib_Point CameraDirection = new VMFileLib_Point(0, 1, 0);

        /// <summary>
        /// Moves the camera to view, looking along lookAt; the duration and mode of the flight
        /// are not played.
        /// </summary>
        public static void FlyTo(VMFileLib_Point view, VMFileLib_Point lookAt, double duration, int mode)
        {
            CameraPosition = new VMFileLib_Point(view.x, view.y, view.z);
            CameraDirection = new VMFileLib_Point(lookAt.x, lookAt.y, lookAt.z);
        }

        /// <summary>
        /// Loads one object of the model: the box between the corners min and max.
        /// </summary>
        public static void AddBox(string group, string name, VdcPoint3D min, VdcPoint3D max)
        {
            boxes.Add(new Box { Group = group, Name = name, Min = new[] { min.x, min.y, min.z }, Max = new[] { max.x, max.y, max.z } });
        }

        /// <summary>
        /// The clashes between the objects of groupA and those of groupB: boxes that overlap
        /// ("Hard") or lie closer than the tolerance ("Clearance"). Within one group each pair is
        /// checked once.
        /// </summary>
        public static List<ObjectIntersection> FindIntersections(string groupA, string groupB, double tolerance)
        {
            List<ObjectIntersection> clashes = new List<ObjectIntersection>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = 0; j < boxes.Count; j++)
                {
                    Box a = boxes[i];
                    Box b = boxes[j];
                    if (a.Group != groupA || b.Group != groupB || (groupA == groupB && j <= i))
                        continue;

                    // Per axis, the region between the boxes: shared where lo < hi, a gap where
                    // lo > hi.
                    double[] lo = new double[3];
                    double[] hi = new double[3];
                    double gap = 0;
                    double volume = 1;
                    double diagonal = 0;
                    for (int k = 0; k < 3; k++)
                    {
                        lo[k] = Math.Max(a.Min[k], b.Min[k]);
                        hi[k] = Math.Min(a.Max[k], b.Max[k]);
                        gap += Math.Pow(Math.Max(0, lo[k] - hi[k]), 2);
                        volume *= Math.Max(0, hi[k] - lo[k]);
                        diagonal += Math.Pow(hi[k] - lo[k], 2);
                    }
                    gap = Math.Sqrt(gap);
                    bool hard = volume > 0;
                    if (!hard && gap >= tolerance)
                        continue;

                    clashes.Add(new ObjectIntersection
                    {
                        groupA = groupA,
                        groupB = groupB,
                        hash = groupA + "|" + a.Name + "|" + groupB + "|" + b.Name,
                        clashtype = hard ? "Hard" : "Clearance",
                        isactualclash = hard,
                        minDist = gap,
                        Size = volume,
                        Probability = hard ? 100 : 100 * (1 - gap / tolerance),
                        viewP = new VMFileLib_Point((lo[0] + hi[0]) / 2, (lo[1] + hi[1]) / 2, (lo[2] + hi[2]) / 2),
                        lookAt = new VMFileLib_Point(Math.Abs(hi[0] - lo[0]) / 2, Math.Abs(hi[1] - lo[1]) / 2, Math.Abs(hi[2] - lo[2]) / 2),
                        diagonalsize = Math.Sqrt(diagonal),
                        lines = new List<VdcLine3D> { new VdcLine3D(Centre(a), Centre(b)) }
                    });
                }
            }
            return clashes;
        }

        private static VdcPoint3D Centre(Box box)
        {
            return new VdcPoint3D((box.Min[0] + box.Max[0]) / 2, (box.Min[1] + box.Max[1]) / 2, (box.Min[2] + box.Max[2]) / 2);
        }
    }
}
