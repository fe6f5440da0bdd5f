using System;
using System.Configuration;
using System.Net;
using System.Web;

namespace RegistrationSystem
{
    public class Global : HttpApplication
    {
        /// <summary>
        /// With appSetting WeChatApiUrl set, requests to the WeChat API go to that address instead,
        /// same path and query (Mono ignores webRequestModules in config).
        /// </summary>
        protected void Application_Start(object sender, EventArgs e)
        {
            string weChatApiUrl = ConfigurationManager.AppSettings["WeChatApiUrl"];
            if (!string.IsNullOrEmpty(weChatApiUrl))
                WebRequest.RegisterPrefix("https://api.weixin.qq.com/", new RedirectingRequestCreator(new Uri(weChatApiUrl)));
        }

        private class RedirectingRequestCreator : IWebRequestCreate
        {
            private readonly Uri _target;

            public RedirectingRequestCreator(Uri target)
            {
                _target = target;
            }

            public WebRequest Create(Uri uri)
            {
                return WebRequest.Create(new Uri(_target, uri.PathAndQuery));
            }
        }
    }
}
