/*
 * Gives BaseDAL's generic reads and writes to table sys_SiteConfig.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class SiteConfigBLL : BaseDAL<SiteConfigDto>
    {
        public SiteConfigBLL() : base("sys_SiteConfig")
        {
        }
    }
}
