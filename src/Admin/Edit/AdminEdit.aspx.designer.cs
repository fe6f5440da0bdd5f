namespace RegistrationSystem.Admin.Edit
{
    public partial class AdminEdit
    {
        protected global::Web.Framework.Controls.StatusMessage Status;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtRealName;
        protected global::System.Web.UI.WebControls.TextBox txtPassWord;
        protected global::System.Web.UI.WebControls.TextBox txtPhone;
        protected global::System.Web.UI.WebControls.RadioButtonList rdRole;
        protected global::System.Web.UI.WebControls.DropDownList ddlSchool;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField hidID;
    }
}
