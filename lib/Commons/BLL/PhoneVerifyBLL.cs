using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class PhoneVerifyBLL : BaseDAL<PhoneVerifyDto>
    {
        public PhoneVerifyBLL() : base("mem_PhoneVerify")
        {
        }
    }
}
