using System;
using System.Web;
using System.Web.UI;
using Commons.Model;
using Web.Framework.Controls;

namespace Web.Framework
{
    /// <summary>
    /// Base of the admin pages: the signed-in user's college, and messages to the user.
    /// </summary>
    public class MyPage : Page
    {
        private UserDto _user;

        private UserDto CurrentUser
        {
            get { return _user ?? (_user = MyPrincipal.CurrentUser); }
        }

        /// <summary>
        /// The college the signed-in user is bound to, 0 for none.
        /// </summary>
        public int CurrentUserCollegeId
        {
            get { return CurrentUser == null ? 0 : CurrentUser.CollegeId; }
        }

        public string CurrentUserCollegeName
        {
            get { return CurrentUserCollegeId == 0 ? "" : CurrentUser.CollegeName ?? ""; }
        }

        /// <summary>
        /// Mono's ScriptManager.Register* methods need a ScriptManager on the page, where .NET's
        /// fall back to ClientScript, so a page that holds none gets one.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Form != null && ScriptManager.GetCurrent(this) == null)
                Form.Controls.AddAt(0, new ScriptManager());
        }

        public void ShowMsg(string msg)
        {
            ShowMsg(msg, false);
        }

        /// <summary>
        /// Shows the message in the page's StatusMessage control.
        /// </summary>
        public void ShowMsg(string msg, bool success)
        {
            StatusMessage status = FindStatus(this);
            if (status != null)
            {
                status.Message = msg;
                status.Success = success;
            }
        }

        public void ShowMessageBoxCloseWindow(Page page, string title, string msg, string url)
        {
            ShowMessageBoxCloseWindow(page, title, msg, url, 0, 0, 1);
        }

        /// <summary>
        /// Shows the message, then sends the window that opened this popup to url.
        /// </summary>
        public void ShowMessageBoxCloseWindow(Page page, string title, string msg, string url, int width, int height, int type)
        {
            string area = width > 0 && height > 0 ? ",area:['" + width + "px','" + height + "px']" : "";
            RegisterScript(page, "layer.alert(" + Js(msg) + ",{title:" + Js(title) + area + ",icon:" + type
                + "},function(){(window.opener||window.parent).location.href=" + Js(url) + ";});");
        }

        public void ShowMessageBoxNORefresh(Page page, string title, string msg)
        {
            RegisterScript(page, "layer.alert(" + Js(msg) + ",{title:" + Js(title) + "});");
        }

        private static void RegisterScript(Page page, string script)
        {
            ScriptManager.RegisterStartupScript(page, page.GetType(), "msgbox", script, true);
        }

        private static string Js(string text)
        {
            return HttpUtility.JavaScriptStringEncode(text, true);
        }

        private static StatusMessage FindStatus(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                StatusMessage found = control as StatusMessage ?? FindStatus(control);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
