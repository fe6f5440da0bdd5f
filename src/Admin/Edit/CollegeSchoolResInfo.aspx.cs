/*
 * Lets an admin choose, for one college, which registration fields are used, through eleven radio
 * lists tied to its CollegeRegisterInfo row, and edit its list of free-text questions, at most 8.
 * The questions sit in a Repeater. On every postback Page_Load rebuilds queslist from the
 * repeater's text boxes before any click handler runs, so adding or deleting a row keeps the typed
 * text. Submit updates the settings row, deletes all of the college's questions and inserts again
 * each box that is not blank.
 */
using Commons;
using Commons.BLL;
using Commons.Model;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Framework.Controls;

namespace RegistrationSystem.Admin.Edit
{
    public partial class CollegeSchoolResInfo : Web.Framework.MyPage
    {
        private CollegeRegisterInfoBLL _collegeRegisterInfoBLL = new CollegeRegisterInfoBLL();

        private CollegeBLL _collegeBLL = new CollegeBLL();

        private CollegeRegisterQuestionBLL _collegeRegisterQuestionBLL = new CollegeRegisterQuestionBLL();


        /// <summary>
        /// This request's university ID, question list and count: each postback reads them back
        /// from its own form, so two staff editing at once keep apart.
        /// </summary>
        private List<CollegeRegisterQuestionDto> queslist = new List<CollegeRegisterQuestionDto>();

        private int Id = 0;
        /// <summary>
        /// Tracks how many question rows there are; it starts at 1 so the blank placeholder row
        /// gets ID 1.
        /// </summary>
        private int quesnum = 1;
        protected void Page_Load(object sender, EventArgs e)
        {
            // With no id in the query string BindData is not called, and Id stays 0.
            if (!IsPostBack)
            {
                if (!string.IsNullOrWhiteSpace(Request.QueryString["id"]))
                {
                    this.hidID.Value = Request.QueryString["id"];
                    Id = Convert.ToInt32(this.hidID.Value);
                    BindData();
                }
            }
            else
            {
                // The questions as typed in the boxes, so adding or deleting one keeps the text.
                Id = TypeConverter.StrToInt(this.hidID.Value);
                // In the WebForms lifecycle Page_Load runs before postback event handlers, so the
                // handlers below see this rebuilt list. Every repeater item must contain a TextBox
                // named txtQues.
                foreach (RepeaterItem item in rt_List.Items)
                    queslist.Add(new CollegeRegisterQuestionDto() { CollegeID = Id, Question = (item.FindControl("txtQues") as TextBox).Text });
                quesnum = queslist.Count;
            }
        }

        protected void BindData()
        {
            // The questions below load even when no settings row exists, but the college name is
            // filled only when one does.
            CollegeRegisterInfoDto model = _collegeRegisterInfoBLL.GetModelByCollegeId(Id);
            if (model != null)
            {
                CollegeDto college = _collegeBLL.GetModel(Id);
                this.txtName.Text = college.Name;

                this.rdName.SelectedValue = model.Name.ToString();
                this.rdStudentCode.SelectedValue = model.StudentCode.ToString();
                this.rdPhone.SelectedValue = model.Phone.ToString();
                this.rdQQ.SelectedValue = model.QQ.ToString();
                this.rdWeiXin.SelectedValue = model.WeiXin.ToString();
                this.rdEmail.SelectedValue = model.Email.ToString();
                this.rdCardID.SelectedValue = model.CardID.ToString();
                this.rdArea.SelectedValue = model.Area.ToString();
                this.rdHighSchool.SelectedValue = model.HighSchool.ToString();
                this.rdCaptain.SelectedValue = model.Captain.ToString();
                this.rdStatus.SelectedValue = model.Status.ToString();
            }

            // Sorted by ID so the questions appear in the order they were inserted.
            queslist = _collegeRegisterQuestionBLL.GetList(null, string.Format("CollegeID='{0}'",Id), "ID ASC");
            if (queslist == null)
            {
                queslist = new List<CollegeRegisterQuestionDto>();
            }
            // An empty list gets one blank row, so there is a box to type into; submit skips blank
            // boxes.
            if (queslist.Count == 0)
            {
                queslist.Add(new CollegeRegisterQuestionDto() { CollegeID = Id, ID = quesnum, Question = "" });
            }
            quesnum = queslist.Count;
            rt_List.DataSource = queslist;
            rt_List.DataBind();
        }

