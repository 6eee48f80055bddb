/*
 * Contract for reading one user's login history by page and saving a login's client details.
 */
using System.Linq;

namespace Stock.BusinessLayer.Interfaces
{
    public interface IHistoryLoginBusiness
    {
        IQueryable<object> GetHistoryUserByID(int Userid, int PageSize, int PageIndex);
        void savehistory(string browserName, string devicename, string OSName,int userid);
    }
}
