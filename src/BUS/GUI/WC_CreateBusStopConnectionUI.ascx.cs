/*
 * Ajax methods for drawing a new connection between two bus stops on the map. Each page load loads
 * all stops through FindBusPathBL. The client reads stop coordinates through loadBusRoute_CoorX
 * and loadBusRoute_CoorY, then posts the new line with AddNewConnection, which passes it to
 * ProcessingCENTERClass.addLine.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using BusMapProject.BUS.BusinessLogic;
using BusMapProject.BUS.DataTransferObject;
using System.Web.Services;
using Ajax;

namespace BusMapProject.BUS.GUI
{
    public partial class WC_CreateBusStopConnectionUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string strMessageLog = "";
            Utility.RegisterTypeForAjax(typeof(WC_CreateBusStopConnectionUI));
            FindBusPathBL.LoadAllBusStopBL(ref strMessageLog);


        }

        [AjaxMethod]
        public string AddNewConnection(string bs1 ,string bs2,  string leng , string coord)
        {

            // Identical stops, empty coordinate or length text, and a non-numeric length all give
            // the same "Fail" reply.
            if ( bs1.Equals(bs2)|| coord.Length == 0 || leng.Length == 0)
            { return "Fail"; }

            double lengthInput;
            try
            {
               lengthInput=double.Parse(leng);
            }
            catch(FormatException)
            {            
                return "Fail";            
            }

            // As in EditConnection, the text before the first colon is dropped: ":1,2:3,4" becomes
            // the points (1,2) and (3,4). A value that float.Parse rejects throws instead of
            // returning "Fail".
            string[] coord2 =  coord.Split(':');

            List<string> s1 = new List<string>();
            foreach (string item in coord2)
            {
                s1.Add(item);
            }

            // Tach temp
            List<string> x = new List<string>();
            List<string> y = new List<string>();
            for (int i = 1; i < s1.Count; i = i + 1)
            {
                string[] temp = s1[i].Split(',');
                x.Add(temp[0]);                
                y.Add(temp[1]);
            }

            cPoint cPointList = new cPoint();


            // Convert temp into cPoint
          
            int j=0;
            foreach (string i in x)
            {
                cPointList.addPoint(float.Parse(x[j]), float.Parse(y[j]));
                j = j + 1;

            }

            BUSLineDTO BUSLineIn = new BUSLineDTO(bs1,bs2,lengthInput,cPointList);
            return ProcessingCENTERClass.addLine(BUSLineIn);
        }
        [AjaxMethod]
        public Array loadBusRoute_CoorX()
        {
            // The lock keeps ToArray from copying while another request refills the list. X and Y
            // come from separate calls, so the client pairs them by index.
            lock (FindBusPathBL.objLock)
                return FindBusPathBL.arrPointList_CoorX.ToArray();
        }
        [AjaxMethod]
        public Array loadBusRoute_CoorY()
        {
            lock (FindBusPathBL.objLock)
                return FindBusPathBL.arrPointList_CoorY.ToArray();
        }
    }
}
