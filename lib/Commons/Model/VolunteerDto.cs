/*
 * One mem_Volunteer row as BaseDAL maps it; its question answers live in mem_VolunteerQuestion
 * under VolunteerID.
 */
using System;

namespace Commons.Model
{
    public class VolunteerDto
    {
        public int ID { get; set; }
        public int UserID { get; set; }
        public int Year { get; set; }
        /// <summary>
        /// College choices are stored as text names, not as IDs of the edu_College tables.
        /// </summary>
        public string School { get; set; }
        public string CollegeArea { get; set; }
        public string CollegeFaculty { get; set; }
        public string CollegeMajor { get; set; }
        public string CollegeGrade { get; set; }
        public string StudentCode { get; set; }
        public string Name { get; set; }
        public int Sex { get; set; }
        public string CardID { get; set; }
        public string Phone { get; set; }
        public string WeiXin { get; set; }
        public string QQ { get; set; }
        public string Email { get; set; }
        public string TargetProvince { get; set; }
        public string TargetCity { get; set; }
        public string TargetArea { get; set; }
        public string HighSchool { get; set; }
        /// <summary>
        /// Flag fields are ints; ToList converts each column value with Convert.ChangeType, so the
        /// column must convert to int.
        /// </summary>
        public int IsApplyCaptain { get; set; }
        public int IsCaptain { get; set; }
        public int IsAdjustment { get; set; }
        public int IsRegister { get; set; }
        public string Remarks { get; set; }
        public string FZPerson { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// A NULL column leaves DateTime.MinValue here, and Add inserts whatever the property
        /// holds, DateTime.MinValue if never set.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public DateTime UpdateDate { get; set; }
    }
}
