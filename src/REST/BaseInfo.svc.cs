/*
 * Exposes read-only WCF REST endpoints that supply a registration client with reference data:
 * colleges, a college's campuses, grades, faculties with their majors, registration questions,
 * registration form settings, high schools, and a province/city/area tree. Each POST endpoint
 * passes the request body stream and an empty request object to HelperMethod.StreamToMethod, then
 * uses the request's fields to build a SQL filter string for a BLL GetList or GetModel call. It
 * maps each returned DTO onto a small response item. Every endpoint returns an envelope whose
 * status is "ok" or "error" with a message, and never lets an exception escape. Errors are logged
 * under a key naming the endpoint, and a fresh error envelope with no data replaces any partly
 * built one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;
using Web.Framework;
using Commons.BLL;
using Commons.DAL;
using Commons.Model;
using Wshelper;
using Wshelper.Logging;
using System.Web;
using RegistrationSystem.REST.Common;
using RegistrationSystem.REST.ErrorHandlers;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Data;
using Web.Framework.Html;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using System.ServiceModel.Activation;
using NPOI.SS.Util;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Net.Cache;

namespace RegistrationSystem.REST
{
    /// <summary>
    /// With InstanceContextMode.PerCall, WCF builds a new instance for each request, so the BLL
    /// fields below are created per call and hold nothing shared between requests.
    /// </summary>
    [ApplicationErrorHandler]
    [ServiceContract]
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class CollegeBaseInfo
    {
        #region 字段、属性
        /// <summary>
        /// One BLL object per table the endpoints read; each one is used only through GetList or
        /// GetModel-style lookups in this class.
        /// </summary>
        private CollegeBLL _collegeBLL = new CollegeBLL();
        private CollegeAreaBLL _collegeAreaBLL = new CollegeAreaBLL();
        private CollegeFacultyBLL _collegeFacultyBLL = new CollegeFacultyBLL();
        private CollegeGradeBLL _collegeGradeBLL = new CollegeGradeBLL();
        private CollegeMajorBLL _collegeMajorBLL = new CollegeMajorBLL();
        private CollegeRegisterInfoBLL _collegeRegisterInfoBLL = new CollegeRegisterInfoBLL();
        private CollegeRegisterQuestionBLL _collegeRegisterQuestionBLL = new CollegeRegisterQuestionBLL();
        private HighSchoolBLL _highSchoolBLL = new HighSchoolBLL();
        #endregion

        #region 学校基本信息
        /// <summary>
        /// GET collegelist: lists colleges whose own Status is '1' and whose ID appears among
        /// CollegeRegisterInfo rows that also have Status '1'.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "collegelist")]
        public ResponseResultList<CollegeNameItem> GetCollegeName()
        {
            ResponseResultList<CollegeNameItem> resultList = new ResponseResultList<CollegeNameItem>();
            try
            {
                // The subquery keeps only colleges that have an active registration-info row, so
                // an active college with no active registration settings is left out. The empty
                // third argument passes no sort order.
                List<CollegeDto> list = _collegeBLL.GetList(null, "Status='1' and ID in (select CollegeID from dbo.edu_CollegeRegisterInfo where Status='1')", "");
                // The data container and the status are set before the loop, so an empty query
                // result still returns "ok" with an empty results list rather than null data.
                resultList.data = new ResponseResults<CollegeNameItem>();
                resultList.data.results = new List<CollegeNameItem>();
                resultList.status = "ok";
                resultList.message = "获取成功!";

                foreach (var item in list)
                {
                    CollegeNameItem mItem = new CollegeNameItem();
                    mItem.id = item.ID;
                    mItem.name = item.Name;
                    resultList.data.results.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_collegelist", ex);
                // The envelope is rebuilt instead of only changing status, so a failure partway
                // through the loop returns no half-filled results; the client sees data as absent.
                resultList = new ResponseResultList<CollegeNameItem>();
                resultList.status = "error";
                resultList.message = "获取数据失败,请稍后再试!";
            }

            return resultList;
        }

        /// <summary>
        /// POST collegewechat: looks up one college by request.collegeid and returns its WeChat
        /// account name, link and image. A missing college gives status "error" with data left
        /// unset.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "collegewechat", Method = "POST")]
        public ResponseResultData<CollegeWeChatItem> GetCollegeWeChat(Stream stream)
        {
            ResponseResultData<CollegeWeChatItem> resultData = new ResponseResultData<CollegeWeChatItem>();
            try
            {
                CollegeInfoRequest request = new CollegeInfoRequest();
                HelperMethod.StreamToMethod<CollegeInfoRequest>(stream, request);

                CollegeDto college = _collegeBLL.GetModel(request.collegeid);
                if (college != null)
                {
                    resultData.status = "ok";
                    resultData.message = "获取成功!";
                    resultData.data = new CollegeWeChatItem();
                    resultData.data.name = college.Name;
                    resultData.data.weixin = college.WeiXin;
                    // The stored EwmImg value goes through WebUrls.ShowPicture with the "EWM"
                    // category to produce the value clients receive, instead of the raw stored
                    // field.
                    resultData.data.wechatimg = WebUrls.Instance().ShowPicture("EWM", college.EwmImg);
                    resultData.data.wechaturl = college.WeiXinUrl;
                }
                else
                {
                    resultData.status = "error";
                    resultData.message = "没有该学校";
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_collegewechat", ex);
                resultData = new ResponseResultData<CollegeWeChatItem>();
                resultData.status = "error";
                resultData.message = "获取数据失败,请稍后再试!";
            }

            return resultData;
        }

        /// <summary>
        /// POST collegearea: returns the campuses of one college, newest ID first, and always
        /// returns at least one entry.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "collegearea", Method = "POST")]
        public ResponseResultList<CollegeNameItem> GetCollegeArea(Stream stream)
        {
            ResponseResultList<CollegeNameItem> resultList = new ResponseResultList<CollegeNameItem>();
            try
            {
                CollegeInfoRequest request = new CollegeInfoRequest();
                HelperMethod.StreamToMethod<CollegeInfoRequest>(stream, request);

                // request.collegeid is formatted straight into the quoted filter, e.g. collegeid
                // 12 gives CollegeID='12'.
                List<CollegeAreaDto> list = _collegeAreaBLL.GetList(null, string.Format("CollegeID='{0}'", request.collegeid), "ID DESC");
                resultList.data = new ResponseResults<CollegeNameItem>();
                resultList.data.results = new List<CollegeNameItem>();
                resultList.status = "ok";
                resultList.message = "获取成功!";

                foreach (var item in list)
                {
                    CollegeNameItem mItem = new CollegeNameItem();
                    mItem.id = item.ID;
                    mItem.name = item.CollegeAreaName;
                    resultList.data.results.Add(mItem);
                }

                // Example: a college with no campus rows yields one item, id 0, carrying the
                // default campus name, so clients always have a campus to pick. A client sending
                // back area id 0 means that default and not a stored campus row.
                if (list == null || list.Count == 0) //如果学校无校区，则默认为校本部！
                {
                    CollegeNameItem mItem = new CollegeNameItem();
                    mItem.id = 0;
                    mItem.name = "校本部";
                    resultList.data.results.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_collegearea", ex);
                resultList = new ResponseResultList<CollegeNameItem>();
                resultList.status = "error";
                resultList.message = "获取数据失败,请稍后再试!";
            }

            return resultList;
        }

        /// <summary>
        /// POST collegegrade: returns the grade entries configured for one college, mapping each
        /// row's Grade text to name and its row ID to id.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "collegegrade", Method = "POST")]
        public ResponseResultList<CollegeNameItem> GetCollegeGrade(Stream stream)
        {
            ResponseResultList<CollegeNameItem> resultList = new ResponseResultList<CollegeNameItem>();
            try
            {
                CollegeInfoRequest request = new CollegeInfoRequest();
                HelperMethod.StreamToMethod<CollegeInfoRequest>(stream, request);

                // Sorted by the Grade column descending; the ordering is whatever the database
                // gives for that column's type, so text grades sort as strings.
                List<CollegeGradeDto> list = _collegeGradeBLL.GetList(null, string.Format("CollegeID='{0}'", request.collegeid), "Grade desc");
                resultList.data = new ResponseResults<CollegeNameItem>();
                resultList.data.results = new List<CollegeNameItem>();
                resultList.status = "ok";
                resultList.message = "获取成功!";

                foreach (var item in list)
                {
                    CollegeNameItem mItem = new CollegeNameItem();
                    mItem.id = item.ID;
                    mItem.name = item.Grade;
                    resultList.data.results.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_collegegrade", ex);
                resultList = new ResponseResultList<CollegeNameItem>();
                resultList.status = "error";
                resultList.message = "获取数据失败,请稍后再试!";
            }

            return resultList;
        }

        /// <summary>
        /// POST collegemajor: returns a two-level tree, the faculties of a college, each with its
        /// majors nested under it.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "collegemajor", Method = "POST")]
        public ResponseResultList<CollegeFacultyItem> GetCollegeMajor(Stream stream)
        {
            ResponseResultList<CollegeFacultyItem> resultList = new ResponseResultList<CollegeFacultyItem>();
            try
            {
                CollegeInfoRequest request = new CollegeInfoRequest();
                HelperMethod.StreamToMethod<CollegeInfoRequest>(stream, request);

                List<CollegeFacultyDto> list = _collegeFacultyBLL.GetList(null, string.Format("CollegeID='{0}'", request.collegeid), "ID DESC");
                resultList.data = new ResponseResults<CollegeFacultyItem>();
                resultList.data.results = new List<CollegeFacultyItem>();
                resultList.status = "ok";
                resultList.message = "获取成功!";

                foreach (var item in list)
                {
                    CollegeFacultyItem mItem = new CollegeFacultyItem();
                    mItem.id = item.ID;
                    mItem.name = item.CollegeFacultyName;
                    mItem.majorlist = new List<CollegeMajorItem>();
                    // One extra query runs per faculty, keyed by that faculty's ID. A college with
                    // 5 faculties costs 1 + 5 = 6 database calls, and a faculty without majors
                    // gets an empty majorlist, not null.
                    List<CollegeMajorDto> majorlist = _collegeMajorBLL.GetList(null, string.Format("CollegeFacultyID='{0}'", item.ID), "ID DESC");
                    foreach (var itemMajor in majorlist)
                    {
                        CollegeMajorItem citem = new CollegeMajorItem();
                        citem.majorid = itemMajor.ID;
                        citem.majorname = itemMajor.MajorName;
                        mItem.majorlist.Add(citem);
                    }
                    resultList.data.results.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_collegemajor", ex);
                resultList = new ResponseResultList<CollegeFacultyItem>();
                resultList.status = "error";
                resultList.message = "获取数据失败,请稍后再试!";
            }

            return resultList;
        }

        /// <summary>
        /// POST collegequestion: returns the registration questions of one college in ascending ID
        /// order, so clients show them in the order they were stored.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "collegequestion", Method = "POST")]
        public ResponseResultList<CollegeQuestionItem> GetCollegeQuestion(Stream stream)
        {
            ResponseResultList<CollegeQuestionItem> resultList = new ResponseResultList<CollegeQuestionItem>();
            try
            {
                CollegeInfoRequest request = new CollegeInfoRequest();
                HelperMethod.StreamToMethod<CollegeInfoRequest>(stream, request);
 
                List<CollegeRegisterQuestionDto> list = _collegeRegisterQuestionBLL.GetList(null, string.Format("CollegeID='{0}'", request.collegeid), "ID ASC");
                resultList.data = new ResponseResults<CollegeQuestionItem>();
                resultList.data.results = new List<CollegeQuestionItem>();
                resultList.status = "ok";
                resultList.message = "获取成功!";

                foreach (var item in list)
                {
                    CollegeQuestionItem mItem = new CollegeQuestionItem();
                    mItem.id = item.ID;
                    mItem.question = item.Question;
                    resultList.data.results.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_collegequestion", ex);
                resultList = new ResponseResultList<CollegeQuestionItem>();
                resultList.status = "error";
                resultList.message = "获取数据失败,请稍后再试!";
            }

            return resultList;
        }

        /// <summary>
        /// POST collegeinfo: returns a college's registration form settings, one flag or value per
        /// form field such as phone, QQ or ID card, read from its CollegeRegisterInfo row.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "collegeinfo", Method = "POST")]
        public ResponseResultData<CollegeRegisterInfoItem> GetCollegeInfo(Stream stream)
        {
            ResponseResultData<CollegeRegisterInfoItem> resultData = new ResponseResultData<CollegeRegisterInfoItem>();
            try
            {
                CollegeInfoRequest request = new CollegeInfoRequest();
                HelperMethod.StreamToMethod<CollegeInfoRequest>(stream, request);

                // Looked up by college ID, not by the registration row's own ID; a college without
                // such a row goes to the "error" branch.
                CollegeRegisterInfoDto college = _collegeRegisterInfoBLL.GetModelByCollegeId(request.collegeid);
                if (college != null)
                {
                    resultData.status = "ok";
                    resultData.message = "获取成功!";
                    resultData.data = new CollegeRegisterInfoItem();
                    resultData.data.name = college.Name;
                    resultData.data.studentcode = college.StudentCode;
                    resultData.data.phone = college.Phone;
                    resultData.data.qq = college.QQ;
                    resultData.data.weixin = college.WeiXin;
                    resultData.data.email = college.Email;
                    resultData.data.cardid = college.CardID;
                    resultData.data.area = college.Area;
                    resultData.data.highschool = college.HighSchool;
                    resultData.data.captain = college.Captain;
                }
                else
                {
                    resultData.status = "error";
                    resultData.message = "没有该学校数据";
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_collegeinfo", ex);
                resultData = new ResponseResultData<CollegeRegisterInfoItem>();
                resultData.status = "error";
                // The catch message here differs from the other endpoints' shared failure text, so
                // clients of this endpoint see their own wording on failure.
                resultData.message = "报名失败,请稍后再试!";
            }

            return resultData;
        }

        /// <summary>
        /// POST highschool: lists high schools that match the given province, city and area
        /// exactly, newest ID first.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "highschool", Method = "POST")]
        public ResponseResultList<CollegeNameItem> GetHighSchool(Stream stream)
        {
            ResponseResultList<CollegeNameItem> resultList = new ResponseResultList<CollegeNameItem>();
            try
            {
                HighSchoolRequest request = new HighSchoolRequest();
                HelperMethod.StreamToMethod<HighSchoolRequest>(stream, request);

                // All three parts must match, since they are joined with AND. Each value goes
                // through EscapeSql first, so a quote inside a place name stays part of the quoted
                // literal.
                List<HighSchoolDto> list = _highSchoolBLL.GetList(null, string.Format("Province='{0}' and City='{1}' and Area='{2}'", EscapeSql(request.province), EscapeSql(request.city), EscapeSql(request.area)), "ID DESC");
                resultList.data = new ResponseResults<CollegeNameItem>();
                resultList.data.results = new List<CollegeNameItem>();
                resultList.status = "ok";
                resultList.message = "获取成功!";

                foreach (var item in list)
                {
                    CollegeNameItem mItem = new CollegeNameItem();
                    mItem.id = item.ID;
                    mItem.name = item.SchoolName;
                    resultList.data.results.Add(mItem);
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_highschool", ex);
                resultList = new ResponseResultList<CollegeNameItem>();
                resultList.status = "error";
                resultList.message = "获取数据失败,请稍后再试!";
            }

            return resultList;
        }

        /// <summary>
        /// GET provincelist: builds a province → city → area tree from the distinct location values
        /// in edu_HighSchool, to feed the cascading pickers used before calling highschool.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "provincelist")]
        public ResponseResultList<ProvinceItem> GetProvinceList()
        {
            ResponseResultList<ProvinceItem> resultList = new ResponseResultList<ProvinceItem>();
            try
            {
                // The result of this college query is assigned but never read; the tree below
                // comes from edu_HighSchool only.
                List<CollegeDto> list = _collegeBLL.GetList(null, "Status='1' and ID in (select CollegeID from dbo.edu_CollegeRegisterInfo where Status='1')", "");
                resultList.data = new ResponseResults<ProvinceItem>();
                resultList.data.results = new List<ProvinceItem>();

                string sql = "select distinct Province from edu_HighSchool";
                // Tables[0] is the single result set of the DISTINCT query; each row holds one
                // province name.
                DataTable dataTable_Province = DbHelper.ExecuteDataset(sql).Tables[0];

                foreach (DataRow dataRow_Province in dataTable_Province.Rows)
                {
                    ProvinceItem mItem = new ProvinceItem();
                    mItem.name = dataRow_Province["Province"].ToString();
                    mItem.city = new List<CityItem>();
                    // The province read back from the database is escaped again before being put
                    // inside quotes, so a stored name containing a quote still forms a valid
                    // literal.
                    string citySql = string.Format("select distinct City from edu_HighSchool where Province='{0}'", EscapeSql(mItem.name));
                    DataTable dataTable_City = DbHelper.ExecuteDataset(citySql).Tables[0];
                    foreach (DataRow dataRow_City in dataTable_City.Rows)
                    {
                        CityItem cityItem = new CityItem();
                        cityItem.name = dataRow_City["City"].ToString();
                        cityItem.area = new List<string>();
                        // One query runs per province and one per city. Example: 2 provinces with
                        // 3 cities each cost 1 + 2 + 6 = 9 queries per request, so the cost grows
                        // with the number of distinct cities.
                        string areaSql = string.Format("select distinct Area from edu_HighSchool where Province='{0}' and City='{1}'", EscapeSql(mItem.name), EscapeSql(cityItem.name));
                        DataTable dataTable_Area = DbHelper.ExecuteDataset(areaSql).Tables[0];
                        foreach (DataRow dataRow_Area in dataTable_Area.Rows)
                        {
                            cityItem.area.Add(dataRow_Area["Area"].ToString());
                        }
                        mItem.city.Add(cityItem);
                    }
                    resultList.data.results.Add(mItem);
                }
                // Status is set only after the whole tree is built; any failing query jumps to the
                // catch and returns an error with no partial tree.
                resultList.status = "ok";
                resultList.message = "获取成功!";
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().Error("CollegeBaseInfo_provincelist", ex);
                resultList = new ResponseResultList<ProvinceItem>();
                resultList.status = "error";
                resultList.message = "获取数据失败,请稍后再试!";
            }

            return resultList;
        }
        #endregion

        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null input returns null, which string.Format then writes as nothing,
        /// giving ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
