/*
 * Hosts a four-tab view of personal tasks stored in individualtask.db under the application's
 * DataBasePath: month, week and day views plus an add/edit form. The tabs are added in that order,
 * so indexes 2 and 3 mean the day view and the form. Picks in the month or week view call
 * WeekSelect, which switches to the day view and shows that date through ShowDayTask. ShowDayTask
 * keeps the shared m_SelectTime and m_SelectHous, fills the grid with the selected hour's tasks
 * and, on refresh, rebuilds the per-hour markers. The day view's buttons and context menu open the
 * form or delete the selected row, and Save writes the model back and returns to the day view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Solredex.CC.MainModel;
using Solredex.CC.MainService;
using Solredex.CC.DigitalHelper;
using Solredex.CC.PromptAppWindow;

namespace Solredex.CC.IndividualTasksUserControl
{
    /// <summary>
    /// IndividualTasksControl.xaml 的交互逻辑
    /// </summary>
    public partial class IndividualTasksControl : UserControl
    {

        /// <summary>
        /// Data access for the task table; every query, insert, update and delete in this control
        /// goes through it.
        /// </summary>
        public IndividualTaskDAL individualTaskDAL;

        public IndividualTasksEditControl m_EditControl;

        public IndividualTasksDayControl DayControl;

        public IndividualTasksWeekControl WeekControl;

        public IndividualTaskMonthControl MonthControl;

        /// <summary>
        /// Row last taken from the day grid by Edit or Del; Edit places this same object in the
        /// form's DataContext.
        /// </summary>
        private IndividualTaskModel m_Selectitem = new IndividualTaskModel(); //选中项
        public DateTime m_SelectTime; //选中时间
        /// <summary>
        /// Hour shown in the day grid, kept as text and padded to two digits only when placed in a
        /// query; listBox_DayTasks_SelectionChanged replaces it with the list's selected index.
        /// </summary>
        public string m_SelectHous = "8";//默认8点

        public IndividualTasksControl()
        {
            InitializeComponent();

            // The path is built from the application-wide DataBasePath property, so that property
            // must be set before this control is created.
            individualTaskDAL = new IndividualTaskDAL( System.Windows.Application.Current.Properties["DataBasePath"] + "\\individualtask.db");
            tabControl_IndividualTasksManage.SelectionChanged += tabControl_IndividualTasksManage_SelectionChanged;

            MonthControl = new IndividualTaskMonthControl();
            // The handlers below refer to the tabs by index, 2 for the day view and 3 for the
            // form, so this order of adding them must be kept.
            tabControl_IndividualTasksManage.Items.Add(new System.Windows.Controls.TabItem { Header = "按月查看", Content=MonthControl, Style = this.Resources["app_TabItemStyle"] as System.Windows.Style });
            MonthControl.SelectedDatesEvent += new IndividualTaskMonthControl.SelectedDatesChanged(WeekSelect);


            WeekControl = new IndividualTasksWeekControl();
            tabControl_IndividualTasksManage.Items.Add(new System.Windows.Controls.TabItem { Header = "按周查看", Content = WeekControl, Style = this.Resources["app_TabItemStyle"] as System.Windows.Style });
            WeekControl.WeekEvent += new IndividualTasksWeekControl.WeekDelegate(WeekSelect);

            DayControl = new IndividualTasksDayControl();
            tabControl_IndividualTasksManage.Items.Add(new System.Windows.Controls.TabItem { Header = "按天查看", Content = DayControl, Style = this.Resources["app_TabItemStyle"] as System.Windows.Style });
            // This runs before the day view's events are hooked up, so setting its date picker
            // here does not re-enter DatePicker_Day_SelectedDateChanged.
            ShowDayTask(DateTime.Now, true);

            DayControl.EditAction += () =>
            {
                Edit(); //编辑按钮调用

            };

            DayControl.DeleteAction += () =>
            {
                Del();
            };

            DayControl.listBox_DayTasks.SelectionChanged += listBox_DayTasks_SelectionChanged;
            DayControl.DatePicker_Day.SelectedDateChanged += DatePicker_Day_SelectedDateChanged;
            

            //编辑窗口
            m_EditControl = new IndividualTasksEditControl();
            tabControl_IndividualTasksManage.Items.Add(new System.Windows.Controls.TabItem { Header = "新增日程", Content = m_EditControl, Style = this.Resources["app_TabItemStyle"] as System.Windows.Style });
            m_EditControl.bnt_Save.Click += bnt_Save_Click;
            m_EditControl.bnt_Cancel.Click += bnt_Cancel_Click;

            //右击菜单
            System.Windows.Controls.MenuItem menu_Edit =(System.Windows.Controls.MenuItem)DayControl.dataGrid.FindName("menuItem_Edit");
            // FindName looks the menu items up by name in the grid's name scope, and the casts
            // expect both names to exist there.
            menu_Edit.Click += menuItem_Edit_Click;
            System.Windows.Controls.MenuItem menu_Delete = (System.Windows.Controls.MenuItem)DayControl.dataGrid.FindName("menuItem_Delete");
            menu_Delete.Click += menuItem_Delete_Click;
        }

        /// <summary>
        /// 选中小时
        /// </summary>
        void listBox_DayTasks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The list's item index is taken as the hour, so item i must stand for hour i.
            m_SelectHous = DigitalConvert.ToString(DayControl.listBox_DayTasks.SelectedIndex,"");
            DayControl.txt_Time.Text = m_SelectHous;
            // Passing false requeries only the grid; the hour markers stay as they were at the
            // last refresh.
            ShowDayTask(m_SelectTime,false);

        }

        /// <summary>
        ///选中日期
        /// </summary>
        void DatePicker_Day_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloads both the hour markers and the grid for the picked day. A cleared picker
            // gives no day, and the view stays as it is.
            if (DayControl.DatePicker_Day.SelectedDate.HasValue) { ShowDayTask(DayControl.DatePicker_Day.SelectedDate.Value,true); }
        }

        /// <summary>
        /// 标签选择，更改新增按钮显示
        /// </summary>
        void tabControl_IndividualTasksManage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any switch away from the form tab resets the form to a blank model with today's date
            // and 10:10. After Save, Cancel or any other tab change, the next open is empty unless
            // Edit fills it again.
            if (tabControl_IndividualTasksManage.SelectedIndex != 3)
            {
                System.Windows.Controls.TabItem tabitem = (System.Windows.Controls.TabItem)tabControl_IndividualTasksManage.Items[3];
                tabitem.Header = "新增日程";
                m_EditControl.DataContext = new IndividualTaskModel();
                m_EditControl.datePicker1.SelectedDate = DateTime.Now;
                m_EditControl.cbox_Hour.Text = "10";
                m_EditControl.cbox_Minute.Text = "10";
               
            }
        }

        /// <summary>
        /// 按周查看选中
        /// </summary>
        /// <param name="time"></param>
        private void WeekSelect(DateTime time)
        {
            //切换到详细日
            tabControl_IndividualTasksManage.SelectedIndex = 2;
            ShowDayTask(time,true);
        }
 
        /// <summary>
        /// 显示当天日程
        /// </summary>
        public void ShowDayTask(DateTime time,bool IsRefresh)
        {
            // This list stays empty unless IsRefresh is true. It only feeds the hour markers,
            // which are likewise rebuilt only on refresh.
            List<IndividualTaskModel> li_DayTasks =new List<IndividualTaskModel>();
            m_SelectTime = time;
            // Setting the picker to a different date raises DatePicker_Day_SelectedDateChanged,
            // which runs ShowDayTask again with a refresh for the same date.
            DayControl.DatePicker_Day.SelectedDate = time;
            DayControl.txt_Time.Text = m_SelectHous;

            if (IsRefresh)
            {
                // Whole-day range compared as text, from 00:00:00 to 23:59:59 of the given date,
                // whatever time of day the argument carries.
                li_DayTasks= individualTaskDAL.GetListArray(" IndividualTaskTime >= '" + time.Date.ToString("yyyy-MM-dd 00:00:00") + "'" +
                "  and  IndividualTaskTime <= '" + time.Date.ToString("yyyy-MM-dd 23:59:59") + "' ");
            }

            // The grid always shows just the selected hour, put in with two digits. For example,
            // hour "8" gives the range "... 08:00:00" to "... 08:59:59".
            DayControl.dataGrid.ItemsSource = individualTaskDAL.GetListArray(" IndividualTaskTime >=  datetime('" + m_SelectTime.Date.ToString("yyyy-MM-dd " + m_SelectHous.PadLeft(2, '0') + ":00:00") + "') "+
                   " and  IndividualTaskTime <= '" + m_SelectTime.Date.ToString("yyyy-MM-dd " + m_SelectHous.PadLeft(2, '0') + ":59:59") + "' ");

            if (IsRefresh)
            {
                int i = 0;
                // Only StackPanels named spanel0, spanel1 and so on, in that order, are rebuilt.
                // Because i advances only on a match, a panel out of sequence stops every later
                // panel from being rebuilt.
                foreach (UIElement uip  in  DayControl.listBox_DayTasks.Items)
                {
                    if (uip is System.Windows.Controls.StackPanel)
                    {
                        System.Windows.Controls.StackPanel sp = uip as System.Windows.Controls.StackPanel;
                        if (sp.Name == "spanel"+i)
                        {
                            sp.Children.Clear();
                            // The label keeps the 24-hour number and adds am before 12 and pm from
                            // 12 on; for example i = 13 gives "13:00 pm".
                            System.Windows.Controls.Label lab_title = new System.Windows.Controls.Label { Content = string.Format("{0}:00 {1}", i,i<12?"am":"pm") };
                            sp.Children.Add(lab_title);

                            // Adds the 》》 marker when at least one task of the day falls in hour
                            // i.
                            if (li_DayTasks.Find(m => m.IndividualTaskTime.Hour == i ) != null)
                           {
                                System.Windows.Controls.Label lab_cont = new System.Windows.Controls.Label { Content ="》》"};
                               sp.Children.Add(lab_cont);

                           }
                            i += 1;

                        }
                    }
                }      

            }
        
        }
       
        /// <summary>
        /// 保存
        /// </summary>
        void bnt_Save_Click(object sender, RoutedEventArgs e)
        {
            // The model is whatever the form's DataContext holds: a blank one after a tab reset,
            // or the grid's row object after Edit.
            IndividualTaskModel model = m_EditControl.DataContext as IndividualTaskModel;
           
            if (string.IsNullOrEmpty(model.Title))
            {
                PromptWindow pw = new PromptWindow();
                pw.SetPromptText("请输入标题!");
                if (pw.ShowDialog() == true)
                {
                    m_EditControl.txt_Title.Focus();
                }
                // Nothing is saved without a title, however the prompt is closed.
                return;
            }
            // A cleared date picker gives no date, and nothing is saved.
            if (!m_EditControl.datePicker1.SelectedDate.HasValue) { return; }

            // The date comes from the picker and the hour and minute from the combo box text, with
            // seconds fixed at 0; for example hour "9" and minute "30" give 09:30:00 on the picked
            // day.
            model.IndividualTaskTime = new DateTime(m_EditControl.datePicker1.SelectedDate.Value.Year,
                m_EditControl.datePicker1.SelectedDate.Value.Month,
                m_EditControl.datePicker1.SelectedDate.Value.Day,
                DigitalConvert.ToInt(m_EditControl.cbox_Hour.Text, 0),
                DigitalConvert.ToInt(m_EditControl.cbox_Minute.Text, 0),0);
            
            // A positive ID marks a row loaded through Edit; a blank model is added as a new row.
            if (model.ID>0)
            { 
                individualTaskDAL.Update(model); 
            } 
            else 
            {
                individualTaskDAL.Add(model);
            } 
            
            // Shows the saved task's day with the markers rebuilt, but the grid still uses
            // m_SelectHous rather than the saved hour. Switching to tab 2 then fires the tab
            // handler, which resets the form.
            m_SelectTime = model.IndividualTaskTime; ShowDayTask(m_SelectTime,true); tabControl_IndividualTasksManage.SelectedIndex = 2;

        }
        
        /// <summary>
        /// 取消
        /// </summary>
        void bnt_Cancel_Click(object sender, RoutedEventArgs e)
        {

            // Only restores the header and moves to the day tab; that tab change resets the form,
            // and nothing is written to the table.
            System.Windows.Controls.TabItem tabitem = (System.Windows.Controls.TabItem)tabControl_IndividualTasksManage.Items[3];
            tabitem.Header = "新增日程";
            tabControl_IndividualTasksManage.SelectedIndex = 2;
        }

        /// <summary>
        /// 编辑按钮
        /// </summary>
        private void Edit()
        {
            //编辑按钮
            m_Selectitem = (IndividualTaskModel)DayControl.dataGrid.SelectedItem;

            // With no row selected the form is left as it is. Otherwise clearing DataContext first
            // makes the bindings re-evaluate even when the same item is selected again.
            if (m_Selectitem != null)
            {
                m_EditControl.DataContext = null;
                // Switching to index 3 before filling the form works because the tab handler
                // resets the form only for other indexes.
                tabControl_IndividualTasksManage.SelectedIndex = 3;
                System.Windows.Controls.TabItem tabitem = (System.Windows.Controls.TabItem)tabControl_IndividualTasksManage.Items[3];
                tabitem.Header = "编辑日程";


                m_EditControl.DataContext = m_Selectitem;
                m_EditControl.datePicker1.SelectedDate = m_Selectitem.IndividualTaskTime;
                // Hour and minute go into the combo boxes as text, the same way Save reads them
                // back.
                m_EditControl.cbox_Hour.Text = DigitalConvert.ToString(m_Selectitem.IndividualTaskTime.Hour,"");
                m_EditControl.cbox_Minute.Text = DigitalConvert.ToString(m_Selectitem.IndividualTaskTime.Minute,"");
            }
        }

        /// <summary>
        /// 右击编辑
        /// </summary>
        void menuItem_Edit_Click(object sender, RoutedEventArgs e)
        {
          Edit(); //右击编辑调用
        }

        /// <summary>
        /// 删除
        /// </summary>
        void Del()
        { 
            
            m_Selectitem = (IndividualTaskModel)DayControl.dataGrid.SelectedItem;
            if (m_Selectitem == null)
            {
                return;
            }
            // Removes the row by ID at once, then refreshes so the hour markers drop an hour that
            // no longer has any tasks.
            individualTaskDAL.Delete(m_Selectitem.ID);
            ShowDayTask(m_SelectTime, true);


        }

        /// <summary>
        ///右击删除
        /// </summary>
        void menuItem_Delete_Click(object sender, RoutedEventArgs e)
        {
            Del();
        }

    }
}
