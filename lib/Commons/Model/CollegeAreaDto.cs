/*
 * One edu_CollegeArea row: an area name belonging to a college.
 */
namespace Commons.Model
{
    public class CollegeAreaDto
    {
        public int ID { get; set; }
        public int CollegeID { get; set; }
        public string CollegeAreaName { get; set; }
    }
}
