using Commons.BLL;
using Commons.Model;

namespace Web.Framework
{
    public class MyContext
    {
        public static MyContext Current
        {
            get { return new MyContext(); }
        }

        /// <summary>
        /// The site's settings, the sys_SiteConfig row with ID 1.
        /// </summary>
        public SiteConfigDto Config
        {
            get { return new SiteConfigBLL().GetModel(1); }
        }
    }
}
