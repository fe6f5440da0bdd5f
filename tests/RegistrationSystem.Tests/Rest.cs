/*
 * Sends JSON to the site's /REST/ services and parses each reply as a JSON object. It also inserts
 * the college, user and volunteer rows those services read, returning each new row's ID through
 * Site.Insert. Every call blocks on .Result, so the tests stay synchronous.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RegistrationSystem.Tests
{
    /// <summary>
    /// Calls the REST services as the mini-program does, and makes the rows they read.
    /// </summary>
    public static class Rest
    {
        private static readonly HttpClient Http = new HttpClient();

        public static JObject Post(string path, object body = null)
        {
            // A null body is sent as empty content, not as the JSON text null.
            var content = new StringContent(body == null ? "" : JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            return JObject.Parse(Http.PostAsync(Site.Url + "/REST/" + path, content).Result.Content.ReadAsStringAsync().Result);
        }

        public static JObject Get(string path)
        {
            return JObject.Parse(Http.GetStringAsync(Site.Url + "/REST/" + path).Result);
        }

        public static int College(string name, int status = 1, int registerStatus = 1)
        {
            // The WeiXin column is built in SQL by joining 'wx_' to the name with ||, and
            // Site.Insert appends RETURNING ID to yield the new key.
            int id = Site.Insert("INSERT INTO edu_College (Name, Status, WeiXin, EwmImg, WeiXinUrl) VALUES (@p0, @p1, 'wx_' || @p0, 'ewm.png', 'http://mp.example/a')", name, status);
            // Every flag of the register-info row is fixed here; only its Status comes from the
            // caller.
            Site.Insert("INSERT INTO edu_CollegeRegisterInfo (CollegeID, Name, StudentCode, Phone, QQ, WeiXin, Email, CardID, Area, HighSchool, Captain, Status) VALUES (@p0, 1, 0, 1, 0, 1, 0, 1, 1, 1, 0, @p1)", id, registerStatus);
            return id;
        }

        public static int User(decimal? divideMoney = null)
        {
            // A null divideMoney becomes DBNull so the parameter goes to the database as NULL, and
            // each call gets a fresh login name.
            return Site.Insert("INSERT INTO mem_User (LoginName, Logo, Status, CollegeId, DivideMoney) VALUES (@p0, 'logo.png', 1, 0, @p1)", Site.Unique("wx"), (object)divideMoney ?? System.DBNull.Value);
        }

        /// <summary>
        /// A volunteer of the site's year for the school and target high school.
        /// </summary>
        public static int Volunteer(int userId, string school, string highSchool, int status, int isCaptain, string phone = "")
        {
            // Year 2026 and the 江苏/南京/鼓楼 target are fixed, so rows made for one high school share
            // them.
            return Site.Insert("INSERT INTO mem_Volunteer (UserID, Year, School, Name, Phone, WeiXin, TargetProvince, TargetCity, TargetArea, HighSchool, IsCaptain, Status, CreateDate) VALUES (@p0, 2026, @p1, @p2, @p3, 'wx', '江苏', '南京', '鼓楼', @p4, @p5, @p6, now())",
                userId, school, Site.Unique("人"), phone, highSchool, isCaptain, status);
        }
    }
}
