/*
 * Ajax method for creating a bus stop: parses the map coordinate text into floats, fills a
 * BusStopDTO and returns the message from ProcessingBUSSTOPClass.addBStop.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Web.Services;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopCreateUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_BusStopCreateUI));
        }

        [AjaxMethod]
        public string AddNewBusStop(string  id, string StrName, string coord)
        {
           // Tao Dto tu cac value
            string[] parts = coord.Split(',');

            // coord is read as "x,y", so "3.5,7.25" gives 3.5 and 7.25; text without a comma
            // throws on parts[1], and BusStopStatus keeps its default of 0.
            float xtemp = float.Parse(parts[0]);
            float ytemp = float.Parse(parts[1]);
            BusStopDTO NewBusStop = new BusStopDTO();
            NewBusStop.BusStopID = id;
            NewBusStop.BusStopName = StrName;
            NewBusStop.BusStopCoorX = xtemp;
            NewBusStop.BusStopCoorY = ytemp;

            //Chuyen xuong DataAccess
            return ProcessingBUSSTOPClass.addBStop(NewBusStop);
        }
    }
}
