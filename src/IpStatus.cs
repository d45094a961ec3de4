using System.Collections.Generic;

namespace Network_Real_Time_Diagnosis
{
    public class IpStatus
    {
        public int OnState { get; set; }//0开启，1关闭
        public string StatusName { get; set; }


        /// <summary>
        /// Builds a new list on every call; each entry pairs an OnState code with its label, 0 "开启"
        /// and 1 "关闭", matching IPAddress.OnState.
        /// </summary>
        public static List<IpStatus> GetIpStatuses()
        {
            List<IpStatus> ipStatuses = new List<IpStatus>() {
                new IpStatus(){ OnState=0,  StatusName="开启"},
                new IpStatus(){ OnState=1,  StatusName="关闭"}
            };
            return ipStatuses;
        }
    }
}
