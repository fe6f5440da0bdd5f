/*
 * Gives BaseDAL's generic reads and writes to table edu_CollegeFaculty.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeFacultyBLL : BaseDAL<CollegeFacultyDto>
    {
        public CollegeFacultyBLL() : base("edu_CollegeFaculty")
        {
        }
    }
}
