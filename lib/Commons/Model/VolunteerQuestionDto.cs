/*
 * One mem_VolunteerQuestion row: a question's text and answer, keyed to a volunteer.
 */
namespace Commons.Model
{
    public class VolunteerQuestionDto
    {
        public int ID { get; set; }
        public int VolunteerID { get; set; }
        public int QuestionID { get; set; }
        public string Question { get; set; }
        public string Answer { get; set; }
    }
}
