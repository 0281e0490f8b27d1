namespace BusMapProject.BUS.DataTransferObject
{
    /// <summary>
    /// Toa do 1 tram va ban kinh tim cac tram lan can
    /// </summary>
    public class UpdateMapDTO
    {
        /// <summary>
        /// These stay strings and are passed to the procedure unchanged as NVarChar.
        /// </summary>
        public string BusStopCoorX;
        public string BusStopCoorY;
        public string Radius;
    }
}
