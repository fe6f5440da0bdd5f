/*
 * Drives the high-school edit page through a signed-in Browser and checks the results with Site
 * queries. One test adds a school under a fresh name, reloads it by ID, renames it, then posts a
 * new school under the renamed name and expects it to be refused. The other shows that an
 * anonymous request lands on the login page.
 */
using System.Collections.Generic;
using Xunit;

namespace RegistrationSystem.Tests
{
    public class HighSchoolEditTests
    {
        [Fact]
        public void AddsEditsAndRefusesADuplicateHighSchool()
        {
            Browser browser = Browser.SignedIn();
            string name = Site.Unique("一中");
            var fields = new Dictionary<string, string> { { "txtProvince", "江苏" }, { "txtCity", "南京" }, { "txtArea", "鼓楼" }, { "txtName", name } };

            browser.Get("/Admin/Edit/HighSchoolEdit.aspx");
            Assert.Contains("提交成功", browser.Post("btnSubmit", fields));
            // The ID is read back by the unique name; later steps address the row by this ID.
            int id = (int)Site.Scalar("SELECT ID FROM edu_HighSchool WHERE SchoolName=@p0", name);

            browser.Get("/Admin/Edit/HighSchoolEdit.aspx?id=" + id);
            Assert.Equal(name, browser.Value("txtName"));
            // Only txtName is given, and the other fields go back as the page loaded them, because
            // Post starts from the page's current values.
            browser.Post("btnSubmit", new Dictionary<string, string> { { "txtName", name + "改" } });
            Assert.Equal(name + "改", Site.Scalar("SELECT SchoolName FROM edu_HighSchool WHERE ID=@p0", id));

            fields["txtName"] = name + "改";
            browser.Get("/Admin/Edit/HighSchoolEdit.aspx");
            Assert.Contains("该学校存在!", browser.Post("btnSubmit", fields));
            // A count of one shows the refused post added no second row.
            Assert.Equal(1L, Site.Scalar("SELECT count(*) FROM edu_HighSchool WHERE SchoolName=@p0", name + "改"));
        }

        [Fact]
        public void AnonymousUserIsSentToTheLogin()
        {
            Browser browser = new Browser();
            browser.Get("/Admin/Edit/HighSchoolEdit.aspx");
            // HttpClient follows the redirect, so the final request URI holds the login path.
            Assert.Contains("/Admin/Login.aspx", browser.Response.RequestMessage.RequestUri.ToString());
            browser.Post("btnLogin", new Dictionary<string, string> { { "txtUserName", "admin" }, { "txtPassWord", "wrong" } });
            Assert.Contains("用户名或密码错误", browser.Html);
        }
    }
}
