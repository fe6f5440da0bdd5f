/*
 * Drives the VolunteerMothed REST service, seeding rows with Rest and checking each call's effect
 * with Site. The calls cover register and isreg, question answers, and binding by phone after a
 * code from SendPhone. They also cover the teammate and team lists, the user's code image and the
 * divide list. Replies carry status, message and data fields.
 */
using System.Linq;
using Xunit;

namespace RegistrationSystem.Tests
{
    public class VolunteerMothedTests
    {
        [Fact]
        public void RegisterAddsThenUpdatesTheUsersVolunteerOfTheYear()
        {
            int user = Rest.User();
            string college = Site.Unique("戊");
            int collegeId = Rest.College(college);
            // Before registering, isreg gives 0 for the fresh user.
            Assert.Equal(0, (int)Rest.Post("VolunteerMothed.svc/isreg", new { userid = user })["data"]["results"]);

            // IDs go as strings here, while isreg is sent a number.
            var body = new { userid = user.ToString(), collegeid = collegeId.ToString(), name = "李四", phone = "13900000000", highschool = "一中", isapplycaptain = "1" };
            var first = Rest.Post("VolunteerMothed.svc/register", body);
            int volunteerId = (int)first["data"]["volunteerid"];
            var row = Site.Query("SELECT * FROM mem_Volunteer WHERE ID=@p0", volunteerId).Rows[0];
            // Year 2026 and the college's name as School are filled in by the service; they are
            // not in the body.
            Assert.Equal("2026/" + college + "/" + user + "/1", row["year"] + "/" + row["school"] + "/" + row["userid"] + "/" + row["isapplycaptain"]);
            // Registering again with the same body updates the same row, so the ID repeats and the
            // user still has one volunteer row.
            Assert.Equal(volunteerId, (int)Rest.Post("VolunteerMothed.svc/register", body)["data"]["volunteerid"]);
            Assert.Equal(1L, Site.Scalar("SELECT count(*) FROM mem_Volunteer WHERE UserID=@p0", user));
            Assert.Equal(1, (int)Rest.Post("VolunteerMothed.svc/isreg", new { userid = user })["data"]["results"]);

            // -1 matches no user or college and yields each not-found message.
            Assert.Equal("没有找到该用户!", (string)Rest.Post("VolunteerMothed.svc/register", new { userid = "-1", collegeid = collegeId.ToString() })["message"]);
            Assert.Equal("没有找到该学校!", (string)Rest.Post("VolunteerMothed.svc/register", new { userid = user.ToString(), collegeid = "-1" })["message"]);
        }

