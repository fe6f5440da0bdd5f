/*
 * Gives BaseDAL's generic reads and writes to table shop_Material.
 */
using Commons.DAL;
using Commons.Model;

namespace Commons.BLL
{
    public class MaterialBLL : BaseDAL<MaterialDto>
    {
        public MaterialBLL() : base("shop_Material")
        {
        }
    }
}
