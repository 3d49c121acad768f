/*
 * Starts a WPF application, stores the executable's folder under the DataBasePath application
 * property, and shows the schedule control in a titled window.
 */
using System;
using System.IO;
using System.Windows;
using Solredex.CC.IndividualTasksUserControl;

namespace Solredex.CC.IndividualTasksStart
{
    /// <summary>
    /// 启动：数据库放在程序目录，窗口显示日程控件
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application app = new Application();
            app.Properties["DataBasePath"] = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            app.Run(new Window { Title = "个人日程", Content = new IndividualTasksControl() });
        }
    }
}
