using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class UserBLL : BaseDAL<UserDto>
    {
        public UserBLL() : base("mem_User")
        {
        }

        /// <summary>
        /// The user who signs in with this login name, or null.
        /// </summary>
        public UserDto GetModelByLoginName(string loginName)
        {
            return GetModelBy("LoginName", loginName);
        }
    }
}
