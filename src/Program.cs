using System;
using System.Windows.Forms;

namespace Updater
{
    /// <summary>
    /// Entry point is marked STAThread, which Windows Forms needs for its UI thread; the body
    /// starts the Distributor.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Distributor());
        }
    }
}
