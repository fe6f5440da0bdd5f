/*
 * Gives BaseDAL's generic reads and writes to table edu_CollegeArea.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeAreaBLL : BaseDAL<CollegeAreaDto>
    {
        public CollegeAreaBLL() : base("edu_CollegeArea")
        {
        }
    }
}
