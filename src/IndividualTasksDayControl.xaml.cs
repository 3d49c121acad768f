/*
 * Day view whose Edit and Delete buttons only forward to the EditAction and DeleteAction
 * callbacks, which the hosting control assigns.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Solredex.CC.IndividualTasksUserControl
{
    /// <summary>
    /// IndividualTasksDayControl.xaml 的交互逻辑
    /// </summary>
    public partial class IndividualTasksDayControl : UserControl
    {
        public IndividualTasksDayControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Both callbacks are invoked with no null check, so they must be set before a button is
        /// clicked.
        /// </summary>
        public Action EditAction;
        public Action DeleteAction;

        private void bnt_Edit_Click(object sender, RoutedEventArgs e)
        {
            EditAction();
        }

        private void bnt_Del_Click(object sender, RoutedEventArgs e)
        {
            DeleteAction();

        }
    }
}
