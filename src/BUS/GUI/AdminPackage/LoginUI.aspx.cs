/*
 * Handles admin sign-in and sign-out using a login object kept in session state. A successful
 * Login call stores the object under the "login" key and redirects to DefaultA.aspx. A request
 * with a logout query parameter, while that key is set, calls Logout on the object and removes it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BusMapProject.BUS.GUI.AdminPackage
{
    public partial class LoginUI : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txtUserName;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["logout"] != null && Session["login"] != null)
            {
                ((BusMapProject.BUS.BusinessLogic.login)Session["login"]).Logout();
                Session.Remove("login");
                lblMessage.Text = "Đã đăng xuất";
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            BusMapProject.BUS.BusinessLogic.login lg = new BusMapProject.BUS.BusinessLogic.login();
            if (lg.Login(txtUserName.Text, txtPassword.Text))
            {
                Session["login"] = lg;
                // Redirect ends the response by default, so the failure message below is set only
                // when Login returns false.
                Response.Redirect("~/DefaultA.aspx");
            }
            lblMessage.Text = "Đăng nhập thất bại";
        }
    }
}
