/*
 * Declares a business class with no members and no interface.
 */
using Stock.BusinessLayer.Interfaces;
using Stock.DataAccessLayer.Interfaces;
using Stock.DataAccessLayer.Classes;

namespace Stock.BusinessLayer.Classes
{
    public class UserRoleRespositoryBusiness
    {
    }
}
