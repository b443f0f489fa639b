/*
 * Bundles a diagnosis time and three result tables as plain public fields.
 */
using System;
using System.Data;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 最新的程式資訊
    /// </summary>
    internal partial class TestInfoClass
    {
        public DateTime calculationTime; //日誌診斷時間

        public DataTable LatestNPISum;
        public DataTable LatestSNErrCode;
        public DataTable LatestErrCode;

        /// <summary>
        /// Leaves the tables null and the time at DateTime.MinValue until callers assign them.
        /// </summary>
        public TestInfoClass()
        {
        }
    }
}
