using System.Configuration;

namespace Web.Framework.Html
{
    /// <summary>
    /// Addresses of the uploaded files under /Upload.
    /// </summary>
    public class WebUrls
    {
        private static readonly WebUrls _instance = new WebUrls();

        public static WebUrls Instance()
        {
            return _instance;
        }

        public string ShowImg(string folder, string file)
        {
            return "/Upload/img/" + folder + "/" + file;
        }

        public string ShowFile(string folder, string file)
        {
            return "/Upload/file/" + folder + "/" + file;
        }

        /// <summary>
        /// The image's absolute address on the public site URL (appSetting SiteUrl).
        /// </summary>
        public string ShowPicture(string folder, string file)
        {
            return ConfigurationManager.AppSettings["SiteUrl"].TrimEnd('/') + ShowImg(folder, file);
        }
    }
}
