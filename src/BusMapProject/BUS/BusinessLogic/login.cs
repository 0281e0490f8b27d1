/*
 * Keeps the name of the signed-in user on one login object once DA.CheckAccount accepts the
 * credentials; a failed attempt leaves the name unchanged, and Logout clears it.
 */
using BusMapProject.BUS.DataAccess;

namespace BusMapProject.BUS.BusinessLogic
{
    class login
    {
        public string strUserName;//tai khoan dang dang nhap
        public bool Login(string username, string pass)
        {
            DA da = new DA();
            if (!da.CheckAccount(username, pass))
                return false;
            strUserName = username;
            return true;
        }
        public void Logout()
        {
            strUserName = null;
        }
    }
}
