/*
 * Data carrier for one bus stop: its id, name, X and Y coordinates and integer status, with
 * constructors for a full record, an id only, or nothing.
 */
namespace BusMapProject.BUS.DataTransferObject
{
    /// <summary>
    /// Bien busstop luu thong tin 1 tram xe
    /// </summary>
    public class BusStopDTO
    {
        private string strBusStopID;

        public string BusStopID
        {
            get { return strBusStopID; }
            set { strBusStopID = value; }
        }
        private string strBusStopName;

        public string BusStopName
        {
            get { return strBusStopName; }
            set { strBusStopName = value; }
        }
        private float fBusStopCoorX;

        /// <summary>
        /// The coordinates are floats, so values parsed from text by the Ajax methods keep only
        /// single precision.
        /// </summary>
        public float BusStopCoorX
        {
            get { return fBusStopCoorX; }
            set { fBusStopCoorX = value; }
        }
        private float fBusStopCoorY;

        public float BusStopCoorY
        {
            get { return fBusStopCoorY; }
            set { fBusStopCoorY = value; }
        }
        private int iBusStopStatus;

        /// <summary>
        /// WC_BusStopViewDetailUI writes 1 here on every update, while new stops from
        /// WC_BusStopCreateUI keep the default 0.
        /// </summary>
        public int BusStopStatus
        {
            get { return iBusStopStatus; }
            set { iBusStopStatus = value; }
        }
        public BusStopDTO(string ID, string Name, float x, float y, int stt)
        {
            strBusStopID = ID;
            strBusStopName = Name;
            fBusStopCoorX = x;
            fBusStopCoorY = y;
            iBusStopStatus = stt;
        }
        /// <summary>
        /// The id-only constructor and setnode both leave the name null and the coordinates and
        /// status at 0.
        /// </summary>
        public BusStopDTO(string nodein)
        {
            strBusStopID = nodein;
        }
        public void setnode( string nodein)
        {
            strBusStopID = nodein;
        }
        public BusStopDTO()
        { }
    }
}
