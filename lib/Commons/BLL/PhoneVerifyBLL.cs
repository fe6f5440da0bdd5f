using System;
using Commons.DAL;
using Commons.Model;
using Wshelper;

namespace Commons.BLL
{
    public class PhoneVerifyBLL : BaseDAL<PhoneVerifyDto>
    {
        public PhoneVerifyBLL() : base("mem_PhoneVerify")
        {
        }

        /// <summary>
        /// Marks the code as used when it was sent to the phone in the last ten minutes and is
        /// still unused; false when there is no such code.
        /// </summary>
        public bool UseCode(string phone, string code)
        {
            return DbHelper.ExecuteNonQuery("UPDATE " + TableName + " SET IsUse=1 WHERE Phone=@p0 AND Code=@p1 AND IsUse=0 AND Status=1 AND CreateDate>@p2",
                phone, code, DateTime.Now.AddMinutes(-10)) > 0;
        }
    }
}
