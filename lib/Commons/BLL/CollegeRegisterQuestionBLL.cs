/*
 * Reads and writes table edu_CollegeRegisterQuestion through BaseDAL, and clears one college's
 * questions.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeRegisterQuestionBLL : BaseDAL<CollegeRegisterQuestionDto>
    {
        public CollegeRegisterQuestionBLL() : base("edu_CollegeRegisterQuestion")
        {
        }

        /// <summary>
        /// Returns how many rows were deleted, 0 when the college has none.
        /// </summary>
        public int DeleteByCollegeId(int collegeId)
        {
            return DeleteBy("CollegeID", collegeId);
        }
    }
}
