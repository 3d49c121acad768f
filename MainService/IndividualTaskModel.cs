/*
 * Holds one schedule entry: its row ID, its title, and its date and time.
 */
using System;

namespace Solredex.CC.MainModel
{
    /// <summary>
    /// 个人日程
    /// </summary>
    public class IndividualTaskModel
    {
        public int ID { get; set; }

        public string Title { get; set; }

        public DateTime IndividualTaskTime { get; set; }
    }
}
