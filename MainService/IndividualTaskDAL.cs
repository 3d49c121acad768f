/*
 * Stores personal schedule entries in a SQLite file and reads them back. The constructor builds
 * the connection string and creates the table if it is absent. Every other method opens and
 * disposes its own connection through Open, so the connection string is the only shared state.
 * Writes go through Execute, which binds the model's fields as parameters and stores the time as
 * fixed-format text. Reads take a condition written by the caller and return entries ordered by
 * time, and GetListMonthDistinct reduces them to one entry per day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Data.Sqlite;
using Solredex.CC.MainModel;

namespace Solredex.CC.MainService
{
    /// <summary>
    /// 个人日程数据访问（SQLite 文件）
    /// </summary>
    public class IndividualTaskDAL
    {
        private readonly string m_ConnectionString;

        /// <summary>
        /// 打开 path 处的数据库文件，没有日程表时建表
        /// </summary>
        public IndividualTaskDAL(string path)
        {
            m_ConnectionString = "Data Source=" + path;
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // Title and IndividualTaskTime have no declared type; ID is assigned by SQLite on
                // insert.
                cmd.CommandText = "create table if not exists IndividualTask (ID integer primary key autoincrement, Title, IndividualTaskTime)";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 按条件查询日程，按时间排序
        /// </summary>
        public List<IndividualTaskModel> GetListArray(string where)
        {
            List<IndividualTaskModel> list = new List<IndividualTaskModel>();
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                // The where text must be a complete SQL condition, because it is placed between
                // the table name and the ordering clause.
                cmd.CommandText = "select ID, Title, IndividualTaskTime from IndividualTask where " + where + " order by IndividualTaskTime";
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A NULL title reads back as null through the as cast, and GetDateTime
                        // parses the stored time text.
                        list.Add(new IndividualTaskModel { ID = reader.GetInt32(0), Title = reader.GetValue(1) as string, IndividualTaskTime = reader.GetDateTime(2) });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 按条件查询有日程的日期，每天一项，时间为当天零点
        /// </summary>
        public List<IndividualTaskModel> GetListMonthDistinct(string where)
        {
            List<IndividualTaskModel> list = new List<IndividualTaskModel>();
            foreach (IndividualTaskModel task in GetListArray(where))
            {
                // The source list is sorted by time, so results come out in date order. For
                // example, two tasks at 09:00 and 14:30 on the same day give one entry at that
                // day's 00:00.
                if (list.Find(m => m.IndividualTaskTime == task.IndividualTaskTime.Date) == null)
                {
                    // Only the date is filled in; ID stays 0 and Title stays null.
                    list.Add(new IndividualTaskModel { IndividualTaskTime = task.IndividualTaskTime.Date });
                }
            }
            return list;
        }

        /// <summary>
        /// 新增
        /// </summary>
        public void Add(IndividualTaskModel model)
        {
            Execute("insert into IndividualTask (Title, IndividualTaskTime) values ($Title, $IndividualTaskTime)", model);
        }

        /// <summary>
        /// 按 ID 修改标题和时间
        /// </summary>
        public void Update(IndividualTaskModel model)
        {
            Execute("update IndividualTask set Title = $Title, IndividualTaskTime = $IndividualTaskTime where ID = $ID", model);
        }

        /// <summary>
        /// 按 ID 删除
        /// </summary>
        public void Delete(int id)
        {
            // Delete passes a model that carries only the ID, because Execute binds parameters
            // from a model.
            Execute("delete from IndividualTask where ID = $ID", new IndividualTaskModel { ID = id });
        }

        /// <summary>
        /// Returns an already opened connection that the caller must dispose.
        /// </summary>
        private SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection(m_ConnectionString);
            conn.Open();
            return conn;
        }

        private void Execute(string sql, IndividualTaskModel model)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("$ID", model.ID);
                // A null title is bound as DBNull so that it is stored as SQL NULL.
                cmd.Parameters.AddWithValue("$Title", (object)model.Title ?? DBNull.Value);
                // Stored as the text the controls' where texts compare against, with a two-digit hour.
                cmd.Parameters.AddWithValue("$IndividualTaskTime", model.IndividualTaskTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                cmd.ExecuteNonQuery();
            }
        }
    }
}
