/*
 * A month calendar control: when it loads, it queries the task database for the distinct tasks of
 * the current month, and it passes each newly selected calendar date to its host through
 * SelectedDatesEvent.
 */
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Solredex.CC.IndividualTasksUserControl
{
	/// <summary>
	/// IndividualTaskMonthControl.xaml 的交互逻辑
	/// </summary>
	public partial class IndividualTaskMonthControl : UserControl
	{
		public delegate void SelectedDatesChanged(DateTime time);//传递给父层的事件
		public event SelectedDatesChanged SelectedDatesEvent;

		public IndividualTaskDAL individualTaskDAL;
		public IndividualTaskMonthControl()
		{
			this.InitializeComponent();
			// The database path comes from the application-wide "DataBasePath" property, so that
			// property must be set before this control is constructed.
			this.individualTaskDAL = new IndividualTaskDAL(Application.Current.Properties["DataBasePath"] + @"\individualtask.db");
			this.Loaded += IndividualTaskMonthControl_Loaded;
		}

		private void IndividualTaskMonthControl_Loaded(object sender, RoutedEventArgs e)
		{
			DateTime timeStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			// DaysInMonth supplies the last day, so a 30-day month ends on day 30.
			DateTime timeEnd = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(timeStart.Year, timeStart.Month));
			// The bounds are widened to 00:00:00 and 23:59:59, so tasks at any time on the first
			// or last day still match.
			List<IndividualTaskModel> li_TaskDays = individualTaskDAL.GetListMonthDistinct("(IndividualTaskTime  >='" + timeStart.Date.ToString("yyyy-MM-dd 00:00:00") + "'" + " and " + " IndividualTaskTime <='" + timeEnd.Date.ToString("yyyy-MM-dd 23:59:59") + "')");
			if (li_TaskDays != null)
			{
				int count = li_TaskDays.Count;
			}
		}

		private void calendar1_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
		{
			// Tells the hosting screen which date was picked. A deselected date tells nothing.
			if (this.calendar1.SelectedDate.HasValue) { this.SelectedDatesEvent(this.calendar1.SelectedDate.Value); }//时间选择发生变化执行的事件
		}
	}
}
