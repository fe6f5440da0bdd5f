using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;

namespace Commons.Helpers
{
    public static class SmsHelper
    {
        /// <summary>
        /// Posts the verification code to the SMS gateway at appSetting SmsGatewayUrl. Returns
        /// "OK" when the gateway took it, else the gateway's answer or the error text.
        /// </summary>
        public static string SendSms(string phone, string code)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection form = new NameValueCollection();
                    form.Add("phone", phone);
                    form.Add("text", "您的验证码是" + code + "，10分钟内有效。");
                    byte[] answer = client.UploadValues(ConfigurationManager.AppSettings["SmsGatewayUrl"], form);
                    string result = Encoding.UTF8.GetString(answer).Trim();
                    return result == "OK" ? "OK" : result;
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
