/*
 * Request classes whose fields HelperMethod.StreamToMethod fills from the posted JSON body with
 * Json.NET's PopulateObject. A key absent from the body, or an empty body, leaves the field at its
 * default (0 or null). The BaseInfo tests post objects such as { collegeid } and { province, city,
 * area } that map onto these.
 */
namespace RegistrationSystem.REST.Common
{
    // The JSON bodies that the mini-program posts.

    public class CollegeInfoRequest
    {
        public int collegeid;
    }

    public class HighSchoolRequest
    {
        public string province;
        public string city;
        public string area;
    }

    public class UserRequest
    {
        public int userid;
    }

    public class TeamRequest
    {
        public int userid;
        public string province;
        public string city;
        public string area;
        public string highschool;
    }

    public class VolunteerPhoneRequest
    {
        public string Phone;
        public int userid;
        /// <summary>
        /// The code that SendPhone sent to Phone.
        /// </summary>
        public string code;
    }

    public class VolunteerQuestionRequest
    {
        public int volunteerid;
        /// <summary>
        /// A JSON list of QuestionAnswer.
        /// </summary>
        public string question;
    }

    public class QuestionAnswer
    {
        public int id;
        public string question;
        public string answer;
    }

    public class VolunteerRegRequest
    {
        /// <summary>
        /// Every field here is a string, ids included, so numbers must be parsed by whoever reads
        /// them.
        /// </summary>
        public string userid;
        public string collegeid;
        public string name;
        public string studentcode;
        public string phone;
        public string qq;
        public string weixin;
        public string email;
        public string cardid;
        public string collegearea;
        public string faculty;
        public string major;
        public string grade;
        public string province;
        public string city;
        public string area;
        public string highschool;
        public string isapplycaptain;
    }
}
