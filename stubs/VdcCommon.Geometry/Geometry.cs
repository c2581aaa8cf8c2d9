// Stand-in for VdcCommon.Geometry, the host program's geometry types.
namespace VdcCommon.Geometry
{
    public class VdcPoint3D
    {
        public double x;
        public double y;
        public double z;

        public VdcPoint3D(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public class VdcLine3D
    {
        public VdcPoint3D StartPoint { get; set; }
        public VdcPoint3D EndPoint { get; set; }

        public VdcLine3D(VdcPoint3D startPoint, VdcPoint3D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
    }
}
