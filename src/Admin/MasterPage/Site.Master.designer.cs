namespace RegistrationSystem.Admin.MasterPage
{
    public partial class Site
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadStyle;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder HeadScript;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder Main;
    }
}
