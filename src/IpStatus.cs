/*
 * Maps the two OnState codes to display names and lets a grid combo-box cell show and parse them.
 * GetIpStatuses builds a new two-item list on each call, and IpStatusCell searches it both when
 * formatting a stored code and when parsing a chosen name, using the base cell's behaviour when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Network_Real_Time_Diagnosis
{
    public class IpStatus
    {
        public int OnState { get; set; }//0开启，1关闭
        public string StatusName { get; set; }


        public static List<IpStatus> GetIpStatuses()
        {
            List<IpStatus> ipStatuses = new List<IpStatus>() {
                new IpStatus(){ OnState=0,  StatusName="开启"},
                new IpStatus(){ OnState=1,  StatusName="关闭"}
            };
            return ipStatuses;
        }
    }

    /// <summary>
    /// Cell of the 状态 column: shows an OnState as its StatusName and turns the chosen StatusName back
    /// into its OnState, which Mono's DataGridViewComboBoxCell does not do for a DisplayMember/ValueMember pair.
    /// </summary>
    public class IpStatusCell : DataGridViewComboBoxCell
    {
        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Both sides are compared as strings, so an int 1, a long 1 or the text "1" all show
            // as 关闭; a null value becomes an empty string and matches nothing.
            IpStatus status = IpStatus.GetIpStatuses().FirstOrDefault(x => Convert.ToString(x.OnState) == Convert.ToString(value));
            return status != null ? status.StatusName : base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            IpStatus status = IpStatus.GetIpStatuses().FirstOrDefault(x => x.StatusName == Convert.ToString(formattedValue));
            // A match gives back the int code, so 开启 parses to 0; any other text goes to the base
            // parser.
            return status != null ? status.OnState : base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
    }
}
