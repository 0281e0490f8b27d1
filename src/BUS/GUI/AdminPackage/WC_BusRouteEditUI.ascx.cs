/*
 * Exposes one Ajax-callable method that turns the fields of a route edit form into a BusRouteDTO
 * and returns the success flag from ProcessingROUTEClass.editRoute to the browser script.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;
namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusRouteEditUI : System.Web.UI.UserControl
    {
        /// <summary>
        /// Registering the type on every load lets the page's client script call EditRoute.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Ajax.Utility.RegisterTypeForAjax(typeof(WC_BusRouteEditUI));
        }
        [Ajax.AjaxMethod]
        public bool EditRoute(int routeNumber, string name, string operationType, string length, string quantity, bool status,
            string timing, string vehicle, string operationTime, string turn1, string turn2, string delayTime, string note)
        {
            // The constructor sets nRouteID and strName, and the initializer then copies
            // routeNumber into nRoutenumber too, so both number properties hold the same value;
            // the other strings pass through unparsed.
            BusRouteDTO route = new BusRouteDTO(routeNumber, name)
            {
                nRoutenumber = routeNumber, strOperationtype = operationType, strLength = length, strQuantity = quantity, bStatus = status,
                strTiming = timing, strVehicle = vehicle, strOperationtime = operationTime, strTurn1 = turn1, strTurn2 = turn2,
                strDelaytime = delayTime, strNote = note
            };
            return new ProcessingROUTEClass().editRoute(route);
        }
       
    }
}
