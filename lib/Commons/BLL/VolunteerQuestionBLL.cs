/*
 * Reads and writes mem_VolunteerQuestion through BaseDAL, and clears one volunteer's answers.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class VolunteerQuestionBLL : BaseDAL<VolunteerQuestionDto>
    {
        public VolunteerQuestionBLL() : base("mem_VolunteerQuestion")
        {
        }

        /// <summary>
        /// Returns the number of rows deleted.
        /// </summary>
        public int DeleteByVolId(int volunteerId)
        {
            return DeleteBy("VolunteerID", volunteerId);
        }
    }
}
