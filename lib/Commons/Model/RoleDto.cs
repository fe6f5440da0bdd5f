/*
 * One mem_Role row, linked to users through mem_UserRole.
 */
namespace Commons.Model
{
    public class RoleDto
    {
        public int ID { get; set; }
        public string RoleName { get; set; }
    }
}
