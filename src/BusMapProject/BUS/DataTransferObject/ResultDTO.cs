/*
 * Holds one computed path as an ordered list of BUSLineDTO segments and derives figures from it:
 * total length, the node sequence, which bus route to ride on each segment, and how often the
 * rider changes routes. getroute picks a route for a segment by comparing its nRoute list with its
 * neighbours' lists, recursing back toward the first segment. getnumber and
 * getNumberofchangesbroute build text from those choices. Several methods store their results in
 * public fields (length, numnodes, change, routeid) as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BusMapProject.BUS.DataTransferObject;

/// <summary>
/// Summary description for ResultDTO
/// </summary>
/// 
namespace BusMapProject.BUS.DataTransferObject
{
    public class ResultDTO
    {
        public int ID;//kiểu kết quả 
        public int nodes;//số lượng đỉnh có trong tuyến
        public double length;//chiều dài của tuyến
        public string numnodes=null;//trình tự các đỉnh có trong tuyến
        public string Note { get; set; }//ghi chú
        public string print = "";
        public List<BUSLineDTO> line = new List<BUSLineDTO>();//danh sách các đoạn trong kết quả
        public int change = 0;//số lượng đoạn thay đổi tuyến
        public List<int> routeid = new List<int>();//danh sách ID các tuyến xe
        public ResultDTO()
        { }
        public ResultDTO(int lg , int nd , List<BUSLineDTO>linein)
        {
           length = lg;
            nodes = nd;
            foreach (BUSLineDTO i in linein)
            {
                line.Add(i);
            }
        }
        public void addLine(BUSLineDTO linein)//thêm đoạn vào trạm
        {
            line.Add(linein);
        }
        public double getLength()//lấy ra chiều dài đoạn để chiếu ra giá tiền
        {
            // Recomputes the sum from the segments on each call, overwriting length; an empty line
            // gives 0.
            length = 0;            
            foreach (BUSLineDTO i in line)
            {
                length += i.nLength;
            }
            return length;
        }
        public string printNodeinRoute()//hiển thị các đỉnh có trong tuyến
        {
            string tmp = "";
            int count = 0;

            foreach (BUSLineDTO i in this.line)
            {
                // count equals the loop index, so only the last segment adds both its source and
                // target; segments 1→2 and 2→5 give "125", with no separator.
                if (count == line.Count - 1)
                { tmp = tmp + i.sourceNode.ToString() + i.targetNode.ToString(); }
                else
                {
                    tmp += i.sourceNode.ToString();
                    count++;
                }

            }
            numnodes= tmp;
            return numnodes;
        }

        public int getroute(BUSLineDTO line, List<BUSLineDTO> linelist)
        {
           // With only one segment there is no neighbour to compare, so its first route is used.
           if (linelist.Count == 1)
               return line.nRoute[0];
           // For the first segment, returns its first route that the next segment also serves. If
           // none matches, the pair of both lists' last entries returns this segment's last route,
           // so {3,7} against {5,9} gives 7. The sentinel is reached only when one of the two
           // lists is empty.
           if(line.LineID==linelist[0].LineID)
            {
                foreach (int item in line.nRoute)
                {
                    foreach (int items in linelist[1].nRoute)
                    {
                        if (item == items)
                            return item;
                        else
                            if (item == line.nRoute[line.nRoute.Count-1] && items == linelist[1].nRoute[linelist[1].nRoute.Count-1])
                            return item;
                    }
                }
                return 8888;//cannot
            }
            else if(line.LineID==linelist[linelist.Count-1].LineID)
            {
                foreach (int item in line.nRoute)
                {
                    foreach (int items in linelist[linelist.Count-2].nRoute)
                    {
                        if (item == items)
                            return item;
                        else
                            if (item == line.nRoute[line.nRoute.Count - 1] && items == linelist[linelist.Count - 2].nRoute[linelist[linelist.Count - 2].nRoute.Count - 1])
                            return item;
                    }
                }
                return 888;//cannot
            }
            else
            {
                int itemreturn = 0, countroute = 0;
                // For a middle segment, it finds the segment's position and resolves the previous
                // segment's route first, which recurses until it reaches the first segment. The
                // segment stays on that route if it also serves it, and otherwise takes its own
                // first route.
                while (countroute < linelist.Count)
                {
                    if (line.LineID == linelist[countroute].LineID)
                        itemreturn = getroute(linelist[countroute - 1], linelist);
                    countroute++;
                }
                foreach (int item in line.nRoute)
                {
                    if (item == itemreturn) return item;
                }
                return line.nRoute[0];
            }
        }
        public string getnumber()//hàm lấy số tuyến sẽ đi và tên trạm bắt đầu, kết thúc đoạn đó
        {
            int countchange=0;
            string returns="\n";
            int _route = 0;
            bool start = false;
            // The first segment sets the starting route, but its stop pair is not added to the
            // text.
            _route = getroute(this.line[0], this.line);
            routeid.Add(_route);
            returns += " Len tuyen so " + _route + " di ";
            start = true;
            foreach (BUSLineDTO item in this.line)
            {
               
                // Segments sharing the first segment's LineID are skipped, since the first was
                // handled above.
                if (item.LineID == line[0].LineID) { continue;}
                int returnsroute = getroute(item, this.line);
                // routeid gets one entry per segment visited and is not cleared first, so a second
                // call appends again.
                routeid.Add(returnsroute);
                // A route that differs from the previous segment's route counts as one change and
                // writes the alighting stop before boarding the new route.
                if (returnsroute != _route)
                {
                    countchange++;
                    returns = returns + " xuong tai tram " + item.sourceNode + " ";
                    start = false; //xuong tram, man file
                }
                if (start == false)
                {
                    returns += " Len tuyen so " + returnsroute + " di ";
                    start = true;
                }
                returns += "tram " + item.sourceNode + " tram " + item.targetNode + " ";
                _route = getroute(item, this.line);
            }           
            this.change = countchange;
            return returns;
        }
 
                
        public string getNumberofchangesbroute()
        {
            List<int> checkroute = new List<int>();
            int count = 0;
            string returns=" ";
            // This needs at least two segments. The starting candidates are the routes the first
            // two segments share; if there are none, the first segment's first route is used, and
            // that switch is not counted.
            foreach (int item in line[0].nRoute)
            {
                foreach (int items in line[1].nRoute)
                {
                    if (item == items)
                    {
                        checkroute.Add(item);
                        returns += " r " + item;
                    }
                }
            }
            if (checkroute.Count == 0)
            {
                checkroute.Add(line[0].nRoute[0]);
                returns += " r " + line[0].nRoute[0];
            }
            // Each later segment keeps only the candidates it also serves; when none remain, it
            // counts one change and restarts from that segment's first route. For {1,2},{2,3},{3},
            // the candidates start as {2}, which is dropped at the third segment, giving 1 change.
            for (int i = 1; i < line.Count - 1; i++)
            {
                for (int j = 0; j < checkroute.Count; j++)
                {
                    int countnotsame = 0;
                    foreach (int items in line[i + 1].nRoute)
                    {
                        if (checkroute[j] == items)
                        {
                            returns += " r " + items;
                            countnotsame++;
                        }
                    }
                    // j-- after RemoveAt keeps the next candidate from being skipped as the list
                    // shifts down.
                    if (countnotsame == 0) { checkroute.RemoveAt(j); j--; }
                
                }
                if (checkroute.Count == 0) { count++; checkroute.Add(line[i + 1].nRoute[0]); returns += " r " + line[i + 1].nRoute[0]; }
            }
            return count.ToString() + " times and path is " +returns;
        }
    }
}
