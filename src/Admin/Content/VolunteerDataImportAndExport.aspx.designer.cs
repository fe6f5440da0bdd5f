namespace RegistrationSystem.Admin.Content
{
    public partial class VolunteerDataImportAndExport
    {
        protected global::Web.Framework.Controls.StatusMessage Status;

        protected global::System.Web.UI.WebControls.Button btnExport;

        protected global::System.Web.UI.WebControls.Button btnTemplate;

        protected global::System.Web.UI.WebControls.FileUpload uploadFile;

        protected global::System.Web.UI.WebControls.Button btnImport;
    }
}
