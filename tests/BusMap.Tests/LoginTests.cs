/*
 * Checks that login accepts only the right password for an account inserted straight into ACCOUNT
 * with a SHA2-256 hash. strUserName is set only after a successful login and is cleared again by
 * Logout.
 */
using System.Data.SqlClient;
using BusMapProject;
using BusMapProject.BUS.BusinessLogic;
using Xunit;

namespace BusMap.Tests
{
    public class LoginTests
    {
        [Fact]
        public void AccountLogsInWithItsPasswordOnlyAndLogsOut()
        {
            // an account is added with SQL, as the README says
            using (SqlConnection conn = new SqlConnection(config.ConnectionString))
            {
                conn.Open();
                new SqlCommand("INSERT INTO ACCOUNT VALUES ('quantri', SHA2('matkhau', 256))", conn).ExecuteNonQuery();
            }
            login account = new login();

            Assert.False(account.Login("quantri", "sai"));
            Assert.Null(account.strUserName);
            Assert.True(account.Login("quantri", "matkhau"));
            Assert.Equal("quantri", account.strUserName);
            account.Logout();
            Assert.Null(account.strUserName);
        }
    }
}
