/*
 * Gives BaseDAL's generic reads and writes to table edu_CollegeMajor.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeMajorBLL : BaseDAL<CollegeMajorDto>
    {
        public CollegeMajorBLL() : base("edu_CollegeMajor")
        {
        }
    }
}
