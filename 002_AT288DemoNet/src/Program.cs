/*
 * Starts the message loop on an STA thread with visual styles, running MainForm until it closes.
 */
using System;
using System.Windows.Forms;

namespace AT288Demo.Net
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
