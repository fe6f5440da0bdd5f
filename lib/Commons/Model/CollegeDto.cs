/*
 * One edu_College row as BaseDAL maps it, column names matching the property names.
 */
using System;

namespace Commons.Model
{
    public class CollegeDto
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Abstract { get; set; }
        public string Logo { get; set; }
        public string Banner { get; set; }
        public string Circumstances { get; set; }
        public string RecruitStudents { get; set; }
        public string WeiXin { get; set; }
        public string EwmImg { get; set; }
        public string WeiXinUrl { get; set; }
        public int Status { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Non-nullable dates: a NULL column leaves DateTime.MinValue, and Add inserts whatever the
        /// property holds.
        /// </summary>
        public DateTime UpdateDate { get; set; }
    }
}
