/*
 * Checks login history. savehistory records a login stamped with the current time.
 * GetHistoryUserByID returns one user's logins grouped by calendar day, newest day first, and
 * paged by login rather than by day. The constructor adds users 1 and 2 so that logins can refer
 * to them. Login writes rows with chosen times, and Page turns each day into its date and the
 * times of day of its logins.
 */
using Stock.BusinessLayer.Classes;
using Stock.DataAccessLayer;
using Stock.DomainModel.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Stock.Tests
{
    public class HistoryLoginTests : DatabaseTest
    {
        private readonly HistoryLoginBusiness history = new HistoryLoginBusiness();

        public HistoryLoginTests()
        {
            using (var db = new Stock_Entites())
            {
                db.Users.Add(new Users { UserId = 1, UserName = "salma" });
                db.Users.Add(new Users { UserId = 2, UserName = "omar" });
                db.SaveChanges();
            }
        }

        private static void Login(int user, DateTime time)
        {
            using (var db = new Stock_Entites())
            {
                db.HistoryLogin.Add(new HistoryLogin { UserID = user, Login = time, BrowserName = "Firefox" });
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Each day of a page with the times of its logins, newest first.
        /// </summary>
        private List<(DateTime, TimeSpan[])> Page(int user, int size, int index)
        {
            return history.GetHistoryUserByID(user, size, index).AsEnumerable()
                .Select(day => ((DateTime)Get(day, "Date"), ((IEnumerable<object>)Get(day, "HistoryData")).Select(l => (TimeSpan)Get(l, "Logintime")).ToArray()))
                .ToList();
        }

        [Fact]
        public void LoginIsSavedAndReadBack()
        {
            var before = DateTime.Now;
            // The lower bound sits a second before the call, which allows a stored time that falls
            // just below the start.
            history.savehistory("Chrome", "Phone", "Android", 1);

            var day = history.GetHistoryUserByID(1, 10, 1).AsEnumerable().Single();
            var login = ((IEnumerable<object>)Get(day, "HistoryData")).Single();
            Assert.Equal(("Chrome", "Phone", "Android", 1), ((string)Get(login, "BrowserName"), (string)Get(login, "DeviceName"), (string)Get(login, "OSName"), (int)Get(login, "UserID")));
            Assert.InRange((DateTime)Get(login, "Login"), before.AddSeconds(-1), DateTime.Now);
            Assert.Equal(before.Date, Get(day, "Date"));
        }

        [Fact]
        public void LoginsAreGroupedByDayNewestFirst()
        {
            Login(1, new DateTime(2026, 12, 1, 8, 15, 30));
            Login(1, new DateTime(2026, 12, 2, 9, 0, 0));
            Login(1, new DateTime(2026, 12, 1, 17, 45, 5));

            var page = Page(1, 10, 1);

            Assert.Equal(new[] { new DateTime(2026, 12, 2), new DateTime(2026, 12, 1) }, page.Select(d => d.Item1));
            // Only the set of times is checked, so the order inside a day does not matter;
            // 17:45:05 and 08:15:30 both fall on 1 December.
            Assert.Equal(new[] { new TimeSpan(17, 45, 5), new TimeSpan(8, 15, 30) }, page[1].Item2.OrderByDescending(t => t));
        }

        [Fact]
        public void PageHoldsPageSizeLoginsOfTheAskedUserOnly()
        {
            for (var hour = 1; hour <= 3; hour++)
            {
                Login(1, new DateTime(2026, 12, 1, hour, 0, 0));
            }
            Login(2, new DateTime(2026, 12, 1, 2, 30, 0));

            // Page size counts logins: user 1's three logins on one day split into 3:00 and 2:00
            // on page 1 and 1:00 on page 2. User 2's 2:30 appears only in user 2's own history.
            Assert.Equal(new[] { new TimeSpan(3, 0, 0), new TimeSpan(2, 0, 0) }, Page(1, 2, 1).Single().Item2.OrderByDescending(t => t));
            Assert.Equal(new[] { new TimeSpan(1, 0, 0) }, Page(1, 2, 2).Single().Item2);
            Assert.Equal(new[] { new TimeSpan(2, 30, 0) }, Page(2, 10, 1).Single().Item2);
        }
    }
}
