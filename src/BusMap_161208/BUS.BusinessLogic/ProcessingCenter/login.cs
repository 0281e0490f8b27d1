namespace BusMapProject.BUS.BusinessLogic
{
    class login
    {
        public bool Login(string username, string pass)
        {
            return false;
        }
        public void Logout()
        {

        }
    }
}
