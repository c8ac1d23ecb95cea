using LiteDB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace ZentaRo.Utils
{
    /// <summary>
    /// Process-wide singleton around one LiteDatabase. Collections are named after the type unless
    /// a name is given.
    /// </summary>
    public class LiteDbHelper : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Static, so every instance shares one database; Dispose closes it for all callers.
        /// </summary>
        private static LiteDatabase _db;
        private static LiteDbHelper _instance;
        private static readonly object _lock = new();
        #endregion
        #region Constructor

        private LiteDbHelper(string databasePath)
        {
            if (string.IsNullOrEmpty(databasePath))
            {
                databasePath = GetDBPath("ZentaRo.db");
            }
            _db = new LiteDatabase(databasePath);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The path is used only on the first call; later calls return the existing instance and
        /// ignore the path passed in.
        /// </summary>
        public static LiteDbHelper GetInstance(string databasePath)
        {
            databasePath = string.IsNullOrEmpty(databasePath) ? GetDBPath("ZentaRo.db") : databasePath;
            if (_instance == null)
            {
                lock (_lock)
                {
                    // Checked again inside the lock so that two threads arriving together do not
                    // both open the database file.
                    _instance ??= new LiteDbHelper(databasePath);
                }
            }
            return _instance;
        }

        private ILiteCollection<T> GetCollection<T>(string name = null)
        {
            return _db.GetCollection<T>(name ?? typeof(T).Name);
        }


        /// <summary>
        /// 插入新记录
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="data">要插入的数据实体</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>插入操作是否成功</returns>
        public bool Insert<T>(T data, string name = null)
        {
            var col = GetCollection<T>(name);
            return col.Insert(data) != null;
        }

        /// <summary>
        /// 批量插入数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="data">要插入的数据实体枚举</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>成功插入的记录数</returns>
        public int InsertBulk<T>(IEnumerable<T> data, string name = null)
        {
            var col = GetCollection<T>(name);
            return col.InsertBulk(data);
        }
        /// <summary>
        /// 更新或插入数据（基于Id）
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="data">数据实体</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>操作是否成功</returns>
        public bool Upsert<T>(T data, string name = null)
        {
            var col = GetCollection<T>(name);
            return col.Upsert(data);
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="data">要更新的数据实体</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>更新操作是否成功</returns>
        public bool Update<T>(T data, string name = null)
        {
            var col = GetCollection<T>(name);
            return col.Update(data);
        }

        /// <summary>
        /// 批量更新符合条件的数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="predicate">查询条件表达式</param>
        /// <param name="update">更新操作委托</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>成功更新的记录数</returns>
        public int UpdateMany<T>(Expression<Func<T, bool>> predicate, Action<T> update, string name = null)
        {
            var col = GetCollection<T>(name);
            // The matches are loaded into a list before updating, so the query is not changed
            // while its results are still being read.
            var items = col.Find(predicate).ToList();
            foreach (var item in items)
            {
                // The update delegate must leave the Id alone, or col.Update will match no record;
                // the return counts the items found, not the items actually updated.
                update(item);
                col.Update(item);
            }
            return items.Count;
        }


        /// <summary>
        /// 根据Id删除数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="id">要删除的Id</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>删除操作是否成功</returns>
        public bool Delete<T>(BsonValue id, string name = null)
        {
            var col = GetCollection<T>(name);
            return col.Delete(id);
        }

        /// <summary>
        /// 批量删除符合条件的数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="predicate">删除条件表达式</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>成功删除的记录数</returns>
        public int DeleteMany<T>(Expression<Func<T, bool>> predicate, string name = null)
        {
            var col = GetCollection<T>(name);
            return col.DeleteMany(predicate);
        }

        /// <summary>
        /// 根据Id查询数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="id">要查询的Id</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>查询到的数据实体</returns>
        public T FindById<T>(BsonValue id, string name = null)
        {
            var col = GetCollection<T>(name);
            return col.FindById(id);
        }

        /// <summary>
        /// 查询符合条件的数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="predicate">查询条件表达式</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>查询结果枚举</returns>
        public IEnumerable<T> Find<T>(Expression<Func<T, bool>> predicate, string name = null)
        {
            var col = GetCollection<T>(name);
            // The result is lazy and is read from the database when enumerated.
            return col.Find(predicate);
        }

        /// <summary>
        /// 查询所有数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>所有数据实体的枚举</returns>
        public IEnumerable<T> FindAll<T>(string name = null)
        {
            var col = GetCollection<T>(name);
            return col.FindAll();
        }

        /// <summary>
        /// 分页查询符合条件的数据
        /// </summary>
        /// <typeparam name="T">数据实体类型</typeparam>
        /// <param name="predicate">查询条件表达式</param>
        /// <param name="page">页码（从1开始）</param>
        /// <param name="pageSize">每页记录数</param>
        /// <param name="name">集合名称，默认为类型名</param>
        /// <returns>分页查询结果</returns>
        public IEnumerable<T> FindPage<T>(Expression<Func<T, bool>> predicate, int page, int pageSize, string name = null)
        {
            var col = GetCollection<T>(name);
            // Pages start at 1. Example: page 3 with pageSize 20 skips 40 records. Page 0 gives a
            // negative skip.
            return col.Find(predicate, (page - 1) * pageSize, pageSize);
        }

        /// <summary>
        /// 释放数据库资源
        /// </summary>
        public void Dispose()
        {
            _db?.Dispose();
            // Clearing the instance lets the next GetInstance open the database again.
            _instance = null;
        }
        #endregion  
        /// <summary>
        /// 获取数据库文件路径
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public static string GetDBPath(string dbName)
        {
            // A folder named after dbName is created under LocalApplicationData. Example:
            // "ZentaRo.db" gives …\ZentaRo.db\ZentaRo.db.db.
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), dbName);
            Directory.CreateDirectory(path);

            return Path.Combine(path, $"{dbName}.db");
        }
    }
}
