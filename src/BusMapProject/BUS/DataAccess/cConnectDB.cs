/*
 * Hands out config.ConnectionString, read anew on every call.
 */
namespace BusMapProject.BUS.DataAccess
{
    public class cConnectDB
    {
        public string GetConnect()
        {
            return config.ConnectionString;
        }
    }
}
