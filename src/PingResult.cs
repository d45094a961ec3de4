/*
 * Plain records pairing an address with one ping outcome and its time, or with its threading
 * timer.
 */
using System;

namespace Network_Real_Time_Diagnosis
{
    public class PingResult
    {
        public string IpAddr { get; set; }
        public DateTime ExecutionTime { get; set; }
        public bool IsSuccessful { get; set; }
    }

    public class DispatcherTimer
    {
      public string IpAddr { get; set; }
        public System.Threading.Timer Timer { get; set; }
    }
}
