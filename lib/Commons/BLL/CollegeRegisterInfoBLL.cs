/*
 * Reads and writes table edu_CollegeRegisterInfo through BaseDAL, and finds a college's row by
 * CollegeID.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeRegisterInfoBLL : BaseDAL<CollegeRegisterInfoDto>
    {
        public CollegeRegisterInfoBLL() : base("edu_CollegeRegisterInfo")
        {
        }

        /// <summary>
        /// The lowest-ID row for the college, or null.
        /// </summary>
        public CollegeRegisterInfoDto GetModelByCollegeId(int collegeId)
        {
            return GetModelBy("CollegeID", collegeId);
        }
    }
}
