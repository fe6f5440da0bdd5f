/*
 * Lets an admin create or edit a college record with a name, a status, two text fields and three
 * optional images. Page_Load puts the query-string id into hidID, or "0" for a new record. On that
 * first load, BindData fills the form from the stored row. btnSubmit_Click reads hidID back and
 * calls AddData or EditData, then turns their result into a message: a positive value is success,
 * -2 means the name is taken, and anything else is failure. Both save paths store images through
 * UploadImgFile, and a newly added college is seeded with default grades, registration settings
 * and questions. The three image buttons each delete one stored file and blank its column.
 */
using Commons;
using Commons.BLL;
using Commons.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using Web.Framework.Controls;
using Web.Framework.Html;
namespace RegistrationSystem.Admin.Edit
{
    public partial class CollegeSchoolEdit : Web.Framework.MyPage
    {
        private CollegeBLL _collegeBLL = new CollegeBLL();

        /// <summary>
        /// These three are only used after AddData succeeds, to seed rows that point at the new
        /// college's ID.
        /// </summary>
        private CollegeGradeBLL _collegeGradeBLL = new CollegeGradeBLL();

        private CollegeRegisterInfoBLL _collegeRegisterInfoBLL = new CollegeRegisterInfoBLL();

        private CollegeRegisterQuestionBLL _collegeRegisterQuestionBLL = new CollegeRegisterQuestionBLL();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request; on postback hidID already carries the id, and
            // rebinding would overwrite what the admin typed.
            if (!IsPostBack)
            {
                if (!string.IsNullOrWhiteSpace(Request.QueryString["id"]))
                {
                    // The hidden field keeps the id across postbacks; the submit and image-delete
                    // handlers read it back from here.
                    this.hidID.Value = Request.QueryString["id"];
                   
                    BindData();
                }
                else
                {
                    // "0" marks a new record, which sends btnSubmit_Click to AddData.
                    this.hidID.Value = "0";
                }
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        protected void BindData()
        {
            int id = Convert.ToInt32(this.hidID.Value);
            // If no row is found the form stays empty while hidID keeps the id, so a later submit
            // goes to EditData, which returns 0 and shows the failure message.
            CollegeDto collegeDto = _collegeBLL.GetModel(id);
            if (collegeDto != null)
            {
                this.txtName.Text = collegeDto.Name;
                // An image and its delete button appear only when a file name is stored; ShowImg
                // gets the same folder name that UploadImgFile saved the file under.
                if (!string.IsNullOrWhiteSpace(collegeDto.Logo))
                {
                    this.imgLogo.ImageUrl = WebUrls.Instance().ShowImg("Logo", collegeDto.Logo);
                    this.imgLogo.Visible = true;
                    this.btnLogo.Visible = true;
                }
                if (!string.IsNullOrWhiteSpace(collegeDto.Banner))
                {
                    this.imgBanner.ImageUrl = WebUrls.Instance().ShowImg("Banner", collegeDto.Banner);
                    this.imgBanner.Visible = true;
                    this.btnBanner.Visible = true;
                }

                this.txtWeiXin.Text = collegeDto.WeiXin;
                if (!string.IsNullOrWhiteSpace(collegeDto.EwmImg))
                {
                    this.imgEwmImg.ImageUrl = WebUrls.Instance().ShowImg("EWM", collegeDto.EwmImg);
                    this.imgEwmImg.Visible = true;
                    this.btnEwmImg.Visible = true;
                }
                this.txtWeiXinUrl.Text = collegeDto.WeiXinUrl;
                // SelectedValue must match one of rdStatus's items, or ASP.NET throws while
                // binding.
                this.rdStatus.SelectedValue = collegeDto.Status.ToString();
                // The dates are only displayed and never read back; AddData sets both to now, and
                // EditData sets only UpdateDate.
                this.txtCreateDate.Text = collegeDto.CreateDate.ToString("yyyy-MM-dd HH:mm:ss");
                this.txtUpdateDate.Text = collegeDto.UpdateDate.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // A non-numeric hidID throws here and ends up in the catch below as a plain
                // failure.
                int id = Convert.ToInt32(this.hidID.Value);
                int result = 1;
                if (id == 0)
                {
                    result = this.AddData(id);
                }
                else
                {
                    result = this.EditData(id);
                }
                // AddData returns the new ID, EditData returns 1 or 0, and both return -2 for a
                // duplicate name.
                if (result > 0)
                {
                    base.ShowMessageBoxCloseWindow(this.Page, "提示", "提交成功！", "/Admin/Content/CollegeSchoolList.aspx");
                }
                else
                {
                    if (result == -2)
                    {
                        ShowMsg("该学校存在!");
                    }
                    else
                    {
                        ShowMsg("提交失败!");
                    }
                }
            }
            catch
            {
                // An exception raised after _collegeBLL.Add has returned still lands here, so the
                // failure message can appear even though the college row was saved.
                ShowMsg("提交失败!");
            }
        }

        private int AddData(int id)
        {
            CollegeDto model = new CollegeDto();
            model.CreateDate = DateTime.Now;
            model.UpdateDate = DateTime.Now;

        
            model.Name = this.txtName.Text.Trim();
        

            // The duplicate check runs before any upload, so a rejected name saves no files.
            // Quotes are doubled: O'Neil becomes Name='O''Neil'.
            List<CollegeDto> list = _collegeBLL.GetList(null, string.Format("Name='{0}'", model.Name.Replace("'", "''")), "");
            if (list != null && list.Count > 0)
            {
                return -2;
            }

            // Abstract, Circumstances and RecruitStudents have no input on this page and start
            // blank.
            model.Abstract = "";
            
            // UploadImgFile returns "" when no file was chosen or the file was rejected, and
            // BindData then hides the image.
            model.Logo = UploadImgFile(fileLogo.PostedFile, "Logo");
            
            model.Banner = UploadImgFile(fileBanner.PostedFile, "Banner");
            
            model.Circumstances = "";
          
            model.RecruitStudents = "";
            
            model.Status = TypeConverter.StrToInt(rdStatus.SelectedValue);
            model.WeiXin = this.txtWeiXin.Text.Trim();
          
            model.EwmImg = UploadImgFile(fileEwmImg.PostedFile, "EWM");
           
            model.WeiXinUrl = this.txtWeiXinUrl.Text.Trim();
            

            // The return value is used as the new college's ID; a value of 0 or less skips seeding
            // and leads to the failure message.
            int re = _collegeBLL.Add(model);

            if (re > 0)
            {
                //为学校添加默认年级
                AddGrade(re);
                //为学校添加默认报名信息
                AddRegInfo(re);
                //为学校添加报名问题
                AddRegQues(re);
            }

            return re;

        }

        private int EditData(int id)
        {
            // 1 only when the record is found and updated; the duplicate check returns -2.
            int result = 0;

            // Starts from the stored row, so fields this page does not edit, such as Abstract and
            // CreateDate, survive the update.
            CollegeDto model = _collegeBLL.GetModel(id);
            if (model != null)
            {
                model.UpdateDate = DateTime.Now;

              
                model.Name = this.txtName.Text.Trim();
              

                // Leaving out the record's own ID lets it be saved with an unchanged name without
                // counting as a duplicate.
                List<CollegeDto> list = _collegeBLL.GetList(null, string.Format("Name='{0}' AND ID != '{1}'", model.Name.Replace("'", "''"), id), "");
                if (list != null && list.Count > 0)
                {
                    return -2;
                }


                // An empty upload result keeps the old file name, so leaving the picker empty
                // never clears an image; only the delete buttons do that.
                string logo = UploadImgFile(fileLogo.PostedFile, "Logo");
                if(!string.IsNullOrWhiteSpace(logo))
                    model.Logo = logo;
               
                string banner = UploadImgFile(fileBanner.PostedFile, "Banner");
                if(!string.IsNullOrWhiteSpace(banner))
                    model.Banner = banner;
               

                model.Status = TypeConverter.StrToInt(rdStatus.SelectedValue);
                model.WeiXin = this.txtWeiXin.Text.Trim();
                
                string ewmimg = UploadImgFile(fileEwmImg.PostedFile, "EWM");
                if(!string.IsNullOrWhiteSpace(ewmimg))
                    model.EwmImg = ewmimg;
               
                model.WeiXinUrl = this.txtWeiXinUrl.Text.Trim();
                result = _collegeBLL.Update(model) ? 1 : 0;
            }
            return result;
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <param name="path">图片路径</param>
        private string UploadImgFile(HttpPostedFile hpf, string path)
        {
            // Returns "" when the request carries no file for this input.
            if (hpf == null)
            {
                return "";
            }
            // GetFileName drops any client-side directory part, leaving only the name.
            string fileName = System.IO.Path.GetFileName(hpf.FileName); // 原始文件名称
         

            // An empty name means no file was chosen, and that empty name is returned unchanged.
            if (!string.IsNullOrEmpty(fileName))
            {
                // Rejects empty files and files of 315,000,000 bytes or more, returning "" just as
                // when no file was chosen, so callers cannot tell the two apart.
                if (hpf.ContentLength == 0 || hpf.ContentLength >= 315000000)
                {
                    return "";
                }

                string fileEx = System.IO.Path.GetExtension(fileName); //获取上传文件的扩展名
                string[] imgExts = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
                // The extension check ignores case: "Photo.PNG" gives ".png" and is accepted,
                // while ".webp" or a missing extension returns "".
                if (string.IsNullOrEmpty(fileEx) || Array.IndexOf(imgExts, fileEx.ToLowerInvariant()) < 0)
                {
                    return "";
                }
                // Joins year, month, day, hour, second, minute and millisecond without zero
                // padding, adds a random number from 0 to 999, and keeps the original extension.
                string newFileName = DateTime.Now.Year.ToString() + DateTime.Now.Month.ToString() +
                  DateTime.Now.Day.ToString() + 
                  DateTime.Now.Hour.ToString() +
                  DateTime.Now.Second.ToString() +
                  DateTime.Now.Minute.ToString() +
                  DateTime.Now.Millisecond.ToString() +
                  new Random().Next(1000) + fileEx; //随机生成新的文件名

                // The target folder is ~/Upload/img/<path>/; SaveAs throws if that folder is
                // missing, and the submit handler reports this as a failure.
                string Web_filepath = Server.MapPath("~/Upload/img/"+path+"/"); //获取绝对路径
                string NewFileFullName = Web_filepath + newFileName; //设置绝对路径中的新全名
                hpf.SaveAs(NewFileFullName); //保存文件

                // Only the bare file name is returned and stored; the URL is rebuilt later from
                // the folder name.
                fileName = newFileName;
            }
            return fileName;
        }
        /// <summary>
        /// 为学校添加年级
        /// </summary>
        private void AddGrade(int collegeid)
        {
            // Adds five fixed grade labels, newest first, one call each; an exception partway
            // through keeps the rows already added.
            _collegeGradeBLL.Add(new CollegeGradeDto() { 
                CollegeID=collegeid,
                 Grade="2020级" 
            });
            _collegeGradeBLL.Add(new CollegeGradeDto()
            {
                CollegeID = collegeid,
                Grade = "2019级"
            });
            _collegeGradeBLL.Add(new CollegeGradeDto()
            {
                CollegeID = collegeid,
                Grade = "2018级"
            });
            _collegeGradeBLL.Add(new CollegeGradeDto()
            {
                CollegeID = collegeid,
                Grade = "2017级"
            });
            _collegeGradeBLL.Add(new CollegeGradeDto()
            {
                CollegeID = collegeid,
                Grade = "2016级"
            });
        }
        /// <summary>
        /// 为学校添加学校报名信息
        /// </summary>
        private void AddRegInfo(int collegeid)
        {
            
            // Every flag, Status included, starts at 1, so CollegeSchoolResInfo's radio lists must
            // offer a "1" item to bind these values.
            CollegeRegisterInfoDto model = new CollegeRegisterInfoDto();
            model.Area = 1;
            model.Captain = 1;
            model.CardID = 1;
            model.CollegeID = collegeid;
            model.Email = 1;
            model.HighSchool = 1;    
            model.Name = 1;
            model.Phone = 1;
            model.QQ = 1;
            model.Status = 1;
            model.StudentCode = 1;
            model.WeiXin = 1;
            _collegeRegisterInfoBLL.Add(model);
        }
        /// <summary>
        /// 为学校添加报名问题
        /// </summary>
        private void AddRegQues(int collegeid)
        {
            // Four default questions, which stays under CollegeSchoolResInfo's limit of 8.
            _collegeRegisterQuestionBLL.Add(new CollegeRegisterQuestionDto() { CollegeID = collegeid, Question = "个人简介" });
            _collegeRegisterQuestionBLL.Add(new CollegeRegisterQuestionDto() { CollegeID = collegeid, Question = "志愿服务经历"  });
            _collegeRegisterQuestionBLL.Add(new CollegeRegisterQuestionDto() { CollegeID = collegeid, Question = "活动策划或团队合作经历"  });
            _collegeRegisterQuestionBLL.Add(new CollegeRegisterQuestionDto() { CollegeID = collegeid, Question = "骨干工作构想" });
           
        }
        /// <summary>
        /// Maps the shown image URL back to a disk path, deletes that file, then blanks Logo in the
        /// row. The file is gone before the row is read, so a failed lookup shows the failure
        /// message with the file already removed.
        /// </summary>
        protected void btnLogo_Click(object sender, EventArgs e)
        {
            try
            {
                string filep = System.Web.HttpContext.Current.Server.MapPath(this.imgLogo.ImageUrl);
                System.IO.File.Delete(filep);

                CollegeDto model = _collegeBLL.GetModel(Convert.ToInt32(this.hidID.Value));
                
                model.Logo = "";
                _collegeBLL.Update(model);
                
                this.imgLogo.Visible = false;
                this.btnLogo.Visible = false;

                ShowMsg("删除成功!", true);
            }
            catch
            {
                ShowMsg("删除失败!");
            }
        }

        /// <summary>
        /// Same steps as btnLogo_Click, applied to the Banner image and column.
        /// </summary>
        protected void btnBanner_Click(object sender, EventArgs e)
        {
            try
            {
                string filep = System.Web.HttpContext.Current.Server.MapPath(this.imgBanner.ImageUrl);
                System.IO.File.Delete(filep);

                CollegeDto model = _collegeBLL.GetModel(Convert.ToInt32(this.hidID.Value));

                model.Banner = "";
                _collegeBLL.Update(model);

                this.imgBanner.Visible = false;
                this.btnBanner.Visible = false;

                ShowMsg("删除成功!", true);
            }
            catch
            {
                ShowMsg("删除失败!");
            }
        }
        /// <summary>
        /// Same steps as btnLogo_Click, applied to the EwmImg image and column.
        /// </summary>
        protected void btnEwmImg_Click(object sender, EventArgs e)
        {
            try
            {
                string filep = System.Web.HttpContext.Current.Server.MapPath(this.imgEwmImg.ImageUrl);
                System.IO.File.Delete(filep);

                CollegeDto model = _collegeBLL.GetModel(Convert.ToInt32(this.hidID.Value));

                model.EwmImg = "";
                _collegeBLL.Update(model);

                this.imgEwmImg.Visible = false;
                this.btnEwmImg.Visible = false;

                ShowMsg("删除成功!", true);
            }
            catch
            {
                ShowMsg("删除失败!");
            }
        }
    }
}
