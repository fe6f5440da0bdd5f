/*
 * Handles a POST carrying a phone number by sending it a six-character verification code over SMS,
 * unless one of two limits applies. It checks the stored verification records first, then calls
 * the SMS helper, then saves a record of the attempt with a status showing whether sending
 * succeeded. Only records with Status 1 count toward the limits, so failed sends never block later
 * requests.
 */
using System;
using System.Collections.Generic;
using RegistrationSystem.REST.Common;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.Web;
using Commons.Helpers;
using Commons.BLL;
using Commons.Model;
using RegistrationSystem.REST.ErrorHandlers;

namespace RegistrationSystem.REST.Shop
{
    [ApplicationErrorHandler]
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SendPhone
    {
        /// <summary>
        /// With the PerCall mode, each request gets fresh instances of these two helpers.
        /// </summary>
        PhoneVerifyBLL _verifyBLL = new PhoneVerifyBLL();
        UserBLL _userBLL = new UserBLL();

        [OperationContract]
        [WebInvoke(UriTemplate = "{phone}", Method = "POST")]
        public ResponseResultData<ResponseResults> Post(string phone)
        {
            ResponseResultData<ResponseResults> results = new ResponseResultData<ResponseResults>();
            string code = Assistant.GetRandomCode(6);//生成验证码
            // Single quotes are doubled because the phone is placed inside quoted literals in the
            // filter strings below.
            string safePhone = (phone ?? string.Empty).Replace("'", "''");
            // Rejects the request if an unused, successfully sent code for this phone is less than
            // ten minutes old.
            List<PhoneVerifyDto> last = _verifyBLL.GetList(1, string.Format("Phone='{0}' and CreateDate>'{1}' and IsUse=0 AND Status='1'", safePhone, DateTime.Now.AddMinutes(-10)), "CreateDate DESC");
            if (last.Count > 0)
            {
                results.status = "error";
                results.message = "验证码已发送";
                return results;
            }
            // Counts all successful sends in the last two hours, used or not; a fourth is refused.
            List<PhoneVerifyDto> lists = _verifyBLL.GetList(null, string.Format("Phone='{0}' and CreateDate>'{1}' AND Status='1'", safePhone, DateTime.Now.AddHours(-2)), "");
            if (lists != null && lists.Count >= 3)
            {
                results.status = "error";
                results.message = "两小时之内之能发送三次短信，请稍后再进行操作";
                return results;
            }

            PhoneVerifyDto verify = new PhoneVerifyDto();
            // The record keeps the phone as received, not the quote-doubled form.
            verify.Phone = phone;
            verify.Code = code;
            verify.IsUse = 0;
            verify.CreateDate = DateTime.Now;
            verify.ItemType = 0;
            string result = SmsHelper.SendSms(phone, code);
            if (result == "OK")
            {
                verify.Status = 1;
                results.status = "ok";
                results.message = "发送成功!";
            }
            else
            {
                verify.Status = 0;
                results.status = "error";
                results.message = "验证码发送失败";

                Wshelper.Logging.LoggerFactory.CreateLog().Error("SendPhoneVerify_AppV3", result);
            }

            // Failed sends are stored too, with Status 0.
            _verifyBLL.Add(verify);
            return results;
        }

    }
}
