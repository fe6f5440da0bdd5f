using System.Collections.Generic;
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class CollegeRegisterInfoBLL : BaseDAL<CollegeRegisterInfoDto>
    {
        public CollegeRegisterInfoBLL() : base("edu_CollegeRegisterInfo")
        {
        }

        public CollegeRegisterInfoDto GetModelByCollegeId(int collegeId)
        {
            List<CollegeRegisterInfoDto> list = GetListBy("CollegeID", collegeId);
            return list.Count > 0 ? list[0] : null;
        }
    }
}