        [Fact]
        public void QuestionAnswersReplaceTheEarlierOnes()
        {
            int volunteer = Rest.Volunteer(Rest.User(), "学校", "一中", 0, 0);
            string two = "[{\"id\":1,\"question\":\"问一\",\"answer\":\"答一\"},{\"id\":2,\"question\":\"问二\",\"answer\":\"答二\"}]";
            Assert.Equal("ok", (string)Rest.Post("VolunteerMothed.svc/question", new { volunteerid = volunteer, question = two })["status"]);
            // The second post replaces the first set, leaving only question 3.
            Rest.Post("VolunteerMothed.svc/question", new { volunteerid = volunteer, question = "[{\"id\":3,\"question\":\"问三\",\"answer\":\"答三\"}]" });
            Assert.Equal("3:答三", string.Join(",", Site.Query("SELECT QuestionID, Answer FROM mem_VolunteerQuestion WHERE VolunteerID=@p0", volunteer).Rows.Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1])));
            Assert.Equal("提交的题目列表不能为空", (string)Rest.Post("VolunteerMothed.svc/question", new { volunteerid = volunteer, question = "[]" })["message"]);
        }

        [Fact]
        public void PhoneBindsAnImportedVolunteerOnceWithTheCodeSentToThatPhone()
        {
            string phone = Site.Unique("p");
            // The volunteer starts with UserID 0, which the successful phone call below changes to
            // the user.
            int volunteer = Rest.Volunteer(0, "学校", "一中", 0, 0, phone);
            int user = Rest.User();
            // A missing code is refused as a wrong code.
            Assert.Equal("验证码错误", (string)Rest.Post("VolunteerMothed.svc/phone", new { Phone = phone, userid = user })["message"]);
            Rest.Post("Shop/SendPhone.svc/" + phone);
            string code = (string)Site.Scalar("SELECT Code FROM mem_PhoneVerify WHERE Phone=@p0", phone);
            // The code sent differs from the stored one: 111111 if the stored code happens to be
            // 000000, otherwise 000000.
            Assert.Equal("验证码错误", (string)Rest.Post("VolunteerMothed.svc/phone", new { Phone = phone, userid = user, code = code == "000000" ? "111111" : "000000" })["message"]);
            Assert.Equal(0, Site.Scalar("SELECT UserID FROM mem_Volunteer WHERE ID=@p0", volunteer));
            Assert.Equal("ok", (string)Rest.Post("VolunteerMothed.svc/phone", new { Phone = phone, userid = user, code })["status"]);
            // Binding sets UserID and IsRegister 1, and the next call by the same user is refused
            // as already registered.
            Assert.Equal(user + "/1", string.Join("/", Site.Query("SELECT UserID, IsRegister FROM mem_Volunteer WHERE ID=@p0", volunteer).Rows[0].ItemArray));
            Assert.Equal("你已报名成功!", (string)Rest.Post("VolunteerMothed.svc/phone", new { Phone = phone, userid = user })["message"]);
            Assert.Equal("没有该志愿者信息", (string)Rest.Post("VolunteerMothed.svc/phone", new { Phone = Site.Unique("p"), userid = user })["message"]);
        }

        [Fact]
        public void TeammateAndTeamListTheAcceptedVolunteersOfAHighSchool()
        {
            string school = Site.Unique("校"), highSchool = Site.Unique("中");
            int captain = Rest.User(), member = Rest.User();
            Rest.Volunteer(captain, school, highSchool, 1, 1);
            Rest.Volunteer(member, school, highSchool, 1, 0);
            Rest.Volunteer(Rest.User(), school, highSchool, 0, 0);
            // Of these four rows the teammate list shows three, two members and one captain;
            // ordinal sorting puts 队员 before 队长.
            Rest.Volunteer(0, school, highSchool, 1, 0);

            var mates = Rest.Post("VolunteerMothed.svc/teammate", new { userid = member })["data"]["results"];
            Assert.Equal(new[] { "队员", "队员", "队长" }, mates.Select(m => (string)m["cardstr"]).OrderBy(s => s, System.StringComparer.Ordinal));
            Assert.Equal("logo.png", (string)mates.First()["logo"]);

            var team = new { userid = captain, province = "江苏", city = "南京", area = "鼓楼", highschool = highSchool };
            // The captain's query finds one row, with the shared school, while the member is
            // refused.
            Assert.Equal(school, (string)Rest.Post("VolunteerMothed.svc/team", team)["data"]["results"].Single()["schoolname"]);
            Assert.Equal("您没有查询权限", (string)Rest.Post("VolunteerMothed.svc/team", new { userid = member, highschool = highSchool })["message"]);
        }

        [Fact]
        public void MyCodeFetchesTheCodeImageOnceAndAnswersItsUrl()
        {
            int user = Rest.User();
            // The service writes wxcode<userid>.PNG under Upload/img/MyCode in the web root.
            string file = System.IO.Path.Combine(Site.WebRoot, "Upload", "img", "MyCode", "wxcode" + user + ".PNG");
            string url = (string)Rest.Post("VolunteerMothed.svc/mycode", new { userid = user })["data"]["results"];
            Assert.EndsWith("/Upload/img/MyCode/wxcode" + user + ".PNG", url);
            byte[] png = System.IO.File.ReadAllBytes(file);
            // The first four bytes must be the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));

            // Overwriting the file and calling again shows an existing file is reused: same URL,
            // and the text stays.
            System.IO.File.WriteAllText(file, "kept");
            Assert.Equal(url, (string)Rest.Post("VolunteerMothed.svc/mycode", new { userid = user })["data"]["results"]);
            Assert.Equal("kept", System.IO.File.ReadAllText(file));
            Assert.Equal("没有找到您的信息", (string)Rest.Post("VolunteerMothed.svc/mycode", new { userid = -1 })["message"]);
        }

        [Fact]
        public void DivideListAnswersTheUsersMoneyAndTheAmounts()
        {
            // 150.5 is stored as DivideMoney and echoed as data.money, while results is a fixed
            // list of five amounts.
            var data = Rest.Post("VolunteerMothed.svc/dividelist", new { userid = Rest.User(150.5m) })["data"];
            Assert.Equal(150.5m, (decimal)data["money"]);
            Assert.Equal(new[] { 100m, 200m, 300m, 500m, 1000m }, data["results"].Select(r => (decimal)r["money"]));
        }
    }
}
