/*
 * Add and edit form for a college area record linked to a college. On first load it binds the
 * college list, locking it to the signed-in user's college when that id is positive, then loads
 * the record named by the query-string id. hidID holds the id across postbacks. Submit inserts
 * when the id is 0 and otherwise updates only the area name, because an existing record's college
 * is never changed here.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.Framework;
using Wshelper;
using Commons;
using Commons.Model;
using Commons.BLL;

namespace RegistrationSystem.Admin.Edit
{
    public partial class CollegeAreaEdit : MyPage
    {
        CollegeBLL _collegeBLL = new CollegeBLL();
        CollegeAreaBLL _collegeAreaBLL = new CollegeAreaBLL();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding only on the first request keeps posted input from being replaced before the
            // click handler reads it.
            if (!IsPostBack)
            {
                // Bound first so that BindData can select the record's college.
                BindCollege();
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

        protected void BindCollege()
        {
            List<CollegeDto> collegeList = _collegeBLL.GetList(null, "1=1", "");
            ddlSchool.DataSource = collegeList;
            ddlSchool.DataTextField = "Name";
            ddlSchool.DataValueField = "ID";
            ddlSchool.DataBind();
            // The list has no placeholder item, and a DropDownList reports its first item as
            // selected. An unrestricted user adding a record therefore gets the first college
            // unless they pick another.
            if (CurrentUserCollegeId > 0)
            {
                ddlSchool.SelectedValue = CurrentUserCollegeId.ToString();
                ddlSchool.Enabled = false;
            }
        }
        //初始化数据
        protected void BindData()
        {
            int id = Convert.ToInt32(hidID.Value);
            var  dto = _collegeAreaBLL.GetModel(id);
            if (dto != null)
            {   
                txtName.Text = dto.CollegeAreaName;
                // Editing shows the record's college and locks the list, because EditData never
                // writes CollegeID.
                ddlSchool.SelectedValue = dto.CollegeID.ToString();
                ddlSchool.Enabled = false;
            }
        }

        //提交
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
 
            try
            {
                // Any exception, including a non-numeric hidden id, is caught below and reported
                // as a failed submit.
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
                    ShowMessageBoxCloseWindow(Page, "提示", "提交成功！", "/Admin/CollegeBase/CollegeAreaList.aspx", 100, 100, 1);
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
            var dto = new CollegeAreaDto();
            dto.CollegeAreaName = txtName.Text.Trim();
            // The college comes from the dropdown, which BindCollege may have fixed to the user's
            // own college.
            dto.CollegeID = TypeConverter.StrToInt(ddlSchool.SelectedValue);
            int flag =_collegeAreaBLL.Add(dto);
            return flag;
        }

        //修改某条记录
        private int EditData(int id)
        {
            int flag = 0;
            // Reloading the stored record keeps its CollegeID; only the name is replaced.
            var model = _collegeAreaBLL.GetModel(id);
            if (model != null)
            {
                model.CollegeAreaName = txtName.Text.Trim();
                // Update's bool result becomes 1 or 0, so btnSubmit_Click can test it the same way
                // as the value returned by Add.
                flag = _collegeAreaBLL.Update(model) ? 1 : 0;
            }
            return flag;
        }
    }
}
