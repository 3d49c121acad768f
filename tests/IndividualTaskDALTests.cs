/*
 * Builds a throwaway SQLite file for each test and fills it through IndividualTaskDAL with three
 * tasks. It then queries that file with the same where texts the task controls build. The day and
 * hour helpers turn a date and an hour into text bounds, and the week test opens a second DAL on
 * the same file. Dispose releases pooled connections before deleting the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Xunit;

namespace Solredex.CC.IndividualTasksTests
{
    /// <summary>
    /// 通过控件所用的条件文本检查数据访问
    /// </summary>
    public class IndividualTaskDALTests : IDisposable
    {
        private static readonly DateTime m_Day = new DateTime(2026, 12, 13);

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own database file
        /// named by a GUID.
        /// </summary>
        private readonly string m_Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

        public void Dispose()
        {
            // Pooled connections can keep the file open, so clearing them first lets File.Delete
            // remove it.
            SqliteConnection.ClearAllPools();
            File.Delete(m_Path);
        }

        /// <summary>
        /// 08:10 与 10:10 两条，次日 09:00 一条
        /// </summary>
        private IndividualTaskDAL AddThreeTasks()
        {
            IndividualTaskDAL dal = new IndividualTaskDAL(m_Path);
            dal.Add(new IndividualTaskModel { Title = "早会", IndividualTaskTime = m_Day.AddHours(8).AddMinutes(10) });
            dal.Add(new IndividualTaskModel { Title = "评审", IndividualTaskTime = m_Day.AddHours(10).AddMinutes(10) });
            dal.Add(new IndividualTaskModel { Title = "次日", IndividualTaskTime = m_Day.AddDays(1).AddHours(9) });
            return dal;
        }

        // The where texts below copy the form that IndividualTasksControl.ShowDayTask builds.
        private static List<IndividualTaskModel> DayTasks(IndividualTaskDAL dal, DateTime time)
        {
            // The bounds cover the whole day, 00:00:00 through 23:59:59, so the next-day task at
            // 09:00 falls outside them.
            return dal.GetListArray(" IndividualTaskTime >= '" + time.Date.ToString("yyyy-MM-dd 00:00:00") + "'" +
                "  and  IndividualTaskTime <= '" + time.Date.ToString("yyyy-MM-dd 23:59:59") + "' ");
        }

        private static List<IndividualTaskModel> HourTasks(IndividualTaskDAL dal, DateTime time, string hour)
        {
            // For hour "8" the text is padded to "08", giving bounds of 08:00:00 through 08:59:59;
            // only the lower bound is wrapped in datetime().
            return dal.GetListArray(" IndividualTaskTime >=  datetime('" + time.Date.ToString("yyyy-MM-dd " + hour.PadLeft(2, '0') + ":00:00") + "') " +
                   " and  IndividualTaskTime <= '" + time.Date.ToString("yyyy-MM-dd " + hour.PadLeft(2, '0') + ":59:59") + "' ");
        }

        [Theory]
        [InlineData("8", "早会")]
        [InlineData("10", "评审")]
        public void DayViewListsTheDayAndTheChosenHour(string hour, string title)
        {
            IndividualTaskDAL dal = AddThreeTasks();

            List<IndividualTaskModel> day = DayTasks(dal, m_Day);
            Assert.Equal(new[] { "早会", "评审" }, day.ConvertAll(m => m.Title));
            // This expects the 08:10 task to be the first row returned.
            Assert.Equal(m_Day.AddHours(8).AddMinutes(10), day[0].IndividualTaskTime);

            List<IndividualTaskModel> hourTasks = HourTasks(dal, m_Day, hour);
            Assert.Equal(title, Assert.Single(hourTasks).Title);
        }

        [Fact]
        public void WeekMarksOneMidnightPerDayWithTasks()
        {
            AddThreeTasks();
            // The week control opens its own IndividualTaskDAL on the same file.
            IndividualTaskDAL weekDAL = new IndividualTaskDAL(m_Path);
            DateTime dt_Week = new DateTime(2026, 12, 7);

            // The range runs seven days, from dt_Week through the end of m_Day six days later. The
            // next-day task is therefore excluded, and the assertion expects a single entry at
            // midnight.
            List<IndividualTaskModel> li_TaskDays = weekDAL.GetListMonthDistinct(
                "(IndividualTaskTime  >='" + dt_Week.Date.ToString("yyyy-MM-dd 00:00:00") + "' and  IndividualTaskTime <='" + dt_Week.AddDays(6).Date.ToString("yyyy-MM-dd 23:59:59") + "')");

            Assert.Equal(new[] { m_Day }, li_TaskDays.ConvertAll(m => m.IndividualTaskTime));
        }

        [Fact]
        public void AddUpdateAndDeleteByID()
        {
            IndividualTaskDAL dal = AddThreeTasks();
            // Hour 10 holds only the review task, so index 0 is that task.
            IndividualTaskModel model = HourTasks(dal, m_Day, "10")[0];

            model.Title = "改期评审";
            model.IndividualTaskTime = m_Day.AddHours(15).AddMinutes(30);
            dal.Update(model);
            Assert.Equal(new[] { "早会", "改期评审" }, DayTasks(dal, m_Day).ConvertAll(m => m.Title));
            // Moving the task to 15:30 takes it out of hour 10 and into hour 15.
            Assert.Equal(model.IndividualTaskTime, Assert.Single(HourTasks(dal, m_Day, "15")).IndividualTaskTime);

            dal.Delete(model.ID);
            Assert.Equal(new[] { "早会" }, DayTasks(dal, m_Day).ConvertAll(m => m.Title));
            // Deleting by ID leaves the next-day task in place.
            Assert.Single(DayTasks(dal, m_Day.AddDays(1)));
        }

        [Fact]
        public void DigitalConvertReadsHourTextAndWeekTag()
        {
            // As this assertion expects, text with no digits yields the given default of 0.
            Assert.Equal(0, DigitalConvert.ToInt("时", 0));
            Assert.Equal(m_Day, DigitalConvert.ToDateTime(m_Day.ToString("yyyy-MM-dd")));
        }
    }
}
