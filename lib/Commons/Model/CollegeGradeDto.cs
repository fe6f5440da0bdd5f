/*
 * One edu_CollegeGrade row: a grade value belonging to a college.
 */
namespace Commons.Model
{
    public class CollegeGradeDto
    {
        public int ID { get; set; }
        public int CollegeID { get; set; }
        public string Grade { get; set; }
    }
}
