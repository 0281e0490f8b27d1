/*
 * Data carrier for a bus route. It holds two separate groups of text properties, the ones from
 * SoTuyen to LuotVe and the general ones from nRouteID to strTurn2, plus a list of BUSLineDTO
 * lines that the print methods summarise. Nothing links the two groups, so setting a property in
 * one group leaves the other group unchanged.
 */
using System.Collections.Generic;

namespace BusMapProject.BUS.DataTransferObject
{
    /// <summary>
    /// Note. BusRouteDTO class is containing all informations of Bus Route
    /// </summary>
    public class BusRouteDTO
    {
        private string strSoTuyen; public string SoTuyen { get { return strSoTuyen; } set{ strSoTuyen=value;}}
        private string strTenTuyen; public string TenTuyen { get { return strTenTuyen; } set{ strTenTuyen=value;}}
        private string strLoaiHinhHoatDong; public string LoaiHinhHoatDong { get { return strLoaiHinhHoatDong; } set{ strLoaiHinhHoatDong=value;}}
        private string strCuLy; public string CuLy { get { return strCuLy; } set{ strCuLy=value;}}
        private string strSoChuyen; public string SoChuyen { get { return strSoChuyen; } set{ strSoChuyen=value;}}
        private string strThoiGianChuyen; public string ThoiGianChuyen { get { return strThoiGianChuyen; } set{ strThoiGianChuyen=value;}}
        private string strGianCach; public string GianCach { get { return strGianCach; } set{ strGianCach=value;}}
        private string strThoiGianHoatDong; public string ThoiGianHoatDong { get { return strThoiGianHoatDong; } set{ strThoiGianHoatDong=value;}}
        private string strLoaiXe; public string LoaiXe { get { return strLoaiXe; } set{ strLoaiXe=value;}}
        private string strGhiChu; public string GhiChu { get { return strGhiChu; } set{ strGhiChu=value;}}
        private string strLuotDi; public string LuotDi { get { return strLuotDi; } set{ strLuotDi=value;}}
        private string strLuotVe; public string LuotVe { get { return strLuotVe; } set{ strLuotVe=value;}}
        /// <summary>
        /// 
        /// General Information
        /// 
        /// </summary>



        int iRouteID;           public int nRouteID {get{return iRouteID;}set{ iRouteID=value;}}
        string sName;           public string strName {get{return sName;}set{ sName=value;}}
        string sLength;         public string strLength {get{return sLength;}set{ sLength=value;}}
        bool isStatus;          public bool bStatus { get { return isStatus; } set { isStatus = value; } }
        string sTiming;         public string strTiming { get { return sTiming; } set { sTiming = value; } }
        string sVehicle;        public string strVehicle { get { return sVehicle; } set { sVehicle = value; } }
        string sOperationtime;  public string strOperationtime { get { return sOperationtime; } set { sOperationtime = value; } }
        /// <summary>
        /// Kept separate from nRouteID; EditRoute in WC_BusRouteEditUI sets both to the same route
        /// number.
        /// </summary>
        int iRoutenumber;       public int nRoutenumber { get { return iRoutenumber; } set { iRoutenumber = value; } }
        string sDelaytime;      public string strDelaytime { get { return sDelaytime; } set { sDelaytime = value; } }
        string sNote;           public string strNote { get { return sNote; } set { sNote = value; } }
        string sOperationtype;  public string strOperationtype { get { return sOperationtype; } set { sOperationtype = value; } }
        string sQuantity;       public string strQuantity { get { return sQuantity; } set { sQuantity = value; } }
        string sTurn1;          public string strTurn1 { get { return sTurn1; } set { sTurn1 = value; } }
        string sTurn2;          public string strTurn2 { get { return sTurn2; } set { sTurn2 = value; } }
        /// <summary>
        /// 
        /// Line Information
        /// 
        /// </summary>
        public List<BUSLineDTO> line =new List<BUSLineDTO>();
        /// <summary>
        /// /////////////////////contructor/////////////////////////////////////////////////////////////
        /// </summary>
        public BusRouteDTO()
        { }
        /// <summary>
        /// Sets only nRouteID and leaves every text property null.
        /// </summary>
        public BusRouteDTO(int ID)
        {
            nRouteID = ID;
        }
        /// <summary>
        /// Does not set nRoutenumber; callers such as EditRoute assign it separately.
        /// </summary>
        public BusRouteDTO(int id,string name)
        {
            nRouteID = id;
            strName = name;
        }
        /// <summary>
        /// Copies the elements into the route's own list, so later changes to linein do not affect
        /// it, but the BUSLineDTO objects themselves are shared.
        /// </summary>
        public BusRouteDTO(List<BUSLineDTO> linein)
        {
            foreach (BUSLineDTO temp in linein)
            {
                line.Add(temp);
            }
        }



        /// <summary>
        /// Each line in listline whose LineID matches is marked with routein through addRoute and
        /// then appended. Duplicate ids therefore add several lines and no match adds none. The
        /// matched objects are changed in place, not copied.
        /// </summary>
        public void addLine(int LineID,int routein, List<BUSLineDTO> listline)
        {

            foreach (BUSLineDTO templine in listline)
            {

                if (LineID == templine.LineID)
                {
                    templine.addRoute(routein);

                    line.Add(templine);
                }
            }

        }
        /// <summary>
        /// In ra tong Length cua ca Route = tong Length cac Line
        /// </summary>
        public string printLength()
        {
            // Sums nLength over all lines, so lengths 1.5 and 2 give "Length = 3.5". An empty
            // list, or any total of 0, returns the fixed message instead.
            string a = "" ;
            double temp = 0;
            foreach (BUSLineDTO l in line)
            {
                temp = temp + l.nLength;
            }
            a = "Length = " + temp;
            if (temp == 0)
                return "tuyen khong co tram xe";
            else
                return a;
        }

        /// <summary>
        /// in ra danh sach cac SourceNode --> targetnode
        /// </summary>
        public string printNodeinRoute()
        {
            string a="";
            int k = 0;
            // k counts the lines already written and reaches Count - 1 on the last line, the only
            // one whose target is printed: lines A→B and B→C give "A->B->C". Earlier targets are
            // never printed, so the text follows the route only when each line starts where the
            // previous one ended. An empty list gives "".
            foreach (BUSLineDTO l in line)
            {
                if (k == line.Count - 1)
                {
                    a = a + l.sourceNode + "->" + l.targetNode;
                }
                else
                {
                    a = a + l.sourceNode + "->";
                    k++;
                }
            }
            return a;
        }

    }
}
