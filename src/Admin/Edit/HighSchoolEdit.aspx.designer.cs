namespace RegistrationSystem.Admin.Edit
{
    public partial class HighSchoolEdit
    {
        protected global::Web.Framework.Controls.StatusMessage Status;

        protected global::System.Web.UI.WebControls.TextBox txtProvince;

        protected global::System.Web.UI.WebControls.TextBox txtCity;

        protected global::System.Web.UI.WebControls.TextBox txtArea;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.HiddenField hidID;
    }
}
