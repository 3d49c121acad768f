/*
 * Add/edit form that starts with a blank task model and today's date, and offers hours 0 to 23 and
 * minutes 0 to 59, both preselected at 10. The hosting control swaps its DataContext and reads the
 * date picker and the combo box text when saving.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Solredex.CC.MainModel;

namespace Solredex.CC.IndividualTasksUserControl
{
    /// <summary>
    /// IndividualTasksEditControl.xaml 的交互逻辑
    /// </summary>
    public partial class IndividualTasksEditControl : UserControl
    {
        public IndividualTasksEditControl()
        {
            InitializeComponent();
            this.DataContext = new IndividualTaskModel();
            this.datePicker1.SelectedDate = DateTime.Now;

            List<int> li_Hour = new List<int>();
            List<int> li_Minu = new List<int>();
            for (int i = 0; i <= 23; i++) { li_Hour.Add(i); }
            cbox_Hour.ItemsSource = li_Hour;
            cbox_Hour.SelectedValue = 10;
            for (int i = 0; i <= 59; i++) { li_Minu.Add(i); }
            cbox_Minute.ItemsSource = li_Minu;
            cbox_Minute.SelectedValue = 10;
        }
    }
}
