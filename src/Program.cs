/*
 * Starts the WinForms message loop on an STA thread with visual styles on, running MainForm until
 * it closes.
 */
using System;
using System.Windows.Forms;

namespace qgthreeNet
{
    static class Program
    {
        /// <summary>
        /// 程序入口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
