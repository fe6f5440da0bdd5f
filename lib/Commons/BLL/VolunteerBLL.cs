/*
 * Gives BaseDAL's generic reads and writes to table mem_Volunteer.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class VolunteerBLL : BaseDAL<VolunteerDto>
    {
        public VolunteerBLL() : base("mem_Volunteer")
        {
        }
    }
}
