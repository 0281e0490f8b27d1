using System;
using System.Collections.Generic;
using System.Web;
using Capstone;
using System.Data.SqlClient;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.DataAccess;

namespace Capstone
{
    class ProcessUSERINTERFACEclass
    {




    }



    class ProcessUPDATEClass
    {
        public void Core(String fnode, String node, List<BUSLineDTO> result, String lnode, List<BUSLineDTO> line, List<ResultDTO> res)
        {
            if (node.Equals(lnode))
            {
                SetResult(result, fnode, res);
                Console.WriteLine();
            }
            foreach (BUSLineDTO l in line)
            {
                if (l.sourceNode.Equals(node))
                {
                    result.Add(l);
                    Core(fnode, l.targetNode, result, lnode, line, res);
                    result.RemoveAt((result.Count - 1));
                }
            }
        }

        public void SetResult(List<BUSLineDTO> reLine, String fnode, List<ResultDTO> res)
        {
            BusRouteDTO route = new BusRouteDTO();
            ResultDTO rd = new ResultDTO();
            foreach (BUSLineDTO l in reLine)
            {
                rd.addLine(l);
            }
            rd.nodes = reLine.Count + 1;
            res.Add(rd);
        }

        public void insertResultToDatabase(List<ResultDTO> res)
        {


        }

        public ResultDTO releaseShortestpath(List<ResultDTO> res)
        {
            ResultDTO min = res[0];
            for (int i = 1; i < res.Count; i++)
            {
                if (res[i].length < min.length)
                {
                    min = res[i];
                }
            }
            return min;
        }

        public ResultDTO releaseLeast(List<ResultDTO> res)
        {
            ResultDTO min = res[0];
            for (int i = 1; i < res.Count; i++)
            {
                if (res[i].nodes < min.nodes)
                {
                    min = res[i];
                }
            }
            return min;
        }

        public ResultDTO releaseLeastChange(List<ResultDTO> res)
        {
            res[0].getnumber();
            int min = res[0].change;
            ResultDTO reLe = res[0];
            for (int i = 1; i < res.Count; i++)
            {
                res[i].getnumber();
                if (reLe.change > res[i].change)
                    reLe = res[i];
            }
            return reLe;

        }


        public void Navigate(string node1, string node2)
        {
            List<BusRouteDTO> result = new List<BusRouteDTO>();
            List<BUSLineDTO> lineList = new List<BUSLineDTO>();
            DA da = new DA();
            da.LoadLineAll(lineList);
            da.LoadBusRouteAll(result, lineList);
            List<BUSLineDTO> re = new List<BUSLineDTO>();
            List<ResultDTO> res = new List<ResultDTO>();
            List<int> i = new List<int>();
            Core(node1, node1, re, node2, lineList, res);
            insertResultToDatabase(res);
        }
    }
}
