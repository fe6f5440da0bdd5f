/*
 * Tests the volunteer import and export admin page through Browser. ConfiguredQuestions first sets
 * the sample college's two questions through the college page. Each test then clicks a button on
 * the page and checks the reply, which is an .xls export, an XML spreadsheet template or an import
 * result, with Site queries. Import rows use the 19 fixed headers followed by one column per
 * question, so answers start at column 19.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace RegistrationSystem.Tests
{
    public class VolunteerDataTests
    {
        private const string Page = "/Admin/Content/VolunteerDataImportAndExport.aspx";
        /// <summary>
        /// Nineteen fixed column titles; import files are built from them, and the template must
        /// start with them.
        /// </summary>
        private static readonly string[] Headers = "年份 学校 校区 院系 专业 年级 学号 姓名 性别 身份证 手机号 微信 QQ 邮箱 目标省份 目标城市 目标县区 目标高中 是否申请队长".Split(' ');

        /// <summary>
        /// Gives the site's configured college (示例大学) exactly the questions 问甲 and 问乙 on
        /// CollegeSchoolResInfo, which saves only where the seed gave it its registration info.
        /// </summary>
        private static int[] ConfiguredQuestions()
        {
            object college = Site.Scalar("SELECT ID FROM edu_College WHERE Name='示例大学'");
            Browser browser = Browser.SignedIn();
            browser.Get("/Admin/Edit/CollegeSchoolResInfo.aspx?id=" + college);
            browser.Post("btnAddQuestion");
            // The keys are full repeater names, which FullName passes through unchanged, and the
            // third row is sent empty.
            Assert.Contains("提交成功", browser.Post("btnSubmit", new Dictionary<string, string> { { "rt_List$ctl00$txtQues", "问甲" }, { "rt_List$ctl01$txtQues", "问乙" }, { "rt_List$ctl02$txtQues", "" } }));
            // IDs ascend in creation order, so index 0 is taken as 问甲 and index 1 as 问乙.
            return Site.Query("SELECT ID FROM edu_CollegeRegisterQuestion WHERE CollegeID=@p0 ORDER BY ID", college).Rows.Cast<System.Data.DataRow>().Select(r => (int)r[0]).ToArray();
        }

        private static List<string> Cells(IRow row)
        {
            // Every cell is read as text through NPOI's ToString, so numeric cells compare as
            // strings.
            return row.Cells.Select(c => c.ToString()).ToList();
        }

        private static Browser Click(Browser browser, string button, params Tuple<string, string, byte[]>[] files)
        {
            // The page is loaded fresh each time so Post takes its current hidden fields and form
            // action.
            browser.Get(Page);
            browser.Post(button, null, files);
            return browser;
        }

        [Fact]
        public void ExportListsTheCollegesVolunteersWithTheirAnswers()
        {
            int[] questions = ConfiguredQuestions();
            string captain = Site.Unique("甲"), member = Site.Unique("乙");
            foreach (var v in new[] { Tuple.Create(captain, 1), Tuple.Create(member, 0) })
            {
                // School 示例大学 places these rows under the sample college, and IsApplyCaptain 1
                // marks the captain.
                int id = Site.Insert("INSERT INTO mem_Volunteer (UserID, Year, School, Name, IsApplyCaptain, Status, CreateDate) VALUES (0, 2026, '示例大学', @p0, @p1, 0, now())", v.Item1, v.Item2);
                for (int i = 0; i < 2; i++)
                    Site.Insert("INSERT INTO mem_VolunteerQuestion (VolunteerID, QuestionID, Question, Answer) VALUES (@p0, @p1, 'q', @p2)", id, questions[i], v.Item1 + "答" + i);
            }

            // The export is binary, so it is read from Browser.Body rather than Html.
            ISheet sheet = new HSSFWorkbook(new MemoryStream(Click(Browser.SignedIn(), "btnExport").Body)).GetSheetAt(0);
            List<string> header = Cells(sheet.GetRow(0));
            Assert.Equal(new[] { "年份", "学校名称", "校区" }, header.Take(3));
            Assert.Equal(new[] { "问甲", "问乙" }, header.Skip(19).Take(2));
            // LastRowNum is zero-based, so rows 1 through LastRowNum are the data rows below the
            // header.
            var rows = Enumerable.Range(1, sheet.LastRowNum).Select(i => Cells(sheet.GetRow(i))).ToList();
            // Column 6 is the name, 17 the captain flag, and 19 and 20 the two answers.
            Assert.Equal(new[] { "是", captain + "答0", captain + "答1" }, rows.Single(r => r[6] == captain).Where((c, i) => i == 17 || i == 19 || i == 20));
            Assert.Equal("否", rows.Single(r => r[6] == member)[17]);

            string otherCollege = Site.Unique("己");
            int otherId = Rest.College(otherCollege);
            string otherVolunteer = Site.Unique("丙");
            int otherQuestion = Site.Insert("INSERT INTO edu_CollegeRegisterQuestion (CollegeID, Question) VALUES (@p0, '问丙')", otherId);
            int otherVolunteerId = Site.Insert("INSERT INTO mem_Volunteer (UserID, Year, School, Name, IsApplyCaptain, Status, CreateDate) VALUES (0, 2026, @p0, @p1, 0, 0, now())", otherCollege, otherVolunteer);
            Site.Insert("INSERT INTO mem_VolunteerQuestion (VolunteerID, QuestionID, Question, Answer) VALUES (@p0, @p1, 'q', '答丙')", otherVolunteerId, otherQuestion);
            // A new admin bound to the other college is added and signed in with pw123456; that
            // admin's export must hold only that college's one volunteer.
            Browser bound = Browser.SignedIn(AdminPagesTests.AddUser(Browser.SignedIn(), otherId), "pw123456");
            sheet = new HSSFWorkbook(new MemoryStream(Click(bound, "btnExport").Body)).GetSheetAt(0);
            Assert.Equal(1, sheet.LastRowNum);
            Assert.Equal(otherVolunteer, sheet.GetRow(1).GetCell(6).ToString());
            // The single question column holds the other college's question over its one answer.
            Assert.Equal("问丙/答丙", sheet.GetRow(0).GetCell(19) + "/" + sheet.GetRow(1).GetCell(19));
        }

        [Fact]
        public void TemplateHoldsTheHeadersAndOneColumnPerQuestion()
        {
            ConfiguredQuestions();
            // The template comes back as text and is parsed as XML Spreadsheet markup once a
            // leading byte-order mark is dropped.
            XDocument xml = XDocument.Parse(Click(Browser.SignedIn(), "btnTemplate").Html.TrimStart('\uFEFF'));
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var titles = xml.Descendants(ss + "Row").First().Elements(ss + "Cell").Select(c => c.Value);
            Assert.Equal(Headers.Concat(new[] { "问甲", "问乙" }), titles);
        }

        [Theory]
        [InlineData(".xls")]
        [InlineData(".xlsx")]
        public void ImportStoresFullRowsAndLogsIncompleteOnes(string extension)
        {
            int[] questions = ConfiguredQuestions();
            string full = Site.Unique("丁"), shortRow = Site.Unique("戊"), sparse = Site.Unique("己");
            // The same rows are written in either workbook format to show the import reads both.
            IWorkbook book = extension == ".xls" ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            var header = Headers.Concat(new[] { "问甲", "问乙" }).ToArray();
            IRow head = sheet.CreateRow(0);
            for (int c = 0; c < header.Length; c++)
                head.CreateCell(c).SetCellValue(header[c]);
            foreach (string name in new[] { full, shortRow, sparse })
            {
                // LastRowNum is 0 after the header, so the rows land at 1, 2 and 3; the short row
                // at index 2 is the one the log calls row 3.
                IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
                // The short row lacks the student number in column 6, and the empty phone cell is
                // filled below.
                string[] values = { "", "示例大学", "", "文学院", "中文", "2020级", name == shortRow ? null : "S001", name, "男", "320100200001010011", "", "wx", "qq", "a@b.c", "江苏", "南京", "鼓楼", "一中", "是", "答一", "答二" };
                // The optional sex, WeChat, QQ and email cells are absent, as a spreadsheet leaves them.
                if (name == sparse)
                    values[8] = values[11] = values[12] = values[13] = null;
                for (int c = 0; c < values.Length; c++)
                    if (values[c] != null)
                        row.CreateCell(c).SetCellValue(values[c]);
                // Year and phone are rewritten as numeric cells, and the import must read 2026 and
                // 13800000000 from them.
                row.GetCell(0).SetCellValue(2026);
                row.GetCell(10).SetCellValue(13800000000);
            }
            MemoryStream file = new MemoryStream();
            book.Write(file);

            Browser browser = Click(Browser.SignedIn(), "btnImport", Browser.File("uploadFile", "volunteers" + extension, file.ToArray()));
            // Three data rows with two stored, the full and sparse ones; the sparse row shows that
            // missing optional cells are accepted.
            Assert.Contains("总共3行，成功导入2行", browser.Html);
            var volunteer = Site.Query("SELECT * FROM mem_Volunteer WHERE Name=@p0", full).Rows[0];
            // PostgreSQL folds unquoted column names to lowercase. The empty campus comes back as
            // 校本部, and 是 in the captain column becomes 1.
            Assert.Equal("0/校本部/13800000000/2026/1", string.Join("/", volunteer["status"], volunteer["collegearea"], volunteer["phone"], volunteer["year"], volunteer["isapplycaptain"]));
            foreach (string name in new[] { full, sparse })
            {
                var answers = Site.Query("SELECT QuestionID, Answer FROM mem_VolunteerQuestion WHERE VolunteerID=(SELECT ID FROM mem_Volunteer WHERE Name=@p0) ORDER BY ID", name).Rows.Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1]);
                Assert.Equal(new[] { questions[0] + ":答一", questions[1] + ":答二" }, answers);
            }
            Assert.Equal(0L, Site.Scalar("SELECT count(*) FROM mem_Volunteer WHERE Name=@p0", shortRow));
            // The failure is written to the web root's log file named for today as yyyyMMdd.
            Assert.Contains("第3行数据不全导入失败", File.ReadAllText(Path.Combine(Site.WebRoot, "log", DateTime.Now.ToString("yyyyMMdd") + ".txt")));
        }

        [Fact]
        public void ImportRefusesNoFileOtherFilesAndOtherHeaders()
        {
            Browser browser = Browser.SignedIn();
            // An empty file name, as a browser sends for an empty file field, counts as no file.
            Assert.Contains("请选择导入的文件", Click(browser, "btnImport", Browser.File("uploadFile", "", new byte[0])).Html);
            Assert.Contains("请选择Excel文件", Click(browser, "btnImport", Browser.File("uploadFile", "a.txt", new byte[] { 65 })).Html);

            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            // A valid .xls of two rows of 19 cells whose titles don't match Headers is refused.
            for (int r = 0; r < 2; r++)
                for (int c = 0; c < 19; c++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue("其他");
            MemoryStream file = new MemoryStream();
            book.Write(file);
            Assert.Contains("导入失败，请选择正确的有数据的文件再导入", Click(browser, "btnImport", Browser.File("uploadFile", "other.xls", file.ToArray())).Html);
        }
    }
}
