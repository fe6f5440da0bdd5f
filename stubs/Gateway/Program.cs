// STAND-IN, not the real services: a small HTTP server on 127.0.0.1 that takes the place of the
// outside services the site calls and that can't be reached from here.
//   SMS gateway:
//     POST /sms   form fields phone and text: appends "phone<TAB>text" to the messages file, answers OK.
//   WeChat API (the site sends https://api.weixin.qq.com/ here when appSetting WeChatApiUrl is set):
//     GET  /cgi-bin/token?grant_type=client_credential&appid=..&secret=..   access_token for the appid
//          and secret in the site's Web.config (XCXAPPIDTwo, XCXAppSecretTwo), errcode/errmsg otherwise.
//     POST /wxa/getwxacodeunlimit?access_token=..   JSON {scene, width}: a PNG of the scene's text on
//          a width x width square; with an unknown token, status 400 and an errcode/errmsg body.
// Usage: mono Gateway.exe <port> <messages file> <site Web.config>
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace Gateway
{
    public static class Program
    {
        private static string _messagesFile;
        private static string _appId;
        private static string _secret;
        private static readonly HashSet<string> _tokens = new HashSet<string>();

        public static void Main(string[] args)
        {
            _messagesFile = args[1];
            var settings = XDocument.Load(args[2]).Descendants("appSettings").Elements("add")
                .ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
            _appId = settings["XCXAPPIDTwo"];
            _secret = settings["XCXAppSecretTwo"];
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("gateway stand-in listening on port " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context);
                }
                catch (Exception ex)
                {
                    Answer(context.Response, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
                }
            }
        }

        private static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/sms")
            {
                var form = HttpUtility.ParseQueryString(body);
                if (string.IsNullOrEmpty(form["phone"]) || string.IsNullOrEmpty(form["text"]))
                {
                    Answer(context.Response, 200, "text/plain", Encoding.UTF8.GetBytes("ERROR: phone and text are required"));
                    return;
                }
                File.AppendAllText(_messagesFile, form["phone"] + "\t" + form["text"] + "\n");
                Answer(context.Response, 200, "text/plain", Encoding.UTF8.GetBytes("OK"));
                return;
            }
            if (request.Url.AbsolutePath == "/cgi-bin/token")
            {
                if (request.QueryString["appid"] != _appId || request.QueryString["secret"] != _secret)
                {
                    Json(context.Response, 200, new { errcode = 40013, errmsg = "invalid appid or secret" });
                    return;
                }
                string token = Guid.NewGuid().ToString("N");
                _tokens.Add(token);
                Json(context.Response, 200, new { access_token = token, expires_in = 7200 });
                return;
            }
            if (request.HttpMethod == "POST" && request.Url.AbsolutePath == "/wxa/getwxacodeunlimit")
            {
                var parameters = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(body);
                if (!_tokens.Contains(request.QueryString["access_token"] ?? "") || parameters == null || !parameters.ContainsKey("scene"))
                {
                    Json(context.Response, 400, new { errcode = 40001, errmsg = "invalid credential or scene" });
                    return;
                }
                int width = parameters.ContainsKey("width") ? Convert.ToInt32(parameters["width"]) : 430;
                Answer(context.Response, 200, "image/png", DrawCode(Convert.ToString(parameters["scene"]), width));
                return;
            }
            Answer(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
        }

        /// <summary>
        /// The scene's text in black on a white square.
        /// </summary>
        private static byte[] DrawCode(string scene, int width)
        {
            using (Bitmap bitmap = new Bitmap(width, width))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(8, width / 8)))
            using (MemoryStream png = new MemoryStream())
            {
                graphics.Clear(Color.White);
                StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                graphics.DrawString(scene, font, Brushes.Black, new RectangleF(0, 0, width, width), center);
                bitmap.Save(png, ImageFormat.Png);
                return png.ToArray();
            }
        }

        private static void Json(HttpListenerResponse response, int status, object body)
        {
            Answer(response, status, "application/json", Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(body)));
        }

        private static void Answer(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
