/*
 * Extends BaseDAL on mem_Role with the user-to-role links kept in mem_UserRole as UserID and
 * RoleID pairs. Each link method runs a single SQL statement through DbHelper.
 */
using System.Collections.Generic;
using Commons.DAL;
using Wshelper;
using Commons.Model;

namespace Commons.BLL
{
    public class RoleBLL : BaseDAL<RoleDto>
    {
        public RoleBLL() : base("mem_Role")
        {
        }

        /// <summary>
        /// Linked roles in role ID order; empty when the user has none.
        /// </summary>
        public List<RoleDto> GetUserRoles(int userId)
        {
            return ToList(DbHelper.ExecuteDataset("SELECT r.* FROM mem_Role r JOIN mem_UserRole ur ON ur.RoleID=r.ID WHERE ur.UserID=@p0 ORDER BY r.ID", userId).Tables[0]);
        }

        /// <summary>
        /// Links the role to the user unless it is linked already.
        /// </summary>
        public void AddUserRole(int userId, int roleId)
        {
            DbHelper.ExecuteNonQuery("INSERT INTO mem_UserRole (UserID, RoleID) SELECT @p0, @p1 WHERE NOT EXISTS (SELECT 1 FROM mem_UserRole WHERE UserID=@p0 AND RoleID=@p1)", userId, roleId);
        }

        public void RemoveUserRole(int userId, int roleId)
        {
            // Removing a link that is absent affects no rows and raises no error.
            DbHelper.ExecuteNonQuery("DELETE FROM mem_UserRole WHERE UserID=@p0 AND RoleID=@p1", userId, roleId);
        }
    }
}
