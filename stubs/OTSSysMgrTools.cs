// Stand-in for the outside assembly OTSSysMgrTools (the STD library).
// System STD types (ids below 1000) come from a small table of its own; user STD types from the sample's entries.
using System.Data;
using System.Drawing;
using OTSINTERFACE;

namespace OTSSysMgrTools
{
    public class OTSSysSTDMgrClass
    {
        /// <summary>
        /// 系统标准库:id, 名称, 颜色
        /// </summary>
        private static readonly object[][] m_sysstd = new object[][]
        {
            new object[] { 0, "未识别", "#808080" },
            new object[] { 1, "Al2O3", "#FF0000" },
            new object[] { 2, "MnS", "#0000FF" },
            new object[] { 3, "TiN", "#FFD700" },
            new object[] { 4, "SiO2", "#00C000" },
            new object[] { 5, "CaO", "#FF00FF" },
            new object[] { 6, "MgO", "#00C0C0" },
            new object[] { 7, "CaS", "#FF8000" },
        };

        private static object[] GetSysSTD(int in_stdid)
        {
            foreach (object[] entry in m_sysstd)
            {
                if ((int)entry[0] == in_stdid)
                    return entry;
            }
            return null;
        }
        /// <summary>
        /// 系统标准库颜色,表中没有时为Color.Empty
        /// </summary>
        public Color GetColorByEnum(int in_stdid)
        {
            object[] entry = GetSysSTD(in_stdid);
            return entry == null ? Color.Empty : ColorTranslator.FromHtml((string)entry[2]);
        }
        public string GetEnumSTDNameInSTDID(int in_stdid)
        {
            object[] entry = GetSysSTD(in_stdid);
            return entry == null ? "" : (string)entry[1];
        }
        public string Get16HexColorByUserSTD(COTSSampleClr in_sample, int in_stdid)
        {
            string[] entry = in_sample.GetUserSTD(in_stdid);
            return entry == null ? "" : entry[1];
        }
        public string GetUserSTDNameInSTDId(COTSSampleClr in_sample, int in_stdid)
        {
            string[] entry = in_sample.GetUserSTD(in_stdid);
            return entry == null ? "" : entry[0];
        }
        public DataTable GetDataTableAllSTDInfo()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("STDId", typeof(int));
            dt.Columns.Add("STDName", typeof(string));
            dt.Columns.Add("Color", typeof(string));
            foreach (object[] entry in m_sysstd)
            {
                dt.Rows.Add(entry);
            }
            return dt;
        }
    }
}
