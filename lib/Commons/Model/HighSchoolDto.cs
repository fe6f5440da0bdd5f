/*
 * One edu_HighSchool row: a school name with province, city and area.
 */
namespace Commons.Model
{
    public class HighSchoolDto
    {
        public int ID { get; set; }
        public string SchoolName { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string Area { get; set; }
    }
}
