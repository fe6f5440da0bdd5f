/*
 * One edu_CollegeRegisterQuestion row: question text belonging to a college.
 */
namespace Commons.Model
{
    public class CollegeRegisterQuestionDto
    {
        public int ID { get; set; }
        public int CollegeID { get; set; }
        public string Question { get; set; }
    }
}
