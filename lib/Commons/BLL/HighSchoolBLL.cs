/*
 * Gives BaseDAL's generic reads and writes to table edu_HighSchool.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class HighSchoolBLL : BaseDAL<HighSchoolDto>
    {
        public HighSchoolBLL() : base("edu_HighSchool")
        {
        }
    }
}
