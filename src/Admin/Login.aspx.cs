/*
 * Handles the admin sign-in form: the button's click hands the trimmed user name and the untrimmed
 * password to MyPrincipal.SignIn, then redirects on success or shows an error message through
 * ShowMsg.
 */
using System;
using System.Web.Security;
using Web.Framework;

namespace RegistrationSystem.Admin
{
    /// <summary>
    /// Signs an administrator in with the login name and password kept in mem_User.
    /// </summary>
    public partial class Login : MyPage
    {
        protected global::Web.Framework.Controls.StatusMessage Status;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtPassWord;
        protected global::System.Web.UI.WebControls.Button btnLogin;

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            // A ReturnUrl query value takes precedence over FormsAuthentication.DefaultUrl.
            if (MyPrincipal.SignIn(txtUserName.Text.Trim(), txtPassWord.Text))
                Response.Redirect(Request.QueryString["ReturnUrl"] ?? FormsAuthentication.DefaultUrl);
            else
                ShowMsg("用户名或密码错误!", false);
        }
    }
}
