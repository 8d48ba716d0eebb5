/*
 * Supplies shared code, through the Forms dependency service, with a SQLite connection to a
 * database file in the app's personal folder.
 */
using System;
using System.IO;
using WelviDor.App.Forms.Droid;
using SQLite;
using WelviDor.App.CoreBase.IDependencyService;

[assembly: Xamarin.Forms.Dependency(typeof(DatabaseConnection))]
namespace WelviDor.App.Forms.Droid
{
    public class DatabaseConnection : IDatabaseConnection
    {
        /// <summary>
        /// Each call opens a new connection, which the caller must close; the file is created on
        /// first open.
        /// </summary>
        public SQLiteConnection DbConnection()
        {
            var dbName = "CustomersDb.db3";
            string docFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dbName);
            return new SQLiteConnection(docFolder);
        }
    }
}
