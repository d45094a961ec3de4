/*
 * Runs a NetworkMonitoring window as the main form of a single-threaded-apartment Windows Forms
 * message loop.
 */
using System;
using System.Windows.Forms;

namespace Network_Real_Time_Diagnosis
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new NetworkMonitoring());
        }
    }
}
