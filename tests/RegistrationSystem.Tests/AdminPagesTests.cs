/*
 * Integration tests that drive the admin WebForms pages through Browser sessions, then check the
 * database through Site's SQL helpers and the upload folders under Site.WebRoot. Each page is
 * opened with Get before Post sends a postback naming the button, the form fields and optionally a
 * file. AddCollege and AddUser create the university and bound user that several tests need, and
 * names from Site.Unique let each test find its own rows by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace RegistrationSystem.Tests
{
    public class AdminPagesTests
    {
        private static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>
        /// Adds a university through CollegeSchoolEdit and returns its ID.
        /// </summary>
        public static int AddCollege(Browser browser, string name = null)
        {
            // Site.Unique gives a name no other row uses; a name that already exists would be
            // refused by the page, and the lookup would return the older row's ID.
            name = name ?? Site.Unique("大学");
            browser.Get("/Admin/Edit/CollegeSchoolEdit.aspx");
            browser.Post("btnSubmit", new Dictionary<string, string> { { "txtName", name } });
            // If no row matches, Scalar gives no value and unboxing it to int throws, so a failed
            // post fails the caller.
            return (int)Site.Scalar("SELECT ID FROM edu_College WHERE Name=@p0", name);
        }

        /// <summary>
        /// Adds a school administrator bound to the college through AdminEdit; returns the login.
        /// </summary>
        public static string AddUser(Browser browser, int collegeId)
        {
            string login = Site.Unique("u");
            browser.Get("/Admin/Edit/AdminEdit.aspx");
            // Role 2 with ddlSchool makes a user bound to this college; pw123456 is the password
            // the part-page test signs in with.
            browser.Post("btnSubmit", new Dictionary<string, string> { { "txtUserName", login }, { "txtPassWord", "pw123456" }, { "rdRole", "2" }, { "ddlSchool", collegeId.ToString() } });
            return login;
        }

        [Fact]
        public void CollegeSchoolEditAddsAUniversityWithItsDefaultsAndManagesItsLogo()
        {
            Browser browser = Browser.SignedIn();
            string name = Site.Unique("大学");
            browser.Get("/Admin/Edit/CollegeSchoolEdit.aspx");
            Assert.Contains("提交成功", browser.Post("btnSubmit", new Dictionary<string, string> { { "txtName", name }, { "rdStatus", "1" } }, Browser.File("fileLogo", "logo.png", Png)));
            var college = Site.Query("SELECT * FROM edu_College WHERE Name=@p0", name).Rows[0];
            int id = (int)college["id"];
            string logo = (string)college["logo"];
            string logoPath = Path.Combine(Site.WebRoot, "Upload", "img", "Logo", logo);
            Assert.Equal(1, college["status"]);
            Assert.True(File.Exists(logoPath));
            // A new university gets defaults: 5 grades, one register-info row with Status 1, and 4
            // questions.
            Assert.Equal(5L, Site.Scalar("SELECT count(*) FROM edu_CollegeGrade WHERE CollegeID=@p0", id));
            Assert.Equal(1L, Site.Scalar("SELECT count(*) FROM edu_CollegeRegisterInfo WHERE CollegeID=@p0 AND Status=1", id));
            Assert.Equal(4L, Site.Scalar("SELECT count(*) FROM edu_CollegeRegisterQuestion WHERE CollegeID=@p0", id));

            // Editing shows the 24-hour times, renames it and ignores a logo that is not an image.
            browser.Get("/Admin/Edit/CollegeSchoolEdit.aspx?id=" + id);
            // HH in the format pins the 24-hour clock, so an afternoon time such as 14:05:00 must
            // not show as 02:05:00.
            Assert.Equal(((DateTime)college["createdate"]).ToString("yyyy-MM-dd HH:mm:ss"), browser.Value("txtCreateDate"));
            browser.Post("btnSubmit", new Dictionary<string, string> { { "txtName", name + "改" } }, Browser.File("fileLogo", "logo.txt", new byte[] { 65 }));
            Assert.Equal(name + "改", Site.Scalar("SELECT Name FROM edu_College WHERE ID=@p0", id));
            // The .txt upload is dropped and Logo keeps the saved file name, while the rename
            // still goes through.
            Assert.Equal(logo, Site.Scalar("SELECT Logo FROM edu_College WHERE ID=@p0", id));

            browser.Get("/Admin/Edit/CollegeSchoolEdit.aspx");
            // A page with no id adds a university, so reusing the renamed name hits the duplicate
            // check.
            Assert.Contains("该学校存在!", browser.Post("btnSubmit", new Dictionary<string, string> { { "txtName", name + "改" } }));

            browser.Get("/Admin/Edit/CollegeSchoolEdit.aspx?id=" + id);
            Assert.Contains("删除成功", browser.Post("btnLogo"));
            // btnLogo deletes both the file on disk and the stored name, which becomes an empty
            // string.
            Assert.False(File.Exists(logoPath));
            Assert.Equal("", Site.Scalar("SELECT Logo FROM edu_College WHERE ID=@p0", id));
        }

        [Fact]
        public void CollegeSchoolResInfoSavesFieldsAndQuestionsInOrder()
        {
            // Two sessions, each with its own university, check that one editor's page state does
            // not leak into the other's.
            Browser browser = Browser.SignedIn(), other = Browser.SignedIn();
            int id = AddCollege(browser), otherId = AddCollege(other);
            string page = "/Admin/Edit/CollegeSchoolResInfo.aspx?id=";

            // Another editor opens another university meanwhile; a box's typed text survives adding.
            browser.Get(page + id);
            other.Get(page + otherId);
            // Trace: the page starts with the 4 default questions as ctl00 to ctl03; this post
            // sets ctl01's text and QQ to 0, and adds a fifth box while keeping the typed text.
            browser.Post("btnAddQuestion", new Dictionary<string, string> { { "rdQQ", "0" }, { "rt_List$ctl01$txtQues", "改过" } });
            // Deleting ctl00 leaves 4 rows, renumbered so that the added box is now ctl03.
            browser.Post("rt_List$ctl00$btnDelete");
            Assert.Contains("提交成功", browser.Post("btnSubmit", new Dictionary<string, string> { { "rt_List$ctl03$txtQues", "新问题" } }));
            Assert.Equal("0/1", Site.Scalar("SELECT QQ FROM edu_CollegeRegisterInfo WHERE CollegeID=@p0", id) + "/" + Site.Scalar("SELECT QQ FROM edu_CollegeRegisterInfo WHERE CollegeID=@p0", otherId));
            var questions = Site.Query("SELECT Question FROM edu_CollegeRegisterQuestion WHERE CollegeID=@p0 ORDER BY ID", id).Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]);
            // Expected after the trace: the edited second default, the third and fourth defaults,
            // then the added question; ORDER BY ID gives the save order.
            Assert.Equal(new[] { "改过", "活动策划或团队合作经历", "骨干工作构想", "新问题" }, questions);
        }

        [Fact]
        public void CollegeSchoolResInfoCapsQuestionsAtEightCountingDeletions()
        {
            Browser browser = Browser.SignedIn();
            // The new university starts with 4 questions, so 4 adds reach 8.
            browser.Get("/Admin/Edit/CollegeSchoolResInfo.aspx?id=" + AddCollege(browser));
            for (int i = 0; i < 4; i++)
                browser.Post("btnAddQuestion");
            // Deleting one drops the count to 7, so the next add is allowed and brings it back to
            // 8; a ninth add is then refused.
            browser.Post("rt_List$ctl00$btnDelete");
            Assert.DoesNotContain("问题不能超过8个", browser.Post("btnAddQuestion"));
            // Counts question boxes by the txtQues name suffix in the returned page HTML.
            Assert.Equal(8, System.Text.RegularExpressions.Regex.Matches(browser.Html, "\\$txtQues\"").Count);
            Assert.Contains("问题不能超过8个", browser.Post("btnAddQuestion"));
        }

        /// <summary>
        /// One theory covers three pages that share the ddlSchool and txtName fields but write to
        /// the table and column given with each case.
        /// </summary>
        [Theory]
        [InlineData("CollegeAreaEdit", "edu_CollegeArea", "CollegeAreaName")]
        [InlineData("CollegeFacultyEdit", "edu_CollegeFaculty", "CollegeFacultyName")]
        [InlineData("CollegeGradeEdit", "edu_CollegeGrade", "Grade")]
        public void CollegePartPagesAddAndEditForAUniversity(string page, string table, string column)
        {
            Browser admin = Browser.SignedIn();
            int collegeId = AddCollege(admin);
            string url = "/Admin/Edit/" + page + ".aspx";
            string name = Site.Unique("部");

            admin.Get(url);
            Assert.Contains("提交成功", admin.Post("btnSubmit", new Dictionary<string, string> { { "ddlSchool", collegeId.ToString() }, { "txtName", name } }));
            // Table and column come from the case's InlineData; the row is found by college and
            // its unique name.
            int id = (int)Site.Scalar("SELECT ID FROM " + table + " WHERE CollegeID=@p0 AND " + column + "=@p1", collegeId, name);
            admin.Get(url + "?id=" + id);
            Assert.Equal(name, admin.Value("txtName"));
            admin.Post("btnSubmit", new Dictionary<string, string> { { "txtName", name + "改" } });
            Assert.Equal(name + "改", Site.Scalar("SELECT " + column + " FROM " + table + " WHERE ID=@p0", id));

            // A user bound to the college signs in with the password that AddUser set.
            Browser bound = Browser.SignedIn(AddUser(admin, collegeId), "pw123456");
            bound.Get(url);
            // The regex requires a disabled select whose selected option is the bound college,
            // with any options before it.
            Assert.Matches("<select[^>]*disabled[^>]*>\\s*(<option[^>]*>[^<]*</option>\\s*)*<option selected=\"selected\" value=\"" + collegeId + "\"", bound.Html);
            bound.Post("btnSubmit", new Dictionary<string, string> { { "txtName", name + "乙" } });
            // No ddlSchool is posted, yet the row is saved under the bound college.
            Assert.Equal(collegeId, Site.Scalar("SELECT CollegeID FROM " + table + " WHERE " + column + "=@p0", name + "乙"));
        }

        [Fact]
        public void CollegeMajorEditRefillsFacultiesAndSavesAMajor()
        {
            Browser browser = Browser.SignedIn();
            int collegeId = AddCollege(browser);
            // Site.Insert returns the new row's ID, which is used below as a faculty value.
            int first = Site.Insert("INSERT INTO edu_CollegeFaculty (CollegeID, CollegeFacultyName) VALUES (@p0, '文学院')", collegeId);
            int second = Site.Insert("INSERT INTO edu_CollegeFaculty (CollegeID, CollegeFacultyName) VALUES (@p0, '理学院')", collegeId);

            browser.Get("/Admin/Edit/CollegeMajorEdit.aspx");
            // Posts as the ddlSchool dropdown's own postback, which refills the faculty list for
            // the chosen college.
            browser.Post("__doPostBack:ddlSchool", new Dictionary<string, string> { { "ddlSchool", collegeId.ToString() } });
            Assert.Contains("理学院", browser.Html);
            string name = Site.Unique("物理");
            Assert.Contains("提交成功", browser.Post("btnSubmit", new Dictionary<string, string> { { "ddlFaculty", second.ToString() }, { "txtName", name } }));
            int id = (int)Site.Scalar("SELECT ID FROM edu_CollegeMajor WHERE CollegeID=@p0 AND CollegeFacultyID=@p1 AND MajorName=@p2", collegeId, second, name);

            browser.Get("/Admin/Edit/CollegeMajorEdit.aspx?id=" + id);
            Assert.Equal(second.ToString(), browser.Value("ddlFaculty"));
            browser.Post("btnSubmit", new Dictionary<string, string> { { "ddlFaculty", first.ToString() }, { "txtName", name + "改" } });
            var major = Site.Query("SELECT * FROM edu_CollegeMajor WHERE ID=@p0", id).Rows[0];
            Assert.Equal(first, major["collegefacultyid"]);
            Assert.Equal(name + "改", major["majorname"]);
        }

        [Theory]
        [InlineData("/Admin/Edit/AdminEdit.aspx", "txtUserName")]
        [InlineData("/Admin/Shop/Edit/ProductEdit.aspx", "txtTitle")]
        public void UserPagesAddAndEditAUserWithRoleAndUniversity(string page, string loginField)
        {
            Browser browser = Browser.SignedIn();
            int collegeId = AddCollege(browser);
            string login = Site.Unique("u");
            browser.Get(page);
            // Posts role 2 and a university; loginField varies per page, and the other field names
            // are the same on both pages.
            Assert.Contains("提交成功", browser.Post("btnSubmit", new Dictionary<string, string> { { loginField, login }, { "txtPassWord", "pw1" }, { "rdRole", "2" }, { "ddlSchool", collegeId.ToString() } }));
            var user = Site.Query("SELECT * FROM mem_User WHERE LoginName=@p0", login).Rows[0];
            int id = (int)user["id"];
            string hash = (string)user["password"];
            // The stored password must differ from the typed pw1, and its value is kept to compare
            // after the edit.
            Assert.NotEqual("pw1", hash);
            Assert.Equal(collegeId, user["collegeid"]);
            Assert.Equal(2, Site.Scalar("SELECT RoleID FROM mem_UserRole WHERE UserID=@p0", id));

            browser.Get(page + "?id=" + id);
            browser.Post("btnSubmit", new Dictionary<string, string> { { "txtRealName", "张三" }, { "rdRole", "1" } });
            Assert.Equal("张三", Site.Scalar("SELECT RealName FROM mem_User WHERE ID=@p0", id));
            // With no password posted, the stored hash is unchanged.
            Assert.Equal(hash, Site.Scalar("SELECT Password FROM mem_User WHERE ID=@p0", id));
            // Joining all RoleID rows shows that role 1 replaced role 2 rather than being added
            // beside it.
            Assert.Equal("1", string.Join(",", Site.Query("SELECT RoleID FROM mem_UserRole WHERE UserID=@p0", id).Rows.Cast<System.Data.DataRow>().Select(r => r[0])));

            Browser user2 = Browser.SignedIn(login, "pw1");
            user2.Get("/Admin/Edit/HighSchoolEdit.aspx");
            // The final request path must still be HighSchoolEdit, so a redirect elsewhere after
            // sign-in with pw1 fails the test.
            Assert.EndsWith("/Admin/Edit/HighSchoolEdit.aspx", user2.Response.RequestMessage.RequestUri.AbsolutePath);
        }

        [Fact]
        public void MaterialEditSavesTheUploadedFileAndKeepsItOnEdit()
        {
            Browser browser = Browser.SignedIn();
            string title = Site.Unique("资料");
            byte[] content = { 1, 2, 3, 4 };
            browser.Get("/Admin/Shop/Edit/MaterialEdit.aspx");
            // The file goes to Upload/file/Material under a stored name that keeps the .pdf
            // extension.
            Assert.Contains("提交成功", browser.Post("btnSubmit", new Dictionary<string, string> { { "txtTitle", title }, { "txtRemarks", "备注" } }, Browser.File("fileMaterial", "guide.pdf", content)));
            var material = Site.Query("SELECT * FROM shop_Material WHERE Title=@p0", title).Rows[0];
            string file = (string)material["pathurl"];
            Assert.EndsWith(".pdf", file);
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(Site.WebRoot, "Upload", "file", "Material", file)));

            browser.Get("/Admin/Shop/Edit/MaterialEdit.aspx?id=" + material["id"]);
            Assert.Contains("/Upload/file/Material/" + file, browser.Html);
            // A script file is not kept, and a title with markup shows as text.
            string folder = Path.Combine(Site.WebRoot, "Upload", "file", "Material");
            // Counting .aspx files before the post lets the check below see that the page.aspx
            // upload added none.
            int scripts = Directory.GetFiles(folder, "*.aspx").Length;
            browser.Post("btnSubmit", new Dictionary<string, string> { { "txtTitle", title + "<改>" } }, Browser.File("fileMaterial", "page.aspx", content));
            Assert.Equal(file, Site.Scalar("SELECT PathUrl FROM shop_Material WHERE Title=@p0", title + "<改>"));
            Assert.Equal(scripts, Directory.GetFiles(folder, "*.aspx").Length);
            Assert.Contains(title + "&lt;改&gt;</a>", browser.Get("/Admin/Shop/Edit/MaterialEdit.aspx?id=" + material["id"]));

            // A material of a university that is no longer active opens and keeps its university.
            int closed = Rest.College(Site.Unique("闭"), 0);
            // The material is inserted directly, with an empty PathUrl and Status 1, under the
            // second university.
            int closedMaterial = Site.Insert("INSERT INTO shop_Material (Title, PathUrl, CollegeID, Status, CreateDate) VALUES (@p0, '', @p1, 1, now())", title + "闭", closed);
            browser.Get("/Admin/Shop/Edit/MaterialEdit.aspx?id=" + closedMaterial);
            // Posting with no fields changed must succeed and leave CollegeID on that university.
            Assert.Contains("提交成功", browser.Post("btnSubmit"));
            Assert.Equal(closed, Site.Scalar("SELECT CollegeID FROM shop_Material WHERE ID=@p0", closedMaterial));
        }
    }
}