        protected void btnAddQuestion_Click(object sender, EventArgs e)
        {
            // quesnum equals the row count, so with 8 rows the message blocks a ninth; with 7 rows
            // it becomes 8 and one blank row is added.
            if (quesnum == 8)
            {
                base.ShowMessageBoxNORefresh(this.Page, "提示", "问题不能超过8个");

            }
            else
            {
                quesnum = quesnum + 1;
                // The ID only fills the new row; submit does not read IDs.
                queslist.Add(new CollegeRegisterQuestionDto() { CollegeID = Id, ID = quesnum,Question="" });
                rt_List.DataSource = queslist;
                rt_List.DataBind();
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // A missing settings row makes model null and throws before anything is written,
                // so the catch shows the failure message.
                CollegeRegisterInfoDto model = _collegeRegisterInfoBLL.GetModelByCollegeId(Id);
                model.Name = TypeConverter.StrToInt(this.rdName.SelectedValue);
                model.StudentCode = TypeConverter.StrToInt(this.rdStudentCode.SelectedValue);
                model.Phone = TypeConverter.StrToInt(this.rdPhone.SelectedValue);
                model.QQ = TypeConverter.StrToInt(this.rdQQ.SelectedValue);
                model.WeiXin = TypeConverter.StrToInt(this.rdWeiXin.SelectedValue);
                model.Email = TypeConverter.StrToInt(this.rdEmail.SelectedValue);
                model.CardID = TypeConverter.StrToInt(this.rdCardID.SelectedValue);
                model.Area = TypeConverter.StrToInt(this.rdArea.SelectedValue);
                model.HighSchool = TypeConverter.StrToInt(this.rdHighSchool.SelectedValue);
                model.Captain = TypeConverter.StrToInt(this.rdCaptain.SelectedValue);
                model.Status = TypeConverter.StrToInt(this.rdStatus.SelectedValue);
                _collegeRegisterInfoBLL.Update(model);
                // Delete then insert again: question IDs change on every save, and an exception
                // inside the loop keeps only the questions added before it.
                _collegeRegisterQuestionBLL.DeleteByCollegeId(Id);
                foreach (RepeaterItem item in rt_List.Items)
                {
                    TextBox txtques = item.FindControl("txtQues") as TextBox;
                    // Blank boxes are dropped, so placeholder rows never become empty questions;
                    // the text is trimmed before saving.
                    if (!string.IsNullOrWhiteSpace(txtques.Text))
                    {
                        CollegeRegisterQuestionDto ques = new CollegeRegisterQuestionDto();
                        ques.CollegeID = Id;
                        ques.Question = txtques.Text.Trim();
                        _collegeRegisterQuestionBLL.Add(ques);
                    }
                }

                base.ShowMessageBoxCloseWindow(this.Page, "提示", "提交成功！", "/Admin/Content/CollegeSchoolList.aspx");
            }
            catch (Exception)
            {
                ShowMsg("提交失败!");
            }
        }

        protected void rt_List_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "Delete")
            {
                int index = Convert.ToInt32(e.CommandArgument);
                // CommandArgument must be the item's row index into queslist; quesnum follows the
                // list's count so the cap of 8 counts the questions that remain.
                queslist.Remove(queslist[index]);
                quesnum = queslist.Count;
                // Binds the shortened list again so the page shows it at once.
                rt_List.DataSource = queslist;
                rt_List.DataBind();
            }
        }
    }
}
