/*
 * One mem_User row, looked up by ID or LoginName and checked at sign-in.
 */
using System;

namespace Commons.Model
{
    public class UserDto
    {
        public int ID { get; set; }
        public string LoginName { get; set; }
        /// <summary>
        /// Lowercase hex SHA-256 from EncryptPassword, compared as text at sign-in.
        /// </summary>
        public string Password { get; set; }
        public string RealName { get; set; }
        public string Phone { get; set; }
        public string Logo { get; set; }
        public int Sex { get; set; }
        public int Status { get; set; }
        public int IsLocked { get; set; }
        public int LoginCount { get; set; }
        public DateTime LoginDate { get; set; }
        /// <summary>
        /// 0 means no college, as MyPage reads it.
        /// </summary>
        public int CollegeId { get; set; }
        public string CollegeName { get; set; }
        /// <summary>
        /// Nullable, so a NULL column stays null rather than 0.
        /// </summary>
        public decimal? DivideMoney { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
