/*
 * Shows a prompt: the caller sets its text with SetPromptText, and the OK button closes the
 * window.
 */
using System.Windows;

namespace Solredex.CC.PromptAppWindow
{
    /// <summary>
    /// PromptWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PromptWindow : Window
    {
        public PromptWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 设置提示文字
        /// </summary>
        public void SetPromptText(string text)
        {
            txt_Prompt.Text = text;
        }

        /// <summary>
        /// 确定，关闭并返回 true
        /// </summary>
        private void bnt_OK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return true; this works
            // only when the window was opened with ShowDialog.
            DialogResult = true;
        }
    }
}
