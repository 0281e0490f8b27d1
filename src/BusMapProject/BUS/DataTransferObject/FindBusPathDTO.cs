/*
 * An empty class whose only constructor does nothing.
 */
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.DataTransferObject
{
    public class FindBusPathDTO
    {
        
        public FindBusPathDTO()
        {

        }

    }
}
