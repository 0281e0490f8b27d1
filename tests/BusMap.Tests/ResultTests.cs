/*
 * Unit tests of the path-search core and ResultDTO on hand-built connections, with no database.
 * They cover path finding, path length, the shortest and fewest-connection choices, and the route
 * numbers and changes along a path.
 */
using System.Collections.Generic;
using BusMapProject.BUS.DataTransferObject;
using Capstone;
using Xunit;

namespace BusMap.Tests
{
    public class ResultTests
    {
        static BUSLineDTO Line(int id, string source, string target, double length, params int[] routes)
        {
            BUSLineDTO line = new BUSLineDTO(id, source, target, length);
            foreach (int route in routes)
                line.addRoute(route);
            return line;
        }

        /// <summary>
        /// Core is started with begin given twice and an empty path so far, and it fills res with
        /// the paths it finds.
        /// </summary>
        static List<ResultDTO> Paths(string begin, string end, params BUSLineDTO[] lines)
        {
            List<ResultDTO> res = new List<ResultDTO>();
            new ProcessUPDATEClass().Core(begin, begin, new List<BUSLineDTO>(), end, new List<BUSLineDTO>(lines), res);
            return res;
        }

        [Fact]
        public void LengthIsTheSumOfItsConnections()
        {
            ResultDTO result = new ResultDTO();
            result.addLine(Line(1, "A", "B", 1.5));
            result.addLine(Line(2, "B", "C", 2.25));
            // 1.5 + 2.25 is exact in binary floating point, so Assert.Equal can compare the sum
            // without a tolerance.
            Assert.Equal(3.75, result.getLength());
        }

        [Fact]
        public void PathsOnATwoWayRouteVisitEachStopOnce()
        {
            // Every connection has a reverse twin, yet only A-B-C through connections 1 and 3
            // comes back. nodes counts its three stops.
            List<ResultDTO> res = Paths("A", "C", Line(1, "A", "B", 1), Line(2, "B", "A", 1), Line(3, "B", "C", 1), Line(4, "C", "B", 1));
            ResultDTO path = Assert.Single(res);
            Assert.Equal(new[] { 1, 3 }, path.line.ConvertAll(line => line.LineID));
            Assert.Equal(3, path.nodes);
        }

        [Fact]
        public void ShortestPathComparesTheLengthsOfThePaths()
        {
            // The direct connection has length 5 and the detour 1 + 1 = 2, so the shortest path is
            // the detour, while the fewest-connection choice is the direct connection.
            List<ResultDTO> res = Paths("A", "C", Line(1, "A", "C", 5), Line(2, "A", "B", 1), Line(3, "B", "C", 1));
            Assert.Equal(2, res.Count);
            Assert.Equal(2, new ProcessUPDATEClass().releaseShortestpath(res).length);
            Assert.Single(new ProcessUPDATEClass().releaseLeast(res).line);
        }

        [Fact]
        public void RouteOfEachConnectionLinesUpWithItsConnection()
        {
            ResultDTO single = new ResultDTO();
            single.addLine(Line(1, "A", "B", 1, 7));
            // routeid is read only after getnumber, which fills it with one route number per
            // connection.
            single.getnumber();
            Assert.Equal(new[] { 7 }, single.routeid);

            ResultDTO path = new ResultDTO();
            path.addLine(Line(1, "A", "B", 1, 1));
            path.addLine(Line(2, "B", "C", 1, 1));
            path.addLine(Line(3, "C", "D", 1, 2));
            path.getnumber();
            Assert.Equal(new[] { 1, 1, 2 }, path.routeid);
            Assert.Equal(1, path.change);

            // routes 1 and 2 both end at the third connection: one change, to route 3
            ResultDTO change = new ResultDTO();
            change.addLine(Line(1, "A", "B", 1, 1, 2));
            change.addLine(Line(2, "B", "C", 1, 1, 2));
            change.addLine(Line(3, "C", "D", 1, 3));
            Assert.StartsWith("1 times", change.getNumberofchangesbroute());
        }
    }
}
