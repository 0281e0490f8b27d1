/*
 * Finds paths between two stops and stores three best picks. Navigate keeps only lines served by
 * at least one route. Core then enumerates paths depth-first into ResultDTO objects.
 * insertResultToDatabase picks the fewest-node, fewest-change and shortest path and writes each
 * under a fresh ID.
 */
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
        public static int iResultID = 0;//RE_ID cua ket qua cuoi cung; dat lai 0 truoc moi lan cap nhat

        /// <summary>
        /// Works as a backtracking search: each line is added before recursing and removed after,
        /// so result returns to its entry state. It skips lines that lead back to fnode or to a
        /// stop already reached, which prevents loops. Reaching lnode records a copy of the path.
        /// </summary>
        public void Core(String fnode, String node, List<BUSLineDTO> result, String lnode, List<BUSLineDTO> line, List<ResultDTO> res)
        {
            if (node.Equals(lnode))
            {
                SetResult(result, fnode, res);
                Console.WriteLine();
                return;
            }
            foreach (BUSLineDTO l in line)
            {
                if (l.sourceNode.Equals(node) && !l.targetNode.Equals(fnode) && !result.Exists(r => r.targetNode.Equals(l.targetNode)))
                {
                    result.Add(l);
                    Core(fnode, l.targetNode, result, lnode, line, res);
                    result.RemoveAt(result.Count - 1);
                }
            }
        }

        public void SetResult(List<BUSLineDTO> reLine, String fnode, List<ResultDTO> res)
        {
            ResultDTO rd = new ResultDTO();
            foreach (BUSLineDTO l in reLine)
            {
                rd.addLine(l);
            }
            // nodes counts stops, one more than lines: a path A→B→C has 2 lines and 3 nodes.
            rd.nodes = reLine.Count + 1;
            rd.getLength();
            res.Add(rd);
        }

        public void insertResultToDatabase(List<ResultDTO> res)
        {
            if (res.Count == 0)
                return;
            DA da = new DA();
            // Array position sets the type written: 1 fewest nodes, 2 fewest changes, 3 shortest.
            // A path that wins twice is written twice under different IDs.
            ResultDTO[] release = { releaseLeast(res), releaseLeastChange(res), releaseShortestpath(res) };
            for (int i = 0; i < release.Length; i++)
            {
                int id = System.Threading.Interlocked.Increment(ref iResultID);
                da.InsertResult(release[i], id, i + 1);
                da.InsertResultDetail(release[i], id);
            }
        }

        /// <summary>
        /// Strict comparison keeps the earliest-found path on ties, and the other selectors work
        /// the same way. res must be non-empty.
        /// </summary>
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
            // getnumber runs on each result before its change value is compared.
            res[0].getnumber();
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
            Core(node1, node1, re, node2, lineList.FindAll(l => l.nRoute.Count > 0), res);
            insertResultToDatabase(res);
        }
    }
}
