/*
 * Web endpoints for volunteer sign-up that read a JSON request body, work through the volunteer,
 * question, college, user, site-config and phone-code business classes, and return a
 * status/message envelope instead of throwing. Most volunteer lookups are scoped to the year held
 * in site config record 1. The same filter on user and year decides whether registration adds or
 * updates a record, and what isreg reports. Team queries start from the caller's newest record
 * with Status 1. MyCode keeps one mini-program code image per user on disk, and creates it through
 * the WeChat token and code endpoints when the file is missing.
 */
namespace RegistrationSystem.REST
{

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Activation;
    using System.ServiceModel.Web;
    using RegistrationSystem.REST.Common;
    using RegistrationSystem.REST.ErrorHandlers;
    using Commons.Model;
    using Commons.BLL;
    using Commons;
    using Wshelper.Logging;
    using System.Linq;
    using Newtonsoft.Json;
    using System.Text;
    using System.Configuration;

    /// <summary>
    /// With per-call instancing, each request gets a new instance and so new business objects in
    /// the fields below, so no state is shared between calls.
    /// </summary>
    [ApplicationErrorHandler]
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class VolunteerMothed
    {
        VolunteerBLL _volunteerBLL = new VolunteerBLL();
        VolunteerQuestionBLL _volunteerQuestionBLL = new VolunteerQuestionBLL();
        CollegeBLL _collegeBLL = new CollegeBLL();
        UserBLL _userBLL = new UserBLL();
        SiteConfigBLL _configBLL = new SiteConfigBLL();
        PhoneVerifyBLL _verifyBLL = new PhoneVerifyBLL();

        [OperationContract]
        [WebInvoke(UriTemplate = "phone", Method = "POST")]
        public ResponseResultData VolunteerBindByPhone(Stream stream)
        {
            ResponseResultData res = new ResponseResultData();
            try
            {
                VolunteerPhoneRequest requestData = new VolunteerPhoneRequest();
                HelperMethod.StreamToMethod(stream, requestData);
                // Text values go through SqlText before they are put into the filter, and the
                // newest record comes first. This first pass finds a volunteer with this phone
                // whose UserID is still '0', meaning the record is not yet bound to a user.
                List<VolunteerDto> volunteeres = _volunteerBLL.GetList(null, string.Format("Phone='{0}' and UserID='0'", SqlText(requestData.Phone)), "CreateDate DESC");
                if (volunteeres == null || volunteeres.Count == 0)
                {
                    // No unbound record exists, so a second lookup on the phone alone tells apart
                    // two cases: a record already bound to some user, or no volunteer with this
                    // phone at all. Both cases return an error status.
                    volunteeres = _volunteerBLL.GetList(null, string.Format("Phone='{0}'", SqlText(requestData.Phone)), "CreateDate DESC");
                    if (volunteeres != null && volunteeres.Count > 0)
                    {
                        res.status = "error";
                        res.message = "你已报名成功!";
                        return res;
                    }
                    else
                    {
                        res.status = "error";
                        res.message = "没有该志愿者信息";
                        return res;
                    }							
                }
                // The caller proves the phone is theirs with the code SendPhone sent to it.
                if (!_verifyBLL.UseCode(requestData.Phone, requestData.code))
                {
                    res.status = "error";
                    res.message = "验证码错误";
                    return res;
                }
                // When several unbound records share the phone, the newest one by CreateDate is
                // bound to the caller and marked as registered.
                VolunteerDto volmodel = volunteeres[0];	
                volmodel.UserID = requestData.userid;
                volmodel.IsRegister = 1;
                _volunteerBLL.Update(volmodel);
                res.status = "ok";
                res.message = "绑定成功!";
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_phone", E);
                // The response is rebuilt from scratch, so any field set before the exception does
                // not leak into the error reply.
                res = new ResponseResultData();
                res.status = "error";
                res.message = "提交数据失败,请稍后再试!";
            }
            return res;
        }

        [OperationContract]
        [WebInvoke(UriTemplate = "register", Method = "POST")]
        public ResponseResultData<VolunteerItem> RegisterVolunteer(Stream stream)
        {
            ResponseResultData<VolunteerItem> res = new ResponseResultData<VolunteerItem>();
            try
            {
                VolunteerRegRequest requestData = new VolunteerRegRequest();
                HelperMethod.StreamToMethod(stream, requestData);
                LoggerFactory.CreateLog().Perf(DateTime.Now, "VolunteerMothed_register" + requestData.userid + ";");

                // Site config record 1 supplies VolunteerYear, so every volunteer query below sees
                // only that year's records.
                var siteconfig = _configBLL.GetModel(1);

                // A record for this user in the current year whose Status is not '3' is reused, so
                // submitting again overwrites it rather than adding a second one. The isreg
                // endpoint uses the same filter.
                List<VolunteerDto> volunteeres = _volunteerBLL.GetList(null, string.Format("UserID='{0}' and Status <> '3' and Year='{1}'", SqlText(requestData.userid), siteconfig.VolunteerYear), "");
                VolunteerDto volmodel = new VolunteerDto();
                int volid = 0;
                if (volunteeres != null && volunteeres.Count > 0)
                {
                    volid = volunteeres[0].ID;
                    volmodel = volunteeres[0];
                }
                // The user and the college must both exist before anything is written. The school
                // name stored on the volunteer is taken from the college record, not from the
                // request.
                UserDto usermodel = _userBLL.GetModel(TypeConverter.StrToInt(requestData.userid));
                if (usermodel == null)
                {
                    res.status = "error";
                    res.message = "没有找到该用户!";
                    return res;
                }
                var college = _collegeBLL.GetModel(TypeConverter.StrToInt(requestData.collegeid));
                if (college == null)
                {
                    res.status = "error";
                    res.message = "没有找到该学校!";
                    return res;
                }

                volmodel.CardID = requestData.cardid;
                volmodel.CollegeArea = requestData.collegearea;
                volmodel.CollegeFaculty = requestData.faculty;
                volmodel.CollegeGrade = requestData.grade;
                volmodel.CollegeMajor = requestData.major;
                // Every submission, update included, resets CreateDate, Status, IsCaptain, Sex and
                // Remarks. For example, a reused record with IsCaptain 1 comes back with IsCaptain
                // 0 and Status 0.
                volmodel.CreateDate = DateTime.Now;
                volmodel.Email = requestData.email;
                volmodel.HighSchool = requestData.highschool;
                volmodel.IsAdjustment = 1;
                volmodel.IsApplyCaptain = TypeConverter.StrToInt(requestData.isapplycaptain);
                volmodel.IsCaptain = 0;
                volmodel.IsRegister = 1;
                volmodel.Name = requestData.name;
                volmodel.Phone = requestData.phone;
                volmodel.QQ = requestData.qq;
                volmodel.Remarks = "";
                volmodel.School = college.Name;
                volmodel.Sex = 0;
                volmodel.Status = 0;
                volmodel.StudentCode = requestData.studentcode;
                volmodel.TargetArea = requestData.area;
                volmodel.TargetCity = requestData.city;
                volmodel.TargetProvince = requestData.province;
                volmodel.UpdateDate = DateTime.Now;
                volmodel.UserID = TypeConverter.StrToInt(requestData.userid);
                volmodel.WeiXin = requestData.weixin;
                volmodel.Year = siteconfig.VolunteerYear;

                // volid stays 0 only when no reusable record was found. In that case Add's return
                // value becomes the id sent back. Otherwise the existing record's id is returned.
                if (volid == 0)
                {
                    volid = _volunteerBLL.Add(volmodel);
                }
                else
                {
                    _volunteerBLL.Update(volmodel);
                }

                res.status = "ok";
                res.message = "报名成功!";
                res.data = new VolunteerItem();
                res.data.volunteerid = volid;
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_register", E);
                res = new ResponseResultData<VolunteerItem>();
                res.status = "error";
                res.message = "报名失败,请稍后再试!";
            }
            return res;
        }

        [OperationContract]
        [WebInvoke(UriTemplate = "question", Method = "POST")]
        public ResponseResultData VolunteerQuestion(Stream stream)
        {
            ResponseResultData res = new ResponseResultData();
            try
            {
                //思考题
                VolunteerQuestionRequest requestData = new VolunteerQuestionRequest();
                HelperMethod.StreamToMethod(stream, requestData);
                // The question field holds a JSON array of answers, deserialized separately from
                // the outer body. Malformed JSON throws and ends in the catch.
                List<QuestionAnswer> qaList = JsonConvert.DeserializeObject<List<QuestionAnswer>>(requestData.question);
                // An empty or null list returns before the delete, so answers already stored for
                // the volunteer are kept.
                if (qaList == null || qaList.Count == 0)
                {
                    res.status = "error";
                    res.message = "提交的题目列表不能为空";
                    return res;
                }
                //先物理删掉原先的
                _volunteerQuestionBLL.DeleteByVolId(requestData.volunteerid);
                foreach (QuestionAnswer qa in qaList)
                {
                    VolunteerQuestionDto model = new VolunteerQuestionDto();
                    model.Answer = qa.answer;
                    model.Question = qa.question;
                    model.QuestionID = qa.id;
                    model.VolunteerID = requestData.volunteerid;
                    _volunteerQuestionBLL.Add(model);
                }
                res.status = "ok";
                res.message = "提交成功!";
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_question", E);
                res = new ResponseResultData();
                res.status = "error";
                res.message = "提交数据失败,请稍后再试!";
            }
            return res;
        }

        [OperationContract]
        [WebInvoke(UriTemplate = "isreg", Method = "POST")]
        public ResponseResultData<ResponseIntItem> Register(Stream stream)
        {
            ResponseResultData<ResponseIntItem> res = new ResponseResultData<ResponseIntItem>();
            try
            {
                UserRequest requestData = new UserRequest();
                HelperMethod.StreamToMethod(stream, requestData);

                // The reply is filled in as "ok" with results 0 up front. Only a matching record
                // changes it to 1. The filter equals the one in RegisterVolunteer, so 1 means a
                // register call would update rather than add.
                res.status = "ok";
                res.message = "获取数据成功";
                res.data = new ResponseIntItem();
                res.data.results = 0;

                var siteconfig = _configBLL.GetModel(1);

                List<VolunteerDto> volunteeres = _volunteerBLL.GetList(null, string.Format("UserID='{0}' and Status <> '3' and Year='{1}'", SqlText(requestData.userid), siteconfig.VolunteerYear), "");
                if (volunteeres != null && volunteeres.Count > 0)
                {
                    res.data.results = 1;
                }
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_isreg", E);
                res = new ResponseResultData<ResponseIntItem>();
                res.status = "error";
                res.message = "报名失败,请稍后再试!";
            }
            return res;
        }

        [OperationContract]
        [WebInvoke(UriTemplate = "teammate", Method = "POST")]
        public ResponseResultList<TeammateItem> Teammate(Stream stream)
        {
            ResponseResultList<TeammateItem> res = new ResponseResultList<TeammateItem>();
            try
            {
                UserRequest requestData = new UserRequest();
                HelperMethod.StreamToMethod(stream, requestData);
                var siteconfig = _configBLL.GetModel(1);

                // Only records with Status '1' count here. The caller's newest such record for the
                // year is the reference whose school and target area define the team.
                List<VolunteerDto> volunteeres = _volunteerBLL.GetList(null, string.Format("UserID='{0}' and Status = '1' and Year='{1}'", SqlText(requestData.userid), siteconfig.VolunteerYear), "CreateDate DESC");
                res.data = new ResponseResults<TeammateItem>();
                res.data.results = new List<TeammateItem>();
                if (volunteeres != null && volunteeres.Count > 0)
                {
                    VolunteerDto captain = volunteeres[0];					
					res.status = "ok";
					res.message = "获取数据成功";
                    // Teammates are all Status '1' volunteers of the same year who share the
                    // reference record's school, target province, city, area and high school. The
                    // caller's own record matches too, so the list includes the caller.
                    List<VolunteerDto> list = _volunteerBLL.GetList(null, string.Format("Status='1' and Year='{0}' and School='{1}' and TargetProvince='{2}' and TargetCity='{3}' and TargetArea='{4}' and HighSchool='{5}'", captain.Year, SqlText(captain.School), SqlText(captain.TargetProvince), SqlText(captain.TargetCity), SqlText(captain.TargetArea), SqlText(captain.HighSchool)), "");
                    if (list != null && list.Count > 0)
                    {
						foreach (VolunteerDto volitem in list)
                        {
                            UserDto userdto = _userBLL.GetModel(volitem.UserID);
                            TeammateItem teammateItem = new TeammateItem();
                            // A volunteer whose user record is missing still appears, with an
                            // empty logo.
                            teammateItem.logo = userdto == null ? "" : userdto.Logo;
                            teammateItem.name = volitem.Name;
                            teammateItem.isCaptain = volitem.IsCaptain;
                            teammateItem.weixin = volitem.WeiXin;
                            teammateItem.phone = volitem.Phone;
							teammateItem.cardstr = "队员";
                            // The card label switches from the member text to the captain text
                            // only when IsCaptain is exactly 1.
                            if (volitem.IsCaptain == 1) teammateItem.cardstr = "队长";
							teammateItem.status = volitem.Status;
                            res.data.results.Add(teammateItem);
                        }
                    }
                    else
                    {
                        res.status = "ok";
                        res.message = "您没有队友信息";
					}
                }
                else
                {
                    res.status = "ok";
                    res.message = "您没有队友信息";
                }
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_teammate", E);
                res = new ResponseResultList<TeammateItem>();
                res.status = "error";
                res.message = "获取数据失败,请稍后再试!";
            }
            return res;
        }

        [OperationContract]
        [WebInvoke(UriTemplate = "team", Method = "POST")]
        public ResponseResultList<TeamItem> TeamList(Stream stream)
        {
            ResponseResultList<TeamItem> res = new ResponseResultList<TeamItem>();
            try
            {
                TeamRequest requestData = new TeamRequest();
                HelperMethod.StreamToMethod(stream, requestData);

                var siteconfig = _configBLL.GetModel(1);
                
				// The same lookup as Teammate finds the caller's newest record with Status '1' for
				// the year.
				List<VolunteerDto> volunteeres = _volunteerBLL.GetList(null, string.Format("UserID='{0}' and Status = '1' and Year='{1}'", SqlText(requestData.userid), siteconfig.VolunteerYear), "CreateDate DESC");
				res.data = new ResponseResults<TeamItem>();
                res.data.results = new List<TeamItem>();
                if (volunteeres != null && volunteeres.Count > 0)
                {
                    VolunteerDto captain = volunteeres[0];
					// Only a captain may search. Any other value of IsCaptain returns an error
					// status with no results.
					if (captain.IsCaptain == 1)
                    {
						res.status = "ok";
						res.message = "获取数据成功";
                        // Unlike Teammate, the area and high school come from the request, while
                        // the year comes from the caller's record. The filter keeps only captains,
                        // so the result lists the teams in that area.
                        List<VolunteerDto> list = _volunteerBLL.GetList(null, string.Format("Status = '1' and Year='{0}' and IsCaptain='1' and TargetProvince='{1}' and TargetCity='{2}' and TargetArea='{3}' and HighSchool='{4}'", captain.Year, SqlText(requestData.province), SqlText(requestData.city), SqlText(requestData.area), SqlText(requestData.highschool)), "");
                        if (list != null && list.Count > 0)
                        {
							foreach (VolunteerDto volitem in list)
                            {
                                UserDto userdto = _userBLL.GetModel(volitem.UserID);
                                TeamItem teamItem = new TeamItem();
                                teamItem.logo = userdto == null ? "" : userdto.Logo;
                                teamItem.name = volitem.Name;
                                teamItem.weixin = volitem.WeiXin;
                                teamItem.phone = volitem.Phone;
                                teamItem.cardstr = "队员";
                                if (volitem.IsCaptain == 1) teamItem.cardstr = "队长";
                                teamItem.schoolname = volitem.School;
                                res.data.results.Add(teamItem);
                            }
                        }
                        else
                        {
                            res.status = "ok";
                            res.message = "您没有队友信息";
                        }
					}
					else
                    {
                        res.status = "error";
                        res.message = "您没有查询权限";
					}
                }
                else
                {
                    res.status = "ok";
                    res.message = "您没有队友信息";
                }
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_team", E);
                res = new ResponseResultList<TeamItem>();
                res.status = "error";
                res.message = "获取数据失败,请稍后再试!";
            }
            return res;
        }

		[OperationContract]
		[WebInvoke(UriTemplate = "mycode", Method = "POST")]
        public ResponseResultData<ResponseItem> MyCode(Stream stream)
        {
            ResponseResultData<ResponseItem> res = new ResponseResultData<ResponseItem>();
            try
            {
                UserRequest requestData = new UserRequest();
                HelperMethod.StreamToMethod(stream, requestData);
                UserDto userdto = _userBLL.GetModel(requestData.userid);

				res.status = "ok";
				res.message = "获取数据成功!";
                res.data = new ResponseItem();
				if(userdto != null)
                {
					// The image is cached per user id under the application base directory. For
					// example, user 42 maps to Upload/img/MyCode/wxcode42.PNG, and the link below
					// is built from the same folder and file name.
					string folderpath = "/Upload/img/MyCode/";
					string path = AppDomain.CurrentDomain.BaseDirectory + folderpath + "wxcode" + userdto.ID.ToString() + ".PNG";
					// The WeChat service is called only when the file is absent. Later calls reuse
					// the saved image.
					if (!System.IO.File.Exists(path))
                    {
						CreateCodePicture(userdto.ID.ToString(), path);
                    }
					// No image when the WeChat service failed: that is an error, not a link.
					if (!System.IO.File.Exists(path))
					{
						res.status = "error";
						res.message = "获取数据失败,请稍后再试!";
						return res;
					}
					res.data.results = "http://signup.example" + folderpath + "wxcode" + userdto.ID.ToString() + ".PNG";
                }
				else
                {
                    res.status = "ok";
                    res.message = "没有找到您的信息";
                }
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_teammate", E);
                res = new ResponseResultData<ResponseItem>();
                res.status = "error";
                res.message = "获取数据失败,请稍后再试!";
            }
            return res;
        }

		[OperationContract]
		[WebInvoke(UriTemplate = "dividelist", Method = "POST")]
        public ResponseResultData<DivideCash> GetDivideList(Stream stream)
        {
            ResponseResultData<DivideCash> res = new ResponseResultData<DivideCash>();
            try
            {
                UserRequest requestData = new UserRequest();
                HelperMethod.StreamToMethod(stream, requestData);

                // The outgoing HTTP status is set to OK explicitly. Failure is reported only
                // through the status field of the body.
                var ctx = WebOperationContext.Current;
                ctx.OutgoingResponse.StatusCode = HttpStatusCode.OK;

				res.data = new DivideCash();
                // A missing user makes the next line throw. The catch then answers with an error
                // instead of a zero balance.
                var model = _userBLL.GetModel(requestData.userid);
                // A null DivideMoney is reported as 0.
                res.data.money = model.DivideMoney ?? 0M;
                res.data.desc = "最低提现额度为100元";
                res.data.results = new List<DivideCashItem>();
                res.data.results.Add(new DivideCashItem { id = 1, money = 100, desc = "100元" });
                res.data.results.Add(new DivideCashItem { id = 3, money = 200, desc = "200元" });
                res.data.results.Add(new DivideCashItem { id = 4, money = 300, desc = "300元" });
                res.data.results.Add(new DivideCashItem { id = 5, money = 500, desc = "500元" });
                res.data.results.Add(new DivideCashItem { id = 6, money = 1000, desc = "1000元" });

                res.status = "ok";
                res.message = "获取成功!";
            }
            catch (Exception E)
            {
                LoggerFactory.CreateLog().Error("VolunteerMothed_dividelist", E);
                res = new ResponseResultData<DivideCash>();
                res.status = "error";
                res.message = "获取数据失败,请稍后!";
            }
            return res;
        }

        /// <summary>
        /// 小程序创建二维码
        /// </summary>
        public static void CreateCodePicture(string usercode, string path)
        {
            // The app id and secret are read from appSettings and sent as query parameters to
            // obtain an access token.
            string appId = ConfigurationSettings.AppSettings["XCXAPPIDTwo"];
            string secret = ConfigurationSettings.AppSettings["XCXAppSecretTwo"];
            string tokenUrl = "https://api.weixin.qq.com/cgi-bin/token?grant_type=client_credential&appid=" + appId + "&secret=" + secret;
            // A null response means the request failed with no HTTP reply. The method then returns
            // without writing a file, and MyCode reports the error.
            var tokenResult = CreatePostHttpResponse("GET", tokenUrl, null, null, Encoding.GetEncoding("utf-8"));
            if (tokenResult != null)
            {
                var tokenStream = tokenResult.GetResponseStream();
                StreamReader sr = new StreamReader(tokenStream);
                var tokenstr = sr.ReadToEnd();
                tokenResult.Close();

                WXAccessTokenItem tokenitem = JsonConvert.DeserializeObject<WXAccessTokenItem>(tokenstr);
                // A non-empty errcode in the token JSON means no token was issued. It is logged at
                // debug level, and no image is requested.
                if(!string.IsNullOrWhiteSpace(tokenitem.errcode))
                {
                    LoggerFactory.CreateLog().Debug(string.Format("wxtoken:errcode={0}，errmsg={1}", tokenitem.errcode, tokenitem.errmsg));
                }
                else
                {
                    string token = tokenitem.access_token;

                    var parameters = new Dictionary<string, object>();
                    // The parameters are serialized as a JSON object, for example
                    // {"scene":"42","width":150,"is_hyaline":true}. The scene carries the user id
                    // given by the caller.
                    parameters.Add("scene", usercode);
                    parameters.Add("width", 150);
                    parameters.Add("is_hyaline", true);
                    var codeurl = "https://api.weixin.qq.com/wxa/getwxacodeunlimit?access_token=" + token;
                    var result = CreatePostHttpResponse("POST", codeurl, parameters, null, Encoding.GetEncoding("utf-8"));
                    if (result != null)
                    {
                        // Because CreatePostHttpResponse hands back error responses instead of
                        // throwing, a non-OK status arrives here. Its body is read only for
                        // logging, and no file is written.
                        if (result.StatusCode != HttpStatusCode.OK)
                        {
                            var errorStream = result.GetResponseStream();
                            StreamReader srerror = new StreamReader(errorStream);
                            var resultstr = srerror.ReadToEnd();
                            result.Close();
                            LoggerFactory.CreateLog().Debug(string.Format("wxcodepicture:result={0}", resultstr));
                            return;
                        }
                        var resultStream = result.GetResponseStream();
                        // An OK response body is the image itself, so it is copied byte by byte
                        // and saved at the path MyCode checks.
                        byte[] bytes = StreamToBytes(resultStream);
                        result.Close();

                        File.WriteAllBytes(path, bytes);
                    }
                }
            }
        }

        #region 二维码
        /// <summary>
        /// Bytes are read one at a time until ReadByte returns -1 at the end of the stream. For a
        /// 3-byte stream that is four calls, and the result is a 3-element array.
        /// </summary>
        public static byte[] StreamToBytes(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            int temp = stream.ReadByte();
            while (temp != -1)
            {
                bytes.Add((byte)temp);
                temp = stream.ReadByte();
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// The method returns the raw response for the caller to read and close. Error statuses
        /// that carry a response are returned the same way. Any other failure is logged and gives
        /// null, so callers must check for null before using the result.
        /// </summary>
        public static HttpWebResponse CreatePostHttpResponse(string Method, string url, IDictionary<string, object> parameters, string authorization, Encoding charset, bool IsImg = false)
        {
            try
            {
                //创建请求对象
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                // The timeout is in milliseconds, so 60000 allows each request 60 seconds.
                request.Timeout = 60000;
                request.Method = Method;
                request.ContentType = "application/json;charset=UTF-8";
                if (!string.IsNullOrWhiteSpace(authorization))
                {
                    request.Headers.Add("Authorization", authorization);
                }
                //构造请求内容
                if (parameters != null && parameters.Count > 0)
                {
                    byte[] data = charset.GetBytes(JsonConvert.SerializeObject(parameters));
                    request.ContentLength = data.Length;
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(data, 0, data.Length);
                    }
                }
                return request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // An error status: its response, so the caller reads and logs the body.
                return ex.Response as HttpWebResponse;
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CreatePostHttpResponse", ex);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// The value is converted with Convert.ToString, and each single quote is doubled so it
        /// fits inside the quoted literals of the filters. For example, O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
