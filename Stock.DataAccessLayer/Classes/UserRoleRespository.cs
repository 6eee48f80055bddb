/*
 * Declares a class with no members and no data access.
 */
namespace Stock.DataAccessLayer.Classes
{
    public class UserRoleRespository
    {
    }
}
