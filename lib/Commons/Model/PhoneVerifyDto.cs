/*
 * One mem_PhoneVerify row; UseCode accepts it only with IsUse 0, Status 1 and CreateDate under ten
 * minutes old.
 */
using System;

namespace Commons.Model
{
    public class PhoneVerifyDto
    {
        public int ID { get; set; }
        public string Phone { get; set; }
        public string Code { get; set; }
        public int IsUse { get; set; }
        public int ItemType { get; set; }
        public int Status { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
