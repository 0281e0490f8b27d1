/*
 * Ajax methods for editing an existing connection between two bus stops. EditConnection checks the
 * form values, parses the length and a colon-separated point list into a cPoint, and sends a
 * BUSLineDTO carrying the line id to ProcessingCENTERClass.updateLine. LoadLineContent returns one
 * piece of a stored line per call, read from static fields of ProcessingROUTEClass under that
 * class's lock.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusMapProject.BUS.GUI.AdminPackage;
using BusMapProject.BUS.DataTransferObject;
using BusMapProject.BUS.BusinessLogic;
using System.Web.Services;
using System.Collections.Generic;
using Ajax;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class WC_BusStopConnectionEditUI : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Utility.RegisterTypeForAjax(typeof(WC_BusStopConnectionEditUI));
        }
        [AjaxMethod]
        public string EditConnection(string id, string bs1, string bs2, string leng, string coord)
        {

            // The same reply is returned when the two stop ids match and when the coordinate or
            // length text is empty.
            if ( bs1.Equals(bs2)|| coord.Length == 0 || leng.Length == 0)
            { return "Fail BS1 = BS2"; }

            double lengthInput;
            try
            {
                lengthInput = double.Parse(leng);
            }
            catch (FormatException)
            {
                return "Fail2";
            }

            // The loop below skips the text before the first colon, so ":10.5,20.1:11,21" gives x
            // = [10.5, 11] and y = [20.1, 21]; a piece without a comma throws on temp[1].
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

            BUSLineDTO BUSLineIn = new BUSLineDTO(bs1, bs2, lengthInput, cPointList);
            BUSLineIn.LineID = int.Parse(id);
            return ProcessingCENTERClass.updateLine(BUSLineIn);
        }
        [AjaxMethod]
        public string LoadLineContent(int id,int t)
        {
            // Holding the lock across setlinecontent and the reads keeps another request from
            // replacing bst1, bst2, connectionpoint or lin in between. Each call reloads the line,
            // so the client makes one call for each t from 1 to 4, and any other t returns an
            // empty string.
            lock (ProcessingROUTEClass.objLock)
            {
                ProcessingROUTEClass.setlinecontent(id);
                if(t==1)
                return ProcessingROUTEClass.bst1.BusStopID;
                if (t == 2)
                    return ProcessingROUTEClass.bst2.BusStopID;
                if (t == 3)
                    return ProcessingROUTEClass.connectionpoint;
                if (t == 4)
                    return ProcessingROUTEClass.lin.nLength.ToString();
                return "";
            }
        }



    }
}
