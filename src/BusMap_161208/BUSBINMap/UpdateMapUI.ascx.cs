using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;

namespace BusMapProject.BUS.GUI
{
    public partial class WC_UpdateMapUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strMessageLog = "";
            string strMessageLog2 = "";

            FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);
            if (strMessageLog == "")
            {
                
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin_CoorX.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSBegin_CoorY.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd_CoorX.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.arrVirtualRoute_BSEnd_CoorY.Clear();
                BusMapProject.BUS.BusinessLogic.UpdateMapBL.iCount = 0;

                DataTable dt = FindBusPathBL.loadBusStopListBL();
                
                foreach (DataRow dr1 in dt.Rows)
                {
                    BusMapProject.BUS.BusinessLogic.UpdateMapBL.UpdateVirtualRouteBL(ref strMessageLog2, dr1);
                }

            }
            
        }
    }
}
