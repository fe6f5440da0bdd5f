/*
 * Tests of the BaseInfo REST service. Rows are set up through Rest.College and Site.Insert, then
 * the JSON answers from Rest.Get and Rest.Post are read by key path, usually data then results.
 * Answers for an unknown college id are checked by their message text.
 */
using System.Linq;
using Xunit;

namespace RegistrationSystem.Tests
{
    public class BaseInfoTests
    {
        [Fact]
        public void CollegeListHoldsOnlyEnabledCollegesWithOpenRegistration()
        {
            int open = Rest.College(Site.Unique("甲"));
            // registerStatus 0 and status 0 each keep a college out of the list, while one with
            // neither set is listed.
            int closed = Rest.College(Site.Unique("乙"), registerStatus: 0);
            int disabled = Rest.College(Site.Unique("丙"), status: 0);
            // Only ids are compared, so other colleges already in the database do not affect the
            // test.
            var ids = Rest.Get("BaseInfo.svc/collegelist")["data"]["results"].Select(c => (int)c["id"]).ToList();
            Assert.Contains(open, ids);
            Assert.DoesNotContain(closed, ids);
            Assert.DoesNotContain(disabled, ids);
        }

        [Fact]
        public void CollegeOperationsAnswerTheCollegesData()
        {
            string name = Site.Unique("丁");
            int id = Rest.College(name);
            var body = new { collegeid = id };
            int faculty = Site.Insert("INSERT INTO edu_CollegeFaculty (CollegeID, CollegeFacultyName) VALUES (@p0, '理学院')", id);
            Site.Insert("INSERT INTO edu_CollegeMajor (CollegeID, CollegeFacultyID, MajorName) VALUES (@p0, @p1, '物理')", id, faculty);
            Site.Insert("INSERT INTO edu_CollegeGrade (CollegeID, Grade) VALUES (@p0, '2019级'), (@p0, '2020级')", id);
            Site.Insert("INSERT INTO edu_CollegeRegisterQuestion (CollegeID, Question) VALUES (@p0, '问一'), (@p0, '问二')", id);

            var wechat = Rest.Post("BaseInfo.svc/collegewechat", body)["data"];
            Assert.Equal(name, (string)wechat["name"]);
            Assert.Equal("wx_" + name, (string)wechat["weixin"]);
            Assert.Equal("http://127.0.0.1:8080/Upload/img/EWM/ewm.png", (string)wechat["wechatimg"]);
            Assert.Equal("没有该学校", (string)Rest.Post("BaseInfo.svc/collegewechat", new { collegeid = -1 })["message"]);

            var areas = Rest.Post("BaseInfo.svc/collegearea", body)["data"]["results"];
            // With no areas of its own, a college answers one entry, id 0 named 校本部; once an area
            // exists, only that one is returned.
            Assert.Equal("0:校本部", string.Join(",", areas.Select(a => a["id"] + ":" + a["name"])));
            Site.Insert("INSERT INTO edu_CollegeArea (CollegeID, CollegeAreaName) VALUES (@p0, '东校区')", id);
            Assert.Equal("东校区", (string)Rest.Post("BaseInfo.svc/collegearea", body)["data"]["results"].Single()["name"]);

            // Grades come back newest first, the reverse of insert order.
            Assert.Equal(new[] { "2020级", "2019级" }, Rest.Post("BaseInfo.svc/collegegrade", body)["data"]["results"].Select(g => (string)g["name"]));
            var major = Rest.Post("BaseInfo.svc/collegemajor", body)["data"]["results"].Single();
            Assert.Equal("理学院/物理", major["name"] + "/" + major["majorlist"].Single()["majorname"]);
            Assert.Equal(new[] { "问一", "问二" }, Rest.Post("BaseInfo.svc/collegequestion", body)["data"]["results"].Select(q => (string)q["question"]));

            var info = Rest.Post("BaseInfo.svc/collegeinfo", body)["data"];
            // These are per-field flags: name and phone are 1, and studentcode and captain are 0,
            // for a college from Rest.College.
            Assert.Equal("1,0,1,0", string.Join(",", info["name"], info["studentcode"], info["phone"], info["captain"]));
            Assert.Equal("没有该学校数据", (string)Rest.Post("BaseInfo.svc/collegeinfo", new { collegeid = -1 })["message"]);
        }

        [Fact]
        public void HighSchoolsAreListedByPlaceAndTheirPlacesNested()
        {
            string province = Site.Unique("省");
            Site.Insert("INSERT INTO edu_HighSchool (SchoolName, Province, City, Area) VALUES ('一中', @p0, '甲市', '东区'), ('二中', @p0, '甲市', '西区'), ('三中', @p0, '乙市', '北区')", province);
            // Only the school matching province, city and area is returned.
            var schools = Rest.Post("BaseInfo.svc/highschool", new { province, city = "甲市", area = "东区" })["data"]["results"];
            Assert.Equal("一中", (string)schools.Single()["name"]);

            var entry = Rest.Get("BaseInfo.svc/provincelist")["data"]["results"].Single(p => (string)p["name"] == province);
            // The answer is flattened to city/area pairs and sorted, so the assert ignores the
            // order in which the service lists them.
            var places = entry["city"].SelectMany(c => c["area"].Select(a => c["name"] + "/" + a)).OrderBy(s => s);
            Assert.Equal(new[] { "乙市/北区", "甲市/东区", "甲市/西区" }, places);
        }
    }
}
