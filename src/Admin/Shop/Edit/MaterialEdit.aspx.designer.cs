namespace RegistrationSystem.Admin.Shop.Edit
{
    public partial class MaterialEdit
    {
        protected global::Web.Framework.Controls.StatusMessage Status;
        protected global::System.Web.UI.WebControls.TextBox txtTitle;
        protected global::System.Web.UI.WebControls.DropDownList ddlCollege;
        protected global::System.Web.UI.WebControls.FileUpload fileMaterial;
        protected global::System.Web.UI.WebControls.Literal litMaterialFile;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField hidID;
    }
}
