/*
 * Enables visual styles, makes new controls default to TextRenderer-based text drawing, then runs
 * Form1's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace IW7300Tool
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
