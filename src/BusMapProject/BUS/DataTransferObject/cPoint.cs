using System.Collections.Generic;

namespace BusMapProject.BUS.DataTransferObject
{
    /// <summary>
    /// Danh sach cac diem (x, y) ve 1 doan
    /// </summary>
    public class cPoint
    {
        /// <summary>
        /// x and y are parallel lists; addPoint keeps them the same length, so index i is one
        /// point.
        /// </summary>
        public List<float> x = new List<float>();
        public List<float> y = new List<float>();

        public void addPoint(float xin, float yin)
        {
            x.Add(xin);
            y.Add(yin);
        }
    }

    /// <summary>
    /// 1 diem cua doan, theo thu tu ve
    /// </summary>
    public class cSinglePoint
    {
        public int pID;
        public int LineID;
        public float X;
        public float Y;
        public int order;
    }
}
