/*
 * One edu_CollegeRegisterInfo row, fetched per college by GetModelByCollegeId; every field besides
 * ID and CollegeID is an int.
 */
namespace Commons.Model
{
    public class CollegeRegisterInfoDto
    {
        public int ID { get; set; }
        public int CollegeID { get; set; }
        /// <summary>
        /// A NULL column leaves 0 in these int fields.
        /// </summary>
        public int Name { get; set; }
        public int StudentCode { get; set; }
        public int Phone { get; set; }
        public int QQ { get; set; }
        public int WeiXin { get; set; }
        public int Email { get; set; }
        public int CardID { get; set; }
        public int Area { get; set; }
        public int HighSchool { get; set; }
        public int Captain { get; set; }
        public int Status { get; set; }
    }
}
