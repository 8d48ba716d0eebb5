/*
 * Platform hook that supplies the SQLite connection DbBaseSqlit uses.
 */
using SQLite;

namespace WelviDor.App.CoreBase.IDependencyService
{
    public interface IDatabaseConnection
    {
        SQLiteConnection DbConnection();
    }
}
