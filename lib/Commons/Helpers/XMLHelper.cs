using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace Commons.Helpers
{
    /// <summary>
    /// Works on the text of Excel 2003 XML spreadsheets.
    /// </summary>
    public static class XMLHelper
    {
        /// <summary>
        /// The whole &lt;Row…&gt;…&lt;/Row&gt; elements, in order.
        /// </summary>
        public static List<string> GetExeclRows(string xml)
        {
            return Matches(xml, @"<Row[\s>].*?</Row>");
        }

        /// <summary>
        /// The whole &lt;Cell…&gt;…&lt;/Cell&gt; elements of one row, in order.
        /// </summary>
        public static List<string> GetExeclCellTag(string row)
        {
            return Matches(row, @"<Cell[\s>].*?</Cell>");
        }

        /// <summary>
        /// Sends the file as a download; endResponse ends the request after it.
        /// </summary>
        public static void FileDownLoad(string path, bool endResponse)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/octet-stream";
            response.AddHeader("Content-Disposition", "attachment; filename=" + HttpUtility.UrlEncode(Path.GetFileName(path)));
            response.BinaryWrite(File.ReadAllBytes(path));
            if (endResponse)
                response.End();
        }

        private static List<string> Matches(string text, string pattern)
        {
            return Regex.Matches(text, pattern, RegexOptions.Singleline).Cast<Match>().Select(m => m.Value).ToList();
        }
    }
}
