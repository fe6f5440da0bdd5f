using System;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using Commons;
using Commons.BLL;
using Commons.Model;

namespace Web.Framework
{
    /// <summary>
    /// The admin user signed in through forms authentication; the ticket's name is the user's ID.
    /// </summary>
    public static class MyPrincipal
    {
        /// <summary>
        /// One-way hash of a password as stored in mem_User.Password (SHA-256, hex).
        /// </summary>
        public static string EncryptPassword(string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// The signed-in user, or null.
        /// </summary>
        public static UserDto CurrentUser
        {
            get
            {
                HttpContext context = HttpContext.Current;
                if (context == null || context.User == null || !context.User.Identity.IsAuthenticated)
                    return null;
                return new UserBLL().GetModel(TypeConverter.StrToInt(context.User.Identity.Name));
            }
        }

        /// <summary>
        /// Checks the login against mem_User and, when it fits an enabled user, writes the
        /// authentication cookie.
        /// </summary>
        public static bool SignIn(string loginName, string password)
        {
            UserDto user = new UserBLL().GetModelByLoginName(loginName);
            if (user == null || user.Status != 1 || user.Password != EncryptPassword(password))
                return false;
            FormsAuthentication.SetAuthCookie(user.ID.ToString(), false);
            return true;
        }
    }
}
