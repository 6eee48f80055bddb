/*
 * Contract for reading a user's login history page by page and recording a login's browser, device
 * and OS.
 */
using System;
using System.Linq;

namespace Stock.DataAccessLayer.Interfaces
{
    public interface IHistoryLoginRespository
    {
        IQueryable<Object> GetAllHistory(int UserId,int PageSize, int PageIndex);
        void savehistory(string browserName ,string devicename, string OSName,int userid);
    }
}
