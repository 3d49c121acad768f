/*
 * Week view that gives a set of buttons the days from Monday of the picked date's week onward and
 * marks the days that have tasks, querying the same individualtask.db through its own
 * IndividualTaskDAL. Loading the control or changing the picker recomputes the week, and clicking
 * a day button raises WeekEvent with that button's date.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Solredex.CC.DigitalHelper;

namespace Solredex.CC.IndividualTasksUserControl
{
    /// <summary>
    /// IndividualTasksWeekControl.xaml 的交互逻辑
    /// </summary>
    public partial class IndividualTasksWeekControl : UserControl
    {

        public IndividualTaskDAL individualTaskDAL;

        public delegate void WeekDelegate(DateTime time);//声明委托

        public event WeekDelegate WeekEvent;


        public IndividualTasksWeekControl()
        {
            InitializeComponent();
            individualTaskDAL = new IndividualTaskDAL(System.Windows.Application.Current.Properties["DataBasePath"] + "\\individualtask.db");
            datePicker1.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(datePicker1_SelectedDateChanged);
            this.Loaded += IndividualTasksWeekControl_Loaded;
        }

        private void datePicker1_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A cleared picker gives no date, and the week stays as it is.
            if (datePicker1.SelectedDate.HasValue) { SetWeekTime(datePicker1.SelectedDate.Value); }
        }

        void IndividualTasksWeekControl_Loaded(object sender, RoutedEventArgs e)
        {
            // When the value changes, setting today's date already runs SetWeekTime through the
            // picker handler; the direct call also covers the case where the value stays the same.
            datePicker1.SelectedDate = DateTime.Now;
            SetWeekTime(datePicker1.SelectedDate.Value);
           
        }
        /// <summary>
        /// 赋值周日历
        /// </summary>
        /// <param name="time"></param>
        private void SetWeekTime(DateTime time)
        {
            DateTime dt_Week;
            // DayOfWeek counts Sunday as 0, so Monday gives 0 and Sunday's -1 becomes 6; for
            // example Wednesday steps back 2 days and Sunday steps back 6, both landing on Monday.
            int daysFromMonday = (int)time.DayOfWeek - 1;
            if (daysFromMonday == -1) { daysFromMonday = 6; }
            dt_Week = time.Subtract(new TimeSpan(daysFromMonday, 0, 0, 0));
             List<IndividualTaskModel> li_TaskDays = individualTaskDAL.GetListMonthDistinct(
                        "(IndividualTaskTime  >='" + dt_Week.Date.ToString("yyyy-MM-dd 00:00:00") + "' and  IndividualTaskTime <='" + dt_Week.AddDays(6).Date.ToString("yyyy-MM-dd 23:59:59") + "')");
            // Buttons get consecutive days in child order, starting with Monday, and each Tag
            // holds its date as yyyy-MM-dd for Bnt_WeekClick.
            foreach (UIElement uip in grid.Children)
            {
                if (uip is System.Windows.Controls.Button)
                {
                    System.Windows.Controls.Button button = uip as System.Windows.Controls.Button;
                    button.Tag = dt_Week.ToString("yyyy-MM-dd");
                    // Only a returned time exactly equal to that day's midnight counts. A margin
                    // of 5 marks the day, and 0 clears a mark left from an earlier week.
                    if (li_TaskDays.Find(m => m.IndividualTaskTime == dt_Week.Date) != null)//有日程的按钮加边距标注
                    {
                        button.Margin = new Thickness(5);
                    }
                    else { button.Margin = new Thickness(0); }//无日程的按钮去掉标注
                    dt_Week = dt_Week.AddDays(1);                 
                }
            }
        }

        private void Bnt_WeekClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            System.Windows.Controls.Button bnt = (System.Windows.Controls.Button)sender;
            if (WeekEvent != null&&bnt!=null)
            {
                WeekEvent(DigitalConvert.ToDateTime(DigitalConvert.ToString(bnt.Tag, "")));
            }
        }
        
    
    }
}
