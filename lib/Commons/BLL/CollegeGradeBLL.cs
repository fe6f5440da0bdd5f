/*
 * Gives BaseDAL's generic reads and writes to table edu_CollegeGrade.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeGradeBLL : BaseDAL<CollegeGradeDto>
    {
        public CollegeGradeBLL() : base("edu_CollegeGrade")
        {
        }
    }
}
