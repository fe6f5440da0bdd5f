/*
 * Site settings row; MyContext.Config reads the one with ID 1.
 */
namespace Commons.Model
{
    public class SiteConfigDto
    {
        public int ID { get; set; }
        public int VolunteerYear { get; set; }
        public string CollegeName { get; set; }
    }
}
