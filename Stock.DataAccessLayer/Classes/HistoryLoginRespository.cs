/*
 * Records and reads per-user login history through one Entity Framework context held by the
 * repository. Reading projects a user's logins newest first, pages them, then groups the page by
 * calendar day. Writing adds one row stamped with the local clock and saves at once.
 */
using Stock.DomainModel.Models;
using Stock.DataAccessLayer.Interfaces;
using System.Data;
using System.Linq;
using System.Data.Entity;
using System;

namespace Stock.DataAccessLayer.Classes
{
    public class HistoryLoginRespository : IHistoryLoginRespository
    {
        /// <summary>
        /// Shared by both methods; the query returned by GetAllHistory runs against it only when
        /// enumerated.
        /// </summary>
        Stock_Entites db = new Stock_Entites();

        public IQueryable<object> GetAllHistory(int UserId, int PageSize, int PageIndex)
        {
            // Logindate keeps only the date part of Login and is the key used for grouping below.
            var list = db.HistoryLogin.Select(m => new
            {
                BrowserName = m.BrowserName,
                DeviceName = m.DeviceName,
                OSName = m.OSName,
                UserID = m.UserID,
                Logindate = DbFunctions.TruncateTime(m.Login),
                Login = m.Login,
                Logintime = DbFunctions.CreateTime(m.Login.Hour, m.Login.Minute, m.Login.Second)
            }).Where(a => a.UserID == UserId).OrderByDescending(e => e.Login);
            // Paging comes before grouping, so one day can span pages. PageIndex is 1-based:
            // PageSize 10 and PageIndex 3 skip 20 rows and take the next 10.
            var historyByDay = list
                 .Skip(PageSize * (PageIndex - 1))
                 .Take(PageSize)
                 .GroupBy(a => a.Logindate)
                 .Select(group => new
                 {
                     Date = group.Key,
                     HistoryData = group.Select(m => new
                     {
                         BrowserName = m.BrowserName,
                         DeviceName = m.DeviceName,
                         OSName = m.OSName,
                         UserID = m.UserID,
                         Login = m.Login,
                         Logindate = m.Logindate,
                         Logintime = m.Logintime
                     }),
                 }).OrderByDescending(e => e.Date);
            return historyByDay;
        }

        public void savehistory(string browserName, string devicename, string OSName,int userid)
        {
            HistoryLogin login = new HistoryLogin();
            login.Login = DateTime.Now;
            login.DeviceName = devicename;
            login.BrowserName = browserName;
            login.OSName = OSName;
            login.UserID = userid;
            db.HistoryLogin.Add(login);
            db.SaveChanges();
        }
    }
}
