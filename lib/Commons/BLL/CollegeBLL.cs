/*
 * Gives BaseDAL's generic reads and writes to table edu_College.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeBLL : BaseDAL<CollegeDto>
    {
        public CollegeBLL() : base("edu_College")
        {
        }
    }
}
