// STAND-IN, not the real service: a small HTTP server on 127.0.0.1 that takes the place of the
// SMS gateway, which can't be reached from here.
//   POST /sms   form fields phone and text: appends "phone<TAB>text" to the messages file, answers OK.
// Usage: mono Gateway.exe <port> <messages file>
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Gateway
{
    public static class Program
    {
        private static string _messagesFile;

        public static void Main(string[] args)
        {
            _messagesFile = args[1];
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
            Answer(context.Response, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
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
