/*
 * Edit form for a user account. On first load it fills the college list and, when the query string
 * carries an id, loads that user and their role into the controls; otherwise it marks the form as
 * new with id 0. The hidden field hidID carries that id across postbacks. The submit handler uses
 * it to choose between inserting a new user with one role and updating an existing user while
 * syncing every role option. A positive result shows a message box that points back to the admin
 * list; an exception or a non-positive result shows a failure message.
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
    public partial class AdminEdit : MyPage
    {
        /// <summary>
        /// Business-layer helpers are created with the page. ASP.NET builds a new page object for
        /// each request, so these instances last for one request only.
        /// </summary>
        UserBLL _userBLL = new UserBLL();
        RoleBLL _roleBLL = new RoleBLL();
        CollegeBLL _collegeBLL = new CollegeBLL();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls keep their values in view state. Binding only on the first request stops a
            // postback from wiping what the user typed before the click handler reads it.
            if (!IsPostBack)
            {
                // The college list must be bound before BindData, because setting SelectedValue to
                // the user's college needs that item to exist already.
                BindCollege();
                if (!string.IsNullOrWhiteSpace(Request.QueryString["id"]))
                {
                    hidID.Value = Request.QueryString["id"];
                    BindData();
                }
                else
                {
                    // An id of 0 tells btnSubmit_Click to add a new record instead of updating
                    // one.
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
            // The placeholder with value 0 stands for no college; AddData and EditData test for 0
            // to decide whether to store a college name.
            ddlSchool.Items.Insert(0, new ListItem() { Value = "0", Text = "选择学校" });
        }
        //初始化数据
        protected void BindData()
        {
            // A non-numeric id in the query string makes Convert.ToInt32 throw here, and Page_Load
            // does not catch it.
            int id = Convert.ToInt32(hidID.Value);
            var  dto = _userBLL.GetModel(id);
            if (dto != null)
            {   
                txtUserName.Text = dto.LoginName;
                txtRealName.Text = dto.RealName;
                txtPhone.Text = dto.Phone;
                // SelectedValue throws if no item has this value; a user with CollegeId 0 matches
                // the placeholder item.
                ddlSchool.SelectedValue = dto.CollegeId.ToString();
                var roleList = _roleBLL.GetUserRoles(dto.ID);
                // The role list allows one selection, so each assignment replaces the previous one
                // and the last role returned is the one shown; for roles 2 then 5 the control ends
                // on 5.
                foreach (var role in roleList)
                {
                    rdRole.SelectedValue = role.ID.ToString();
                }
            }
        }

        //提交
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
 
            try
            {
                // Parse errors and failures inside AddData or EditData all land in the catch and
                // show the same failure message.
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
                // Both paths return a positive number on success: AddData returns the value from
                // Add, and EditData returns 1.
                if (flag > 0)
                    ShowMessageBoxCloseWindow(Page, "提示", "提交成功！", "/Admin/Content/AdminList.aspx", 100, 100, 1);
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
            // New accounts start unlocked and active, with a login count of 0 and both timestamps
            // set to now.
            var dto = new UserDto();
            dto.CreateDate = DateTime.Now;
            dto.IsLocked = 0;
            dto.LoginCount = 0;
            dto.LoginDate = DateTime.Now;
            dto.LoginName = txtUserName.Text.Trim();
            // The password is encrypted even if the box is empty, whereas EditData keeps the old
            // password when the box is blank.
            dto.Password = MyPrincipal.EncryptPassword(txtPassWord.Text);
            dto.Phone = txtPhone.Text.Trim();
            dto.RealName = txtRealName.Text.Trim();
            dto.Sex = 0;
            dto.Status = 1;
            dto.CollegeId=TypeConverter.StrToInt(ddlSchool.SelectedValue);
            // Value 0 is the placeholder, whose text is not a college name. CollegeName is only
            // set for a real choice and otherwise keeps the DTO default.
            if(dto.CollegeId!=0)
            {
                dto.CollegeName=ddlSchool.SelectedItem.Text;
            }
            // The result of Add is passed below as the new user's id, so the role is only linked
            // after the insert returns a positive value.
            int flag =_userBLL.Add(dto);
            //添加角色
            if(flag>0)
            {
                _roleBLL.AddUserRole(flag,TypeConverter.StrToInt(rdRole.SelectedValue));
            }
            return flag;
        }

        //修改某条记录
        private int EditData(int id)
        {
            int flag = 0;
            // The stored record is reloaded rather than built fresh, so fields the form does not
            // show, such as status or login count, keep their values.
            var model = _userBLL.GetModel(id);
            if (model != null)
            {
                model.LoginName = txtUserName.Text.Trim();
                model.Phone =txtPhone.Text.Trim();
                model.RealName = txtRealName.Text.Trim();
                // A blank password box leaves the stored password unchanged.
                if (!string.IsNullOrWhiteSpace(txtPassWord.Text))
                    model.Password = MyPrincipal.EncryptPassword(txtPassWord.Text);
                model.CollegeId = TypeConverter.StrToInt(ddlSchool.SelectedValue);
                if (model.CollegeId != 0)
                {
                    model.CollegeName = ddlSchool.SelectedItem.Text;
                }
                else
                {
                    // Choosing the placeholder clears the stored college name so it no longer
                    // shows the old college.
                    model.CollegeName = null;
                }
                flag = _userBLL.Update(model) ? 1 : 0;
                // Roles are only changed once the user update has succeeded.
                if (flag == 1)
                {
                    // Every option is visited: the selected one is added and all others are
                    // removed. With options 1, 2 and 3 and 2 selected, the calls are Remove 1, Add
                    // 2, Remove 3, which leaves one role.
                    for (int i = 0; i < rdRole.Items.Count; i++)
                    {
                        int roleId = TypeConverter.StrToInt(rdRole.Items[i].Value);
                        if (rdRole.Items[i].Selected)
                        {
                            _roleBLL.AddUserRole(id, roleId);
                        }
                        else
                        {
                            _roleBLL.RemoveUserRole(id, roleId);
                        }
                    }
                }
            }
            return flag;
        }
    }
}
