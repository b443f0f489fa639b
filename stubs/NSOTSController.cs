// Stand-in for the outside assembly NSOTSController: a plain simulated SEM (a device, not rebuilt).
// One simulated stage position is kept across instances, so that a move is seen by the next GetSemPositionXY.
namespace NSOTSController
{
    public class COTSControlFunExport
    {
        private static readonly object m_lock = new object();
        private static double m_positionx = 0;
        private static double m_positiony = 0;
        private static double m_positionr = 0;
        /// <summary>
        /// 模拟电镜的类型号
        /// </summary>
        private const int m_semtype = 1;
        private bool m_connected = false;

        public COTSControlFunExport(string in_semname)
        {
        }
        public bool ConncetSem()
        {
            m_connected = true;
            return m_connected;
        }
        public int GetSemType()
        {
            return m_connected ? m_semtype : 0;
        }
        public bool GetSemPositionXY(ref double a_dPositionX, ref double a_dPositionY, ref double a_dPositionR)
        {
            if (!m_connected)
                return false;
            lock (m_lock)
            {
                a_dPositionX = m_positionx;
                a_dPositionY = m_positiony;
                a_dPositionR = m_positionr;
            }
            return true;
        }
        public bool MoveSEMToPoint(double a_dPositionX, double a_dPositionY, double a_dPositionR)
        {
            if (!m_connected)
                return false;
            lock (m_lock)
            {
                m_positionx = a_dPositionX;
                m_positiony = a_dPositionY;
                m_positionr = a_dPositionR;
            }
            return true;
        }
        public bool DisConnectSem()
        {
            bool was_connected = m_connected;
            m_connected = false;
            return was_connected;
        }
        public void FreeDll()
        {
        }
    }
}
