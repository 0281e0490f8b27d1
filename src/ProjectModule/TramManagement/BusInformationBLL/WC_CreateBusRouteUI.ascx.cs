using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BusMapProject.BUS.BusinessLogic;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusRouteCreateUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusRouteCreateUI));

        }

        [Ajax.AjaxMethod]
        public String CheckLineS(String bs1, String bs2)
        {
            foreach (var item in ProcessingROUTEClass.linelist)
            {
                if (item.sourceNode.Equals(bs1) && item.targetNode.Equals(bs2))
                { 
                    BusMapProject.BUS.DataAccess.DA da = new BusMapProject.BUS.DataAccess.DA();
                    return da.LoadPointString(item.LineID);

                }
            }
            return "not match";
        }
        [Ajax.AjaxMethod]
        public Array Xpoint()
        {
            return ProcessingROUTEClass.lx.ToArray();
        }

        [Ajax.AjaxMethod]
        public Array Ypoint()
        { return ProcessingROUTEClass.ly.ToArray(); }

        [Ajax.AjaxMethod]
        public String CheckLine(String bs1, String bs2)
        {
            foreach (var item in ProcessingROUTEClass.linelist)
            {
                if (item.targetNode.Equals(bs1) && item.sourceNode.Equals(bs2))
                {
                    ProcessingROUTEClass.DrawLine(item.LineID);
                    return item.LineID.ToString(); 
                }
            }
            return "donothing";
        }

        #region Lay du lieu trạm xe buýt
        [Ajax.AjaxMethod]
        public Array loadAllBusStopInfo()
        {
            List<String> result = new List<string>();
            foreach (BusMapProject.BUS.DataTransferObject.BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopID);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorX()
        {
            List<Single> result = new List<Single>();
            foreach (BusMapProject.BUS.DataTransferObject.BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopCoorX);
            }
            return result.ToArray();
        }

        [Ajax.AjaxMethod]
        public Array loadAllBusStopCoorY()
        {
            List<Single> result = new List<Single>();
            foreach (BusMapProject.BUS.DataTransferObject.BusStopDTO dto in ProcessingBUSSTOPClass.bslist)
            {
                result.Add(dto.BusStopCoorY);
            }
            return result.ToArray();
        }
        #endregion
    }
}
