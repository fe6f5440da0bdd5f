/*
 * Exports a college's volunteer registrations to a spreadsheet, serves a blank import template,
 * and imports volunteers from an uploaded Excel file. The export reads mem_Volunteer rows for one
 * college and adds eight Question columns filled from each volunteer's stored answers, titled with
 * that college's register questions. The template fills a stored XML spreadsheet with one header
 * cell per question. An import call first saves the upload, then InitializeWorkbook fills the
 * workbook and sheet fields, and only after that does ImportVolunteers read them. ImportVolunteers
 * also sets rowscount and successcount for the closing message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Commons;
using Web.Framework;
using Wshelper;
using Commons.Model;
using Commons.Helpers;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json;
using NPOI.HPSF;
using NPOI.SS.Util;
using Commons.BLL;
namespace RegistrationSystem.Admin.Content
{
    public partial class VolunteerDataImportAndExport : MyPage
    {
        VolunteerBLL _volunteerBLL = new VolunteerBLL();
        CollegeBLL _collegeBLL = new CollegeBLL();
        CollegeRegisterQuestionBLL _collegeRegisterQuestionBLL = new CollegeRegisterQuestionBLL();
        VolunteerQuestionBLL _volunteerQuestionBLL = new VolunteerQuestionBLL();
       /// <summary>
       /// Null until InitializeWorkbook runs; ImportVolunteers reads both, so it must come after a
       /// successful InitializeWorkbook in the same request.
       /// </summary>
       public  IWorkbook workbook = null;
        public ISheet sheet = null;
        /// <summary>
        /// rowscount holds sheet.LastRowNum, which is zero-based, so with the header at row 0 it
        /// equals the number of data rows. A header plus 10 rows gives 10, blank rows included.
        /// </summary>
        public int rowscount;
        public int successcount;
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, e.g.
        /// O'Neil becomes O''Neil; null is passed through as null.
        /// </summary>
        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        //导出
        protected void btnExport_Click(object sender, EventArgs e)
        {
            // Starts from the configured college name; a user tied to a college (id above 0)
            // exports only that college's volunteers.
            string CollegeName = MyContext.Current.Config.CollegeName;
            if (CurrentUserCollegeId > 0)
                CollegeName = CurrentUserCollegeName;
            StringBuilder strSql = new StringBuilder();
            // The CASE maps IsApplyCaptain 0 to 否 and every other value to 是, giving the
            // IsApplyCaptainN column that the export lists instead of the raw number.
            strSql.Append("SELECT *, (case when IsApplyCaptain = 0 then '否' else '是' end) as IsApplyCaptainN FROM mem_Volunteer WHERE 1=1 AND School='"+SqlEscape(CollegeName)+"' ORDER BY School asc,CollegeArea asc,CollegeFaculty asc, CreateDate DESC");
           
            DataTable dt = DbHelper.ExecuteDataset(strSql.ToString()).Tables[0];
            
          

            //学校: the exported college, whose questions title the answer columns
            List<CollegeDto> colleges = _collegeBLL.GetList(null, string.Format("Name='{0}'", SqlEscape(CollegeName)), "");
            // Assumes the exported college exists. An empty list throws here.
            CollegeDto college = colleges[0];
            // Questions ordered by ID; the answers below are also ordered by QuestionID, so
            // Question1 gets the lowest-ID answer the volunteer has, matched by position rather
            // than by question ID.
            List<CollegeRegisterQuestionDto> collegequestions = _collegeRegisterQuestionBLL.GetList(null, string.Format("CollegeID='{0}'", college.ID), "ID ASC");

            //查询志愿者问题
            for (int cq = 1; cq <= 8; cq++)
            {
                // A fixed eight string columns are added whatever the college's question count, so
                // every row has Question1 to Question8 even if some stay empty.
                dt.Columns.Add("Question" + cq.ToString(), Type.GetType("System.String"));
            }
            //给每行手动赋值
            foreach (DataRow dr in dt.Rows)
            {
                //思路：根据志愿者ID去查出答案，然后按照题目的顺序添加到dr上
                List<VolunteerQuestionDto> questions = _volunteerQuestionBLL.GetList(null, string.Format("VolunteerID='{0}' and QuestionID in (select ID from edu_CollegeRegisterQuestion where CollegeID ='{1}')", dr["ID"], college.ID), "QuestionID asc");

                //兼容老数据
                if (questions == null || questions.Count==0)
                {
                    // When no answer belongs to this college's questions, all answers stored for
                    // the volunteer are used instead, whichever college they came from.
                    questions = _volunteerQuestionBLL.GetList(null, string.Format("VolunteerID='{0}'", dr["ID"]), "QuestionID asc");
                }

                // Each row is edited and then committed with AcceptChanges before the next row, so
                // the table holds no pending changes when it is exported.
                dr.BeginEdit();
                int cq = 1;
                foreach (VolunteerQuestionDto question in questions)
                {
                    // Answers past the eighth have no column and are dropped.
                    if (cq > 8) break;
                    dr["Question" + cq.ToString()] = question.Answer;
                    cq++;
                }
                dr.EndEdit();
                dt.AcceptChanges();
            }

            // Each AddColumn call pairs a DataTable column name with the header title shown in the
            // sheet.
            MyExport datamanager = new MyExport();
            datamanager.AddColumn("Year", "年份");
            datamanager.AddColumn("School", "学校名称");
            datamanager.AddColumn("CollegeArea", "校区");
            datamanager.AddColumn("CollegeFaculty", "学院");
            datamanager.AddColumn("CollegeMajor", "专业");
            datamanager.AddColumn("CollegeGrade", "年级");

            datamanager.AddColumn("Name", "名称");
            datamanager.AddColumn("StudentCode", "学号");
            datamanager.AddColumn("CardID", "身份证");
            datamanager.AddColumn("Phone", "手机号");
            datamanager.AddColumn("WeiXin", "微信");
            datamanager.AddColumn("QQ", "QQ");
            datamanager.AddColumn("Email", "邮箱");
            datamanager.AddColumn("TargetProvince", "目标省份");
            datamanager.AddColumn("TargetCity", "目标城市");
            datamanager.AddColumn("TargetArea", "目标区");
            datamanager.AddColumn("HighSchool", "目标高中");
            datamanager.AddColumn("IsApplyCaptainN", "是否申请队长");
            datamanager.AddColumn("CreateDate", "报名时间");

            // i numbers the question headers from 1. With 3 questions it titles Question1 to
            // Question3 and ends at 4, so the block below adds Question4 to Question8 with empty
            // titles.
            int i = 1;
            foreach (CollegeRegisterQuestionDto question in collegequestions)
            {
                datamanager.AddColumn("Question" + i.ToString(), question.Question);
                i++;
            }
            // Every one of the eight answer columns gets a header. Columns with no question
            // get an empty title so the column count always matches the DataTable. If a
            // college has more than eight questions, i passes 9 and the extra titles point at
            // "Question" columns that don't exist.
            if (i < 9)
            {
                // Resets i to the question count plus one, which is the value the loop above
                // already left when there are fewer than eight questions.
                i = collegequestions.Count + 1;
                for (; i < 9; i++)
                {
                    datamanager.AddColumn("Question" + i.ToString(), "");
                }
            }

            // The DataTable becomes the sheet with this name, and the client gets it as
            // VolunteerInfo.xls.
            datamanager.AddDataTable(dt, "寒宣志愿者报名信息");
            datamanager.WriteToClient(Response, "VolunteerInfo.xls");
        }
        /// <summary>
        /// Fills an XML Spreadsheet template: row 0 carries the Title placeholder and row 2 is the
        /// row template, whose nine cell tags are copied once per list item with their placeholder
        /// words replaced.
        /// </summary>
        private void ExeclPurProjectList(List<CareerPlanStudentDto> list)
        {
            string strTitle = "用户消费记录数据报表";

            XmlDocument xs = new XmlDocument();
            // With no resolver, loading the template does not fetch external resources it refers
            // to.
            xs.XmlResolver = null;
            xs.Load(HttpContext.Current.Server.MapPath("~/up/CunsumeReport.xml"));
            string strContent = xs.InnerXml;

            // The template must have at least three rows and the row template at least nine cell
            // tags, or the indexing below throws.
            List<string> rows = XMLHelper.GetExeclRows(strContent);
            //将标题名称带入XML文件中
            strContent = strContent.Replace(rows[0], rows[0].Replace("Title", strTitle));

            //生成自定义行
            string rowTemplate = rows[2];

            List<string> tags = XMLHelper.GetExeclCellTag(rowTemplate);

            StringBuilder str = new StringBuilder();
            for (int i = 0; i < list.Count; i++)
            {
                CareerPlanStudentDto model = list[i];
                str.Append("<Row ss:AutoFitHeight=\"0\" ss:Height=\"18\">");
                str.Append(tags[0].Replace("CodeID", model.AreaName));
                str.Append(tags[1].Replace("UserCode", model.AreaName));
                str.Append(tags[2].Replace("TypeName", model.AreaName));
                str.Append(tags[3].Replace("Content", model.AreaName));
                str.Append(tags[4].Replace("Money", model.AreaName.ToString()));
                str.Append(tags[5].Replace("DealerCode", model.AreaName));
                str.Append(tags[6].Replace("UseTime", model.CreateDate.ToString("yyyy-MM-dd")));
                str.Append(tags[7].Replace("StatusName", model.AreaName));
                str.Append(tags[8].Replace("payName", model.AreaName));
                str.Append("</Row>");
            }
            // The template row is swapped for the generated rows; an empty list removes it and
            // leaves no data rows.
            strContent = strContent.Replace(rowTemplate, str.ToString());
            xs.InnerXml = strContent;
            // The file name adds a timestamp to the minute, so downloads in different minutes get
            // different files.
            string saveAs = HttpContext.Current.Server.MapPath("~/Download/") + strTitle + "_" + DateTime.Now.ToString("yyyMMddhhmm") + ".xlsx";
            xs.Save(saveAs);
            XMLHelper.FileDownLoad(saveAs, true);

        }

        //下载模板
        protected void btnTemplate_Click(object sender, EventArgs e)
        {
            // The title is also the file name, so each template download overwrites the same file
            // under ~/Download/.
            string strTitle = "寒宣志愿者导入样表";

            //学校
            List<CollegeDto> colleges = _collegeBLL.GetList(null, string.Format("Name='{0}'", SqlEscape(MyContext.Current.Config.CollegeName)), "");
            // Uses the configured college, not the current user's college as the export does; an
            // empty result throws here.
            CollegeDto college = colleges[0];

            //问题
            List<CollegeRegisterQuestionDto> collegequestions = _collegeRegisterQuestionBLL.GetList(null, string.Format("CollegeID='{0}'", college.ID), "ID ASC");

            XmlDocument xs = new XmlDocument();
            xs.XmlResolver = null;
            xs.Load(HttpContext.Current.Server.MapPath("~/Upload/Template/VolunteerDataImport.xml"));
            string strContent = xs.InnerXml;

            List<string> rows = XMLHelper.GetExeclRows(strContent);
            // Cell tags of the template's first row, the header row.
            List<string> tags = XMLHelper.GetExeclCellTag(rows[0]);

            //生成单元格
            string questionCell = tags[19];
            StringBuilder str = new StringBuilder(); 
           
            foreach (CollegeRegisterQuestionDto question in collegequestions)
            {
                str.Append(tags[19].Replace("Question", question.Question));
            }
             
            // The single placeholder cell is replaced by one copy per question, e.g. 3 questions
            // give 3 headers; with no questions the cell is removed.
            strContent = strContent.Replace(questionCell, str.ToString());
            xs.InnerXml = strContent;

            //生成文件
            string saveAs = HttpContext.Current.Server.MapPath("~/Download/") + strTitle + ".xlsx";
            xs.Save(saveAs);
            XMLHelper.FileDownLoad(saveAs, true);

        }

        //导入
        protected void btnImport_Click(object sender, EventArgs e)
        {
            // ContentLength is 0 when no file was chosen.
            int filelength = uploadFile.PostedFile.ContentLength;//文件大小
            if (filelength < 1)
            {
                ShowMsg("请选择导入的文件",false);
                return;
            }
            else if (!((Path.GetExtension(uploadFile.PostedFile.FileName.Trim())).ToLower().Equals(".xls"))
                       && !((Path.GetExtension(uploadFile.PostedFile.FileName.Trim())).ToLower().Equals(".xlsx")))
            {
                ShowMsg("请选择Excel文件", false);
                return;
            }

            //上传的文件名
            string Upfile = System.IO.Path.GetFileName(uploadFile.FileName);
            string FileExtension = Path.GetExtension(Upfile);//上传的文件扩展名 xls or xlsx
            // The saved name joins unpadded date parts with a random number from 0 to 999 and
            // keeps the original extension, so the uploaded file name itself is not used on disk.
            Upfile = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() + System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Second.ToString() + System.DateTime.Now.Minute.ToString()
                          + System.DateTime.Now.Millisecond.ToString() + new Random().Next(1000).ToString() + FileExtension;

            string str = Server.MapPath("~/Upload/Temp/");
            string strpath = str + Upfile;
            uploadFile.SaveAs(strpath);

            // Takes a virtual path; InitializeWorkbook maps it to disk.
            InitializeWorkbook("~/Upload/Temp/" + Upfile);//读Excel


            // Reads the workbook and sheet fields that InitializeWorkbook has just set.
            ImportVolunteers();

        }


        //读取XLS,XLSX这种文件
        private void InitializeWorkbook(String path)
        {
            // The binary .xls reader (HSSF) is tried first; if it throws, the stream is closed and
            // the file reopened for the .xlsx reader (XSSF). If that reader throws as well, the
            // exception leaves this method after finally runs.
            FileStream file = null;

            try
            {
                //HSSF -- > 读取 Excel 2003 以前(包含2003)的版本
                file = new FileStream(Server.MapPath(path), FileMode.Open, FileAccess.Read);
                workbook = new HSSFWorkbook(file);

            }
            catch
            {
                //XSSF -- > 读取 Excel 2007 的版本
                if (file != null)
                    file.Close();
                file = new FileStream(Server.MapPath(path), FileMode.Open, FileAccess.Read);
                workbook = new XSSFWorkbook(file);

            }
            finally
            {
                // The last stream opened; the catch closed the first one if its reader threw.
                file.Close();
                file.Dispose();
            }

            // Only the first sheet is imported.
            sheet = workbook.GetSheetAt(0);

        }

        protected void ImportVolunteers()
        {
            // A LastRowNum of 0 means the sheet holds at most the header row, so there is nothing
            // to import.
            if (sheet.LastRowNum <= 0)
            {
                ShowMsg("导入失败，请选择正确的有数据的文件再导入", false);
                return;
            }

            // The header is checked at fixed positions against the template titles; columns 8, 11
            // to 13, 18 and the question columns from 19 are not checked.
            IRow rowh = sheet.GetRow(0);
            if (rowh.GetCell(0).ToString().Trim() != "年份" || rowh.GetCell(1).ToString().Trim() != "学校"
                || rowh.GetCell(2).ToString().Trim() != "校区" || rowh.GetCell(3).ToString().Trim() != "院系"
                || rowh.GetCell(4).ToString().Trim() != "专业" || rowh.GetCell(5).ToString().Trim() != "年级"
                || rowh.GetCell(6).ToString().Trim() != "学号" || rowh.GetCell(7).ToString().Trim() != "姓名"
                || rowh.GetCell(9).ToString().Trim() != "身份证" || rowh.GetCell(10).ToString().Trim() != "手机号" 
                || rowh.GetCell(14).ToString().Trim() != "目标省份" || rowh.GetCell(15).ToString().Trim() != "目标城市"
                || rowh.GetCell(16).ToString().Trim() != "目标县区" || rowh.GetCell(17).ToString().Trim() != "目标高中"
                )
            {
                ShowMsg("导入失败，请选择正确的有数据的文件再导入", false);
                return;
            }


            #region 记录日志
            // Collects one message per skipped or failed row; finally writes it to the log.
            StringBuilder slog = new StringBuilder();

            #endregion

            try
            {
                rowscount = sheet.LastRowNum;//总行数
                successcount = 0;//成功行数
                // Starts at 1 to skip the header and includes LastRowNum, the last row's index.
                for (int i = 1; i <= sheet.LastRowNum; i++)
                {

                    IRow row = sheet.GetRow(i);
                    // Column 2 (campus) may be blank here because a blank campus is filled with
                    // the default further down. Columns 8 and 11 to 13 are optional in the same
                    // way: GetValue gives "" for a missing cell, so they are read as empty.
                    if (row == null || row.GetCell(0)==null || row.GetCell(1)==null || row.GetCell(3) == null || row.GetCell(4) == null
                        || row.GetCell(5) == null || row.GetCell(6) == null || row.GetCell(7) == null || row.GetCell(9) == null
                        || row.GetCell(10) == null || row.GetCell(14) == null || row.GetCell(15) == null || row.GetCell(16) == null
                         || row.GetCell(17) == null
                      || row.GetCell(0).GetValue(workbook).Trim() == "" || row.GetCell(1).GetValue(workbook).Trim() == "" || row.GetCell(3).GetValue(workbook).Trim() == ""
                      || row.GetCell(4).GetValue(workbook).Trim() == "" || row.GetCell(5).GetValue(workbook).Trim() == "" || row.GetCell(6).GetValue(workbook).Trim()==""
                       || row.GetCell(7).GetValue(workbook).Trim() == "" || row.GetCell(9).GetValue(workbook).Trim() == "" || row.GetCell(10).GetValue(workbook).Trim()==""
                        || row.GetCell(14).GetValue(workbook).Trim() == "" || row.GetCell(15).GetValue(workbook).Trim() == "" || row.GetCell(16).GetValue(workbook).Trim()==""
                        || row.GetCell(17).GetValue(workbook).Trim()==""
                        )
                    {
                        // i + 1 is the row number as Excel shows it, e.g. index 4 is logged as row
                        // 5.
                        slog.Append("第" + (i + 1).ToString() + "行数据不全导入失败\r\n");
                        continue;
                    }


                    int id = 0;
                    try
                    {
                        VolunteerDto model = new VolunteerDto();
                        model.Year = TypeConverter.StrToInt(row.GetCell(0).GetValue(workbook).Trim());
                        model.School = row.GetCell(1).GetValue(workbook).Trim();

                        model.CollegeArea = row.GetCell(2).GetValue(workbook).Trim();
                        model.CollegeFaculty = row.GetCell(3).GetValue(workbook).Trim();
                        model.CollegeMajor = row.GetCell(4).GetValue(workbook).Trim();
                        model.CollegeGrade = row.GetCell(5).GetValue(workbook).Trim();
                        model.StudentCode = row.GetCell(6).GetValue(workbook).Trim();

                        model.Name = row.GetCell(7).GetValue(workbook).Trim();


                        // 男 gives 1, 女 gives 2, and anything else, including an empty cell, gives
                        // 0.
                        model.Sex = (row.GetCell(8).GetValue(workbook).Trim() == "男") ? 1 : (row.GetCell(8).GetValue(workbook).Trim() == "女" ? 2 : 0);
                        model.CardID = row.GetCell(9).GetValue(workbook).Trim();
                        model.Phone = row.GetCell(10).GetValue(workbook).Trim();
                        model.WeiXin = row.GetCell(11).GetValue(workbook).Trim();
                        model.QQ = row.GetCell(12).GetValue(workbook).Trim();
                        model.Email = row.GetCell(13).GetValue(workbook).Trim();
                        model.TargetProvince = row.GetCell(14).GetValue(workbook).Trim();
                        model.TargetCity = row.GetCell(15).GetValue(workbook).Trim();
                        model.TargetArea = row.GetCell(16).GetValue(workbook).Trim();
                        model.HighSchool = row.GetCell(17).GetValue(workbook).Trim();

                        // Only the exact text 是 sets 1; any other value, or an empty cell, gives
                        // 0.
                        model.IsApplyCaptain = (row.GetCell(18).GetValue(workbook).Trim() == "是") ? 1 : 0;
                        // Imported volunteers start with these fixed values: not a captain, not
                        // registered, adjustable, status 0 and no user.
                        model.IsCaptain = 0;
                        model.IsAdjustment = 1;
                        model.IsRegister = 0;
                        model.Remarks = "";
                        model.FZPerson = "";
                        model.Status = 0;
                        model.UserID = 0;
                        model.CreateDate = DateTime.Now;
                        model.UpdateDate = DateTime.Now;

                        //默认校本部
                        if (string.IsNullOrWhiteSpace(model.CollegeArea))
                        {
                            model.CollegeArea = "校本部";
                        }

                        // The volunteer is saved before its answers. If an answer insert throws,
                        // the catch deletes the volunteer and its answers again, and the row is
                        // logged as an error.
                        id = _volunteerBLL.Add(model);
                        //学校
                        List<CollegeDto> colleges = _collegeBLL.GetList(null, string.Format("Name='{0}'", SqlEscape(MyContext.Current.Config.CollegeName)), "");
                        // The college is looked up again for each row, from the configured name;
                        // if no college matches, this throws inside the row's try and the new
                        // volunteer is deleted.
                        CollegeDto college = colleges[0];
                        List<CollegeRegisterQuestionDto> collegequestions = _collegeRegisterQuestionBLL.GetList(null, string.Format("CollegeID='{0}'", college.ID), "ID ASC");


                        // Answers start at column 19, so each cell from 19 on is paired with the
                        // college's questions in ID order. A row reaching column 21 with 5
                        // questions stores 3 answers. Extra cells beyond the question count are
                        // dropped. LastCellNum counts absent optional cells too, as Cells does not.
                        for (int c = 0; c < row.LastCellNum-19 && c < collegequestions.Count; c++)
                        {
                            VolunteerQuestionDto question = new VolunteerQuestionDto();
                            question.VolunteerID = id;
                            question.QuestionID = collegequestions[c].ID;
                            question.Question = collegequestions[c].Question;
                            // Each answer takes the question text from the college record, not
                            // from the sheet.
                            question.Answer = row.GetCell(19 + c).GetValue(workbook).Trim();
                            _volunteerQuestionBLL.Add(question);
                        }

                        // Only a row whose Add returned a positive ID counts as imported.
                        if (id > 0)
                        {
                            successcount++;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Only a volunteer that was saved is removed; deleting answers first
                        // clears any rows that point at it.
                        if (id > 0)
                        {
                            _volunteerQuestionBLL.DeleteByVolId(id);
                            _volunteerBLL.Delete(id);
                        }
                        slog.Append("第" + (i + 1).ToString() + "行导入出错\r\n" + ex.Message + "\r\n");
                    }

                }
            }
            catch (Exception ex)
            {
                // finally still runs after this return, so the summary message is also shown when
                // the loop fails.
                Log(slog.ToString() + "---------" + ex.Message);
                return;
            }
            finally
            {
                if (slog.Length > 0)
                {
                    Log(slog.ToString());
                }

                // The counts reflect the rows handled before any loop failure; skipped rows count
                // in the total but not among the successes.
                ShowMsg("总共" + rowscount.ToString() + "行，成功导入" + successcount.ToString() + "行", true);
                //关闭对话框
                ScriptManager.RegisterClientScriptBlock(this.Page, this.Page.GetType(), Guid.NewGuid().ToString(), @"
                   layer.msg('总共" + rowscount.ToString() + "行，成功导入" + successcount.ToString() + @"行',{time:2000},function(){ 
                   $('.import-pop').hide(); });
                    ", true);

            }



        }

        /// <summary>
        /// Appends to a log file named by the day (yyyyMMdd.txt) in a log folder under the
        /// application base directory, creating the folder and file when absent. Each entry is a
        /// timestamp, a type line, the details and a separator line.
        /// </summary>
        private void Log(string content)
        {

            string strPath = AppDomain.CurrentDomain.BaseDirectory;
            if (!string.IsNullOrEmpty(strPath))
            {
                strPath = AppDomain.CurrentDomain.BaseDirectory + "log";
                if (!Directory.Exists(strPath))
                {
                    Directory.CreateDirectory(strPath);
                }
                strPath = strPath + "\\" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
                if (!File.Exists(strPath))
                {
                    FileStream fs = File.Create(strPath);
                    fs.Close();
                }
                if (File.Exists(strPath))
                {
                    // The second argument appends to the day's file; Encoding.Default writes in
                    // the system's default code page.
                    StreamWriter sw = new StreamWriter(strPath, true, System.Text.Encoding.Default);
                    sw.WriteLine(DateTime.Now);
                    sw.WriteLine("日志类型：用户导入");
                    sw.WriteLine("详情：" + content);
                    sw.WriteLine("----------------------------------------");
                    sw.Close();

                }
            }
        }

    }
}
