using System.Web;
using System.Web.UI;

namespace Web.Framework.Controls
{
    /// <summary>
    /// Shows the message that MyPage.ShowMsg sets, styled as success or failure.
    /// </summary>
    public class StatusMessage : Control
    {
        public string Message { get; set; }

        public bool Success { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Message))
                return;
            writer.Write("<div class=\"status-message " + (Success ? "success" : "error") + "\">"
                + HttpUtility.HtmlEncode(Message) + "</div>");
        }
    }
}
