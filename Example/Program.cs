/*
 * Builds a new database from a SQL script plus the migrations, then runs the category business
 * layer through adding, paging, filtering, updating and deleting, and prints each result as JSON.
 * SetUpDatabase deletes the database file first, so it has to run before any business call. The
 * tests reuse it and Migrator to get a fresh database for each test. Each listing comes back as a
 * page of rows plus the total over all pages, and Print shows both.
 */
using Stock.BusinessLayer.Classes;
using Stock.DataAccessLayer;
using Stock.DomainModel.Models;
using System;
using System.Configuration;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Example
{
    /// <summary>
    /// Does the host's part: its App.config names the database, SetUpDatabase makes it, and Main
    /// calls the business layer and prints what comes back.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            SetUpDatabase();

            var categories = new CategoryBusiness();
            var devices = categories.AddCategory(new ItemCategories { CategoryNameAr = "أجهزة", CategoryNameEn = "Devices" });
            var tyres = categories.AddCategory(new ItemCategories { CategoryNameAr = "إطارات", CategoryNameEn = "Tyres" });
            Console.WriteLine($"Added {devices.CategoryCode} {devices.CategoryNameEn} and {tyres.CategoryCode} {tyres.CategoryNameEn}");
            // With one row a page, the two categories land one on each page, and both pages report
            // a total of 2.
            for (var page = 1; page <= 2; page++)
            {
                Print($"Page {page} of 1 category", categories.GetAllCategory(page, 1));
            }
            // The search leaves out the hamza that the stored name إطارات carries, and still finds
            // it.
            Print("Filtered by اطارات", categories.GetAllCategoryFilter("اطارات", 10, 1));
            // Only the id and the names are given, and the returned category keeps its code 0001.
            var machines = categories.UpdateCategory(new ItemCategories { CategoryId = devices.CategoryId, CategoryNameAr = "آلات", CategoryNameEn = "Machines" });
            Console.WriteLine($"Updated {machines.CategoryCode} to {machines.CategoryNameEn}");
            Console.WriteLine($"Deleted {tyres.CategoryCode}: {categories.DeleteCategory(tyres.CategoryId)}");
            Print("All categories", categories.GetAllCategory(1, 10));
        }

        /// <summary>
        /// Makes a fresh database: runs Database/WareHouse.sql a batch at a time, then applies the
        /// migrations as Update-Database does.
        /// </summary>
        public static void SetUpDatabase()
        {
            var connectionString = ConfigurationManager.ConnectionStrings["Stock_Entites"].ConnectionString;
            // Deletes the file named by the connection string's Data Source, so the script runs on
            // an empty database; File.Delete does nothing if that file is absent.
            File.Delete((string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"]);
            var script = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Database", "WareHouse.sql"));
            using (var db = new Stock_Entites())
            {
                // GO is a batch separator for tools, not SQL, so the script is split on lines
                // holding only GO. Multiline lets ^ and $ match at each line, and blank pieces are
                // dropped.
                foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline).Where(b => !string.IsNullOrWhiteSpace(b)))
                {
                    db.Database.ExecuteSqlCommand(batch);
                }
            }
            Migrator().Update();
        }

        /// <summary>
        /// A migrator with the project's internal Migrations.Configuration, made as Update-Database
        /// makes it.
        /// </summary>
        public static DbMigrator Migrator()
        {
            // The configuration type is internal, so it is looked up by name in the data access
            // assembly and built with its non-public constructor allowed.
            return new DbMigrator((DbMigrationsConfiguration)Activator.CreateInstance(
                typeof(Stock_Entites).Assembly.GetType("Stock.DataAccessLayer.Migrations.Configuration"), true));
        }

        private static void Print(string title, Tuple<IQueryable<object>, int> page)
        {
            Console.WriteLine($"{title} (total {page.Item2}):");
            foreach (var row in page.Item1)
            {
                Console.WriteLine("  " + JsonSerializer.Serialize(row, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            }
        }
    }
}
