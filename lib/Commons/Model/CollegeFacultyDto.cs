/*
 * One edu_CollegeFaculty row: a faculty name belonging to a college.
 */
namespace Commons.Model
{
    public class CollegeFacultyDto
    {
        public int ID { get; set; }
        public int CollegeID { get; set; }
        public string CollegeFacultyName { get; set; }
    }
}
