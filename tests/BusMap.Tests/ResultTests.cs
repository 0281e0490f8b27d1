using System.Collections.Generic;
using BusMapProject.BUS.DataTransferObject;
using Xunit;

namespace BusMap.Tests
{
    public class ResultTests
    {
        [Fact]
        public void LengthIsTheSumOfItsConnections()
        {
            ResultDTO result = new ResultDTO();
            result.addLine(new BUSLineDTO(1, "A", "B", 1.5));
            result.addLine(new BUSLineDTO(2, "B", "C", 2.25));
            Assert.Equal(3.75, result.getLength());
        }
    }
}
