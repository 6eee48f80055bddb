/*
 * Login history access: a paged read for one user by page size and index, and a save of browser,
 * device and operating system names for a user, both handed to a history repository.
 */
using Stock.BusinessLayer.Interfaces;
using Stock.DataAccessLayer.Classes;
using Stock.DataAccessLayer.Interfaces;
using System.Linq;

namespace Stock.BusinessLayer.Classes
{
    public class HistoryLoginBusiness: IHistoryLoginBusiness
    {
        IHistoryLoginRespository HistoryData = new HistoryLoginRespository();
        public IQueryable<object> GetHistoryUserByID(int Userid, int PageSize, int PageIndex)
        {
            return HistoryData.GetAllHistory(Userid,  PageSize,  PageIndex);
        }

        public void savehistory(string browserName, string devicename, string OSName,int userid)
        {
            HistoryData.savehistory(browserName, devicename, OSName, userid);
        }
    }
}
