/*
 * One undo/redo record: an integer id, the id of the particle acted on as a string, and two
 * strings for the operation and the previous operation.
 */
namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// 操作记录,用于撤销和恢复
    /// </summary>
    public class HistoryApolygon
    {
        private int m_id;
        private string m_apolygonid = "";
        private string m_operator = "";
        private string m_oldoperator = "";

        public int ID { get => m_id;
            set { m_id = value; }
        }
        /// <summary>
        /// 被操作颗粒的ID
        /// </summary>
        public string APolygonID { get => m_apolygonid;
            set { m_apolygonid = value; }
        }
        public string Operator { get => m_operator;
            set { m_operator = value; }
        }
        public string OldOperator { get => m_oldoperator;
            set { m_oldoperator = value; }
        }
    }
}
