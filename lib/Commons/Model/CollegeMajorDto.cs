/*
 * One edu_CollegeMajor row: a major under a college and faculty.
 */
namespace Commons.Model
{
    public class CollegeMajorDto
    {
        public int ID { get; set; }
        public int CollegeID { get; set; }
        public int CollegeFacultyID { get; set; }
        public string MajorName { get; set; }
    }
}
