namespace RegistrationSystem.Admin.Edit
{
    public partial class CollegeAreaEdit
    {
        protected global::Web.Framework.Controls.StatusMessage Status;
        protected global::System.Web.UI.WebControls.DropDownList ddlSchool;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField hidID;
    }
}
