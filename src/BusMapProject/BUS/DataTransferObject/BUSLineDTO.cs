/*
 * Holds one directed connection between two stops: its ID, its source and target stop IDs, its
 * length, the route numbers that use it and the points that draw it. The ID constructor keeps an
 * empty cPoint, while the point constructor leaves LineID at 0.
 */
using System.Collections.Generic;

namespace BusMapProject.BUS.DataTransferObject
{
    /// <summary>
    /// Doan noi 2 tram xe (source -> target), cac diem ve doan va cac tuyen di qua doan
    /// </summary>
    public class BUSLineDTO
    {
        public int LineID;
        public string sourceNode;
        public string targetNode;
        public double nLength;
        public List<int> nRoute = new List<int>();
        public cPoint point = new cPoint();

        public BUSLineDTO()
        { }
        public BUSLineDTO(int id, string source, string target, double length)
        {
            LineID = id;
            sourceNode = source;
            targetNode = target;
            nLength = length;
        }
        public BUSLineDTO(string source, string target, double length, cPoint pointin)
        {
            sourceNode = source;
            targetNode = target;
            nLength = length;
            point = pointin;
        }
        public void addRoute(int routein)
        {
            nRoute.Add(routein);
        }
    }
}
