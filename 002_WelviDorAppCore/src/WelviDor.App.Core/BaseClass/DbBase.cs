/*
 * Generic SQLite repository for one model type, built on sqlite-net. The constructor gets the
 * platform connection through DependencyService, makes sure the table exists and snapshots all
 * rows into Collection. Reads and most writes then run against the connection under a static lock.
 * Save chooses between update and insert by the Id that ISqlitModel requires of T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SQLite;
using Xamarin.Forms;
using WelviDor.App.CoreBase.IDependencyService;
using System.Collections.ObjectModel;

namespace WelviDor.App.CoreBase
{
    public class DbBaseSqlit<T>
        where T : ISqlitModel, new()
    {
        /// <summary>
        /// Snapshot taken at construction; Delete and DeleteAll keep it in step, but Insert, Update
        /// and Save do not touch it.
        /// </summary>
        public ObservableCollection<T> Collection { get; set; }

        /// <summary>
        ///Thread Locking
        /// </summary>
        static object collisionLock = new object();
        /// <summary>
        /// 数据库对象
        /// </summary>
        SQLiteConnection database;

        /// <summary>
        /// Each instance loads the whole table, so creating one just to run Single, as
        /// BaseViewModel does, still reads every row. The lock is a static field of a generic
        /// class, so each model type T has its own lock.
        /// </summary>
        public DbBaseSqlit()
        {
            lock (collisionLock)
            {
                database = DependencyService.Get<IDatabaseConnection>().DbConnection();
                // sqlite-net creates the table if it is missing and adds columns for new
                // properties, leaving existing rows in place, so running this on every
                // construction is harmless.
                database.CreateTable<T>();
                Collection = new ObservableCollection<T>(database.Table<T>());
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public T Single(Expression<Func<T, bool>> where)
        {
            lock (collisionLock)
            {
                // The predicate is translated to SQL; returns null when no row matches.
                return database.Table<T>().FirstOrDefault(where);
            }
        }

        /// <summary>
        /// 查询集合
        /// </summary>
        /// <param name="where">查询条件</param>
        /// <returns></returns>
        public List<T> Select(Expression<Func<T, bool>> where)
        {
            lock (collisionLock)
            {
                return database.Table<T>().Where(where).ToList<T>();

            }
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public int Insert(T t)
        {
            if (t == null)
            {
                return 0;
            }
            else
                return database.Insert(t);
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public int Update(T t)
        {
            // Null input returns 0 rows instead of throwing.
            if (t == null)
            {
                return 0;
            }
            lock (collisionLock)
            {
                return database.Update(t);
            }
        }

        /// <summary>
        /// 多个表字段更新
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public int UpdateAll(List<T> t)
        {
            if (t == null)
            {
                return 0;
            }
            lock (collisionLock)
            {
                return database.UpdateAll(t);
            }
        }

        /// <summary>
        /// 新增修改保存
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public int Save(T t)
        {
            // Id 0 means the row is not stored yet. After Insert, sqlite-net writes the
            // auto-increment key back into t, so a new row that receives key 7 makes Save return
            // 7. An update returns the existing Id whatever the number of rows affected.
            lock (collisionLock)
            {
                if (t.Id != 0)
                {
                    database.Update(t);
                    return t.Id;
                }
                else
                {
                    database.Insert(t);
                    return t.Id;
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public int Delete(Expression<Func<T, bool>> where)
        {
            int count = 0;
            lock (collisionLock)
            {
                // Matches are loaded first, then deleted one by one by primary key, and the same
                // Id is removed from Collection after each successful delete.
                var list = database.Table<T>().Where(where).ToList<T>();
                foreach (var item in list)
                {
                    count = database.Delete<T>(item.Id);
                    if (count > 0)
                    {
                        var cached = Collection.FirstOrDefault(c => c.Id == item.Id);
                        if (cached != null)
                        {
                            Collection.Remove(cached);
                        }
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// 清空删除所有
        /// </summary>
        public void DeleteAll()
        {
            // Dropping and recreating the table empties it; Collection is then rebuilt from the
            // now empty table.
            lock (collisionLock)
            {
                database.DropTable<T>();
                database.CreateTable<T>();
            }
            Collection = null;
            Collection = new ObservableCollection<T>(database.Table<T>());
        }
    }
}
