/*
 * Checks the SMS-code service's limits: it posts to SendPhone twice, then backdates and adds
 * mem_PhoneVerify rows so the service sees three sends within two hours.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace RegistrationSystem.Tests
{
    public class SendPhoneTests
    {
        [Fact]
        public void SendsACodeOnceInTenMinutesAndThreeTimesInTwoHours()
        {
            // A random eleven-digit number starting 139 keeps earlier runs' rows from counting
            // against this phone.
            string phone = "139" + new System.Random().Next(10000000, 99999999);
            Assert.Equal("ok", (string)Rest.Post("Shop/SendPhone.svc/" + phone)["status"]);
            string code = (string)Site.Scalar("SELECT Code FROM mem_PhoneVerify WHERE Phone=@p0 AND Status=1", phone);
            Assert.Matches("^[0-9]{6}$", code);
            Assert.Contains(phone + "\t", File.ReadAllLines(Path.Combine(Site.Root, ".run", "sms.txt")).Single(l => l.Contains(code) && l.StartsWith(phone)));
            Assert.Equal("验证码已发送", (string)Rest.Post("Shop/SendPhone.svc/" + phone)["message"]);

            // Thirty minutes back is outside the ten-minute window but inside two hours, and with
            // the two hour-old rows that makes three sends.
            Site.Query("UPDATE mem_PhoneVerify SET CreateDate = now() - interval '30 minutes' WHERE Phone=@p0", phone);
            Site.Query("INSERT INTO mem_PhoneVerify (Phone, Code, IsUse, ItemType, Status, CreateDate) VALUES (@p0, '1', 0, 0, 1, now() - interval '1 hour'), (@p0, '2', 0, 0, 1, now() - interval '1 hour')", phone);
            Assert.StartsWith("两小时之内之能发送三次短信", (string)Rest.Post("Shop/SendPhone.svc/" + phone)["message"]);
        }
    }
}
