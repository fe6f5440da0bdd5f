/*
 * Add and edit form for a material record with a title, remarks, a college and an optional
 * uploaded file. First load binds the colleges whose Status is '1'. For a query-string id it then
 * fills the fields, shows a link to the stored file and makes sure the record's college is in the
 * list. Submit inserts when hidID is 0 and updates the stored record otherwise. Both paths pass
 * the posted file to UploadFile, which saves an accepted file under a generated name and returns
 * that name, or an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Framework;
using Wshelper;
using Commons;
using Commons.Model;
using Commons.BLL;


namespace RegistrationSystem.Admin.Shop.Edit
{
    public partial class MaterialEdit : MyPage
    {
        MaterialBLL _materialBLL = new MaterialBLL();
        CollegeBLL _collegeBLL = new CollegeBLL();
        protected void Page_Load(object sender, EventArgs e)
        {
            // The binds run on first load only, so the posted title, remarks and college survive
            // until the submit handler reads them.
            if (!IsPostBack)
            { 
                BindSchool();
                if (!string.IsNullOrWhiteSpace(Request.QueryString["id"]))
                {
                    hidID.Value = Request.QueryString["id"];
                    BindData();
                }
                else
                {
                    hidID.Value = "0";
                }
            }
        }

        protected void BindSchool()
        { 
            // There is no placeholder and no lock to the user's college, so the first listed
            // college is preselected for a new material.
            List<CollegeDto> schoolList=_collegeBLL.GetList(null,"Status='1'","");
            ddlCollege.DataSource = schoolList;
            ddlCollege.DataTextField = "Name";
            ddlCollege.DataValueField = "ID";
            ddlCollege.DataBind();
        }

        //初始化数据
        protected void BindData()
        {
            int id = Convert.ToInt32(hidID.Value);
            var dto = _materialBLL.GetModel(id);
            if (dto!=null)
            {   
                txtTitle.Text = dto.Title;
                // The link is only shown when a file is stored, and the title used as link text is
                // HTML-encoded.
                if (!string.IsNullOrWhiteSpace(dto.PathUrl))
                { 
                    this.litMaterialFile.Text = "<a target='_blank' href='"+Web.Framework.Html.WebUrls.Instance().ShowFile("Material",dto.PathUrl)+"'>"+HttpUtility.HtmlEncode(dto.Title)+"</a>";
                }
                // The list holds active colleges only, so a material's inactive college is added.
                if (ddlCollege.Items.FindByValue(dto.CollegeID.ToString()) == null)
                {
                    // If the college no longer exists at all, its id is used as the item text so
                    // the selection still works.
                    CollegeDto college = _collegeBLL.GetModel(dto.CollegeID);
                    ddlCollege.Items.Add(new ListItem(college == null ? dto.CollegeID.ToString() : college.Name, dto.CollegeID.ToString()));
                }
                // This cannot fail on a missing item, since the step above makes sure one with
                // this value exists.
                ddlCollege.SelectedValue = dto.CollegeID.ToString();
                txtRemarks.Text = dto.Remarks;
            }
        }

        //提交
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
 
            try
            {
                // Failures in parsing, uploading or saving are caught below and shown as a failed
                // submit.
                int id = Convert.ToInt32(hidID.Value);
                int flag = 1;
                if (id == 0)
                {
                    flag = AddData(id);
                }
                else
                {
                    flag = EditData(id);
                }
                if (flag > 0)
                    ShowMessageBoxCloseWindow(Page, "提示", "提交成功！", "/Admin/Shop/MaterialList.aspx", 100, 100, 1);
                else
                    ShowMsg("提交失败!", false);
            }
            catch
            {
                ShowMsg("提交失败!", false);
            }
        }

        //添加(不存在ID 时添加否则修改)
        private int AddData(int id)
        {
            MaterialDto dto = new MaterialDto();
            dto.CreateDate = DateTime.Now;
            dto.Title = txtTitle.Text.Trim();
            dto.Remarks = txtRemarks.Text.Trim();
            dto.CollegeID = TypeConverter.StrToInt(ddlCollege.SelectedValue);
            dto.Sort = 0;
            dto.Status = 1;
            // PathUrl is empty when no file was sent or the file was refused; the record is still
            // added.
            dto.PathUrl =UploadFile(fileMaterial.PostedFile, "Material");
            int flag =_materialBLL.Add(dto);
            return flag;
        }

        //修改某条记录
        private int EditData(int id)
        {
            int flag = 0;
            var model = _materialBLL.GetModel(id);
            if (model != null)
            {
                model.Title = txtTitle.Text.Trim();
                model.Remarks = txtRemarks.Text.Trim();
                // Unlike the college edit pages, the college of an existing material can be
                // changed.
                model.CollegeID = TypeConverter.StrToInt(ddlCollege.SelectedValue);
                // A new path replaces the stored one only when a file was accepted; otherwise the
                // existing file stays linked.
                string filePath=UploadFile(fileMaterial.PostedFile, "Material");
                if(!string.IsNullOrWhiteSpace(filePath))
                    model.PathUrl = filePath;
                flag = _materialBLL.Update(model) ? 1 : 0;
            }
            return flag;
        }

        //上传文件
        private string UploadFile(HttpPostedFile hpf, string path)
        {
            // Each refusal returns an empty string, which both callers read as "no new file".
            if (hpf == null)
                return "";
            // GetFileName strips any folder part from the client's file name. An empty name means
            // no file was chosen, and that empty string is what gets returned.
            string fileName = Path.GetFileName(hpf.FileName);
            if (!string.IsNullOrEmpty(fileName))
            {
                // Files of zero bytes, or of 315000000 bytes or more, are refused.
                if (hpf.ContentLength == 0 || hpf.ContentLength >= 315000000)
                    return "";
                string ext = Path.GetExtension(fileName);
                // Only document, archive, image and media files are kept: the folder is served, so
                // a script file saved there would run when requested.
                string[] fileExts = { ".pdf", ".doc", ".docx", ".xls", ".xlsx", ".ppt", ".pptx", ".txt", ".zip", ".rar", ".7z", ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".mp3", ".mp4" };
                // The extension is lower-cased, so .PDF and .pdf are both accepted; a name with no
                // extension is refused.
                if (string.IsNullOrEmpty(ext) || Array.IndexOf(fileExts, ext.ToLowerInvariant()) < 0)
                    return "";
                DateTime now = DateTime.Now;
                // The stored name joins year, month, day, hour, second, minute and millisecond
                // without padding or separators. A random number from 0 to 999 and the original
                // extension follow, so the client's own file name is not kept.
                fileName = now.Year.ToString() + now.Month.ToString() + now.Day.ToString() + now.Hour.ToString()
                    + now.Second.ToString() + now.Minute.ToString() + now.Millisecond.ToString()
                    + new Random().Next(1000).ToString() + ext;
                // The folder is not created here. If it is missing, SaveAs throws and the submit
                // handler reports failure.
                string dir = Server.MapPath("~/Upload/file/" + path + "/");
                hpf.SaveAs(dir + fileName);
            }
            // Only the generated name is returned, without the folder; BindData later passes it to
            // ShowFile with the same "Material" key.
            return fileName;
        }
    }
}
