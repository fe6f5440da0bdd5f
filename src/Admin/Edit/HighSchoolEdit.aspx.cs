/*
 * Lets an admin create or edit a high school's name, province, city and area. Page_Load stores the
 * query-string id in hidID, or "0" when there is none, and binds the form on first load.
 * btnSubmit_Click reads hidID, calls AddData for 0 and EditData otherwise, and maps -2 to the
 * duplicate message and a positive result to success. A duplicate means all four trimmed values
 * match another row.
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
using Web.Framework.Html;
namespace RegistrationSystem.Admin.Edit
{
    public partial class HighSchoolEdit : Web.Framework.MyPage
    {
        private HighSchoolBLL _highSchoolBLL = new HighSchoolBLL();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Binds only on the first request, so a postback keeps the values the admin typed.
            if (!IsPostBack)
            {
                if (!string.IsNullOrWhiteSpace(Request.QueryString["id"]))
                {
                    this.hidID.Value = Request.QueryString["id"];
                   
                    BindData();
                }
                else
                {
                    // "0" sends the submit to AddData.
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
            HighSchoolDto dto = _highSchoolBLL.GetModel(id);
            // When no row is found the fields stay empty, and a submit then goes to EditData,
            // which returns 0.
            if (dto != null)
            {
                this.txtName.Text = dto.SchoolName;
                this.txtProvince.Text = dto.Province;
                this.txtCity.Text = dto.City;
                this.txtArea.Text = dto.Area;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // A non-numeric hidID throws here and is reported as a failure by the catch.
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
                if (result > 0)
                {
                    base.ShowMessageBoxCloseWindow(this.Page, "提示", "提交成功！", "/Admin/Content/HighSchoolList.aspx");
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
                ShowMsg("提交失败!");
            }
        }

        private int AddData(int id)
        {
            HighSchoolDto dto = new HighSchoolDto();

            dto.SchoolName = this.txtName.Text.Trim();
            dto.Province = this.txtProvince.Text.Trim();
            dto.City = this.txtCity.Text.Trim();
            dto.Area = this.txtArea.Text.Trim();

            // Only an exact match on all four fields counts as a duplicate, so the same school
            // name in another city is allowed. Single quotes are doubled, so Xi'an becomes
            // City='Xi''an'.
            List<HighSchoolDto> list = _highSchoolBLL.GetList(null, string.Format("Province='{0}' \r\nAND City='{1}' AND Area='{2}' AND SchoolName='{3}'", dto.Province.Replace("'", "''"), dto.City.Replace("'", "''"), dto.Area.Replace("'", "''"), dto.SchoolName.Replace("'", "''")), "");
            if (list != null && list.Count > 0)
            {
                return -2;
            }
           

            // Any positive return from Add counts as success in btnSubmit_Click.
            int re = _highSchoolBLL.Add(dto);


            return re;

        }

        private int EditData(int id)
        {
            // 1 only when the record is found and updated, so a stale id reports failure.
            int result = 0;

            // Starts from the stored row, so columns this page does not show are kept on update.
            HighSchoolDto dto = _highSchoolBLL.GetModel(id);
            if (dto != null)
            {

                dto.SchoolName = this.txtName.Text.Trim();
                dto.Province = this.txtProvince.Text.Trim();
                dto.City = this.txtCity.Text.Trim();
                dto.Area = this.txtArea.Text.Trim();

                // Leaving out the row's own ID lets it be saved unchanged without matching itself
                // as a duplicate.
                List<HighSchoolDto> list = _highSchoolBLL.GetList(null, string.Format("Province='{0}' \r\nAND City='{1}' AND Area='{2}' AND SchoolName='{3}' AND ID != '{4}'", dto.Province.Replace("'", "''"), dto.City.Replace("'", "''"), dto.Area.Replace("'", "''"), dto.SchoolName.Replace("'", "''"),dto.ID), "");
                if (list != null && list.Count > 0)
                {
                    return -2;
                }
               

                // Update's bool becomes 1 or 0 for the result check in btnSubmit_Click.
                result = _highSchoolBLL.Update(dto) ? 1 : 0;
            }
            return result;
        }

    }
}
