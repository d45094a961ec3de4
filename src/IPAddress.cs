/*
 * Holds one address to monitor and its on/off code, which starts on.
 */
namespace Network_Real_Time_Diagnosis
{
    public class IPAddress
    {
        public IPAddress()
        {
            this.OnState = 0;
        }
        public string IpAddr { get; set; }
        public int OnState { get; set; }//0开启，1关闭
    }
}
