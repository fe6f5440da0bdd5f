namespace RegistrationSystem.Admin.Edit
{
    public partial class CollegeSchoolEdit
    {
        protected global::Web.Framework.Controls.StatusMessage Status;

        protected global::System.Web.UI.WebControls.TextBox txtName;

        protected global::System.Web.UI.WebControls.FileUpload fileLogo;

        protected global::System.Web.UI.WebControls.Image imgLogo;

        protected global::System.Web.UI.WebControls.Button btnLogo;

        protected global::System.Web.UI.WebControls.FileUpload fileBanner;

        protected global::System.Web.UI.WebControls.Image imgBanner;

        protected global::System.Web.UI.WebControls.Button btnBanner;

        protected global::System.Web.UI.WebControls.TextBox txtWeiXin;

        protected global::System.Web.UI.WebControls.FileUpload fileEwmImg;

        protected global::System.Web.UI.WebControls.Image imgEwmImg;

        protected global::System.Web.UI.WebControls.Button btnEwmImg;

        protected global::System.Web.UI.WebControls.TextBox txtWeiXinUrl;

        protected global::System.Web.UI.WebControls.RadioButtonList rdStatus;

        protected global::System.Web.UI.WebControls.TextBox txtCreateDate;

        protected global::System.Web.UI.WebControls.TextBox txtUpdateDate;

        protected global::System.Web.UI.WebControls.Button btnSubmit;

        protected global::System.Web.UI.WebControls.HiddenField hidID;
    }
}
