// Stand-in for the outside assembly OTSINTERFACE (the measurement result; the real one bridges to the OTS core).
// It holds and returns what the host gives it.
using System.Collections.Generic;
using System.Drawing;

namespace OTSINTERFACE
{
    /// <summary>
    /// 报告工程:一个或多个样品测量结果
    /// </summary>
    public class COTSReportProjFileMgrClr
    {
        private List<CSmplMsrResultFileMgrClr> m_list_smplmsrresultmgr;

        public COTSReportProjFileMgrClr(List<CSmplMsrResultFileMgrClr> in_list_smplmsrresultmgr)
        {
            m_list_smplmsrresultmgr = in_list_smplmsrresultmgr;
        }
        /// <summary>
        /// 当前工作的测量结果(第一个)
        /// </summary>
        public CSmplMsrResultFileMgrClr GetWorkingSmplMsrReslMgr()
        {
            return m_list_smplmsrresultmgr[0];
        }
        public CSmplMsrResultFileMgrClr GetASmplMsrResultMgrById(int a_nId)
        {
            return m_list_smplmsrresultmgr[a_nId];
        }
        public bool IsHaveMultiDataSource()
        {
            return m_list_smplmsrresultmgr.Count > 1;
        }
    }

    public class CSmplMsrResultFileMgrClr
    {
        private CSmplMsrResultFileClr m_smplmsrresultfile;
        private List<COTSFieldMgrClr> m_list_fieldmgr;

        public CSmplMsrResultFileMgrClr(CSmplMsrResultFileClr in_smplmsrresultfile, List<COTSFieldMgrClr> in_list_fieldmgr)
        {
            m_smplmsrresultfile = in_smplmsrresultfile;
            m_list_fieldmgr = in_list_fieldmgr;
        }
        public CSmplMsrResultFileClr GetSmplMsrResultFile()
        {
            return m_smplmsrresultfile;
        }
        public List<COTSFieldMgrClr> GetOTSFieldMgrList()
        {
            return m_list_fieldmgr;
        }
    }

    /// <summary>
    /// 测量结果文件:样品和样品台数据
    /// </summary>
    public class CSmplMsrResultFileClr
    {
        private COTSSampleClr m_sample;
        private CSEMStageDataClr m_stagedata;

        public CSmplMsrResultFileClr(COTSSampleClr in_sample, CSEMStageDataClr in_stagedata)
        {
            m_sample = in_sample;
            m_stagedata = in_stagedata;
        }
        public COTSSampleClr GetSample()
        {
            return m_sample;
        }
        public CSEMStageDataClr GetSEMStageData()
        {
            return m_stagedata;
        }
    }

    /// <summary>
    /// 样品:电镜测量参数和用户标准库条目(id -> 名称, "#RRGGBB"颜色)
    /// </summary>
    public class COTSSampleClr
    {
        private CSEMDataMsrClr m_semdatamsr;
        private Dictionary<int, string[]> m_dic_userstd = new Dictionary<int, string[]>();

        public COTSSampleClr(CSEMDataMsrClr in_semdatamsr)
        {
            m_semdatamsr = in_semdatamsr;
        }
        public CSEMDataMsrClr GetSEMDataMsr()
        {
            return m_semdatamsr;
        }
        public void SetUserSTD(int in_stdid, string in_name, string in_color16hex)
        {
            m_dic_userstd[in_stdid] = new string[] { in_name, in_color16hex };
        }
        /// <summary>
        /// 用户标准库条目,没有时为null
        /// </summary>
        public string[] GetUserSTD(int in_stdid)
        {
            string[] entry;
            m_dic_userstd.TryGetValue(in_stdid, out entry);
            return entry;
        }
    }

    public class CSEMDataMsrClr
    {
        private double m_scanfieldsize;

        public CSEMDataMsrClr(double in_scanfieldsize)
        {
            m_scanfieldsize = in_scanfieldsize;
        }
        public double GetScanFieldSize()
        {
            return m_scanfieldsize;
        }
    }

    public class CIntRangeClr
    {
        private int m_start;
        private int m_end;

        public CIntRangeClr(int in_start, int in_end)
        {
            m_start = in_start;
            m_end = in_end;
        }
        public int GetStart()
        {
            return m_start;
        }
        public int GetEnd()
        {
            return m_end;
        }
    }

    /// <summary>
    /// 样品台数据:坐标范围和轴方向(x:0朝左 1朝右, y:0朝上 1朝下)
    /// </summary>
    public class CSEMStageDataClr
    {
        private CIntRangeClr m_xaxis = new CIntRangeClr(0, 0);
        private CIntRangeClr m_yaxis = new CIntRangeClr(0, 0);
        private int m_xaxisdir;
        private int m_yaxisdir;

        public CSEMStageDataClr()
        {
        }
        public CSEMStageDataClr(CIntRangeClr in_xaxis, CIntRangeClr in_yaxis, int in_xaxisdir, int in_yaxisdir)
        {
            m_xaxis = in_xaxis;
            m_yaxis = in_yaxis;
            m_xaxisdir = in_xaxisdir;
            m_yaxisdir = in_yaxisdir;
        }
        public CIntRangeClr GetXAxis()
        {
            return m_xaxis;
        }
        public CIntRangeClr GetYAxis()
        {
            return m_yaxis;
        }
        public int GetXAxisDir()
        {
            return m_xaxisdir;
        }
        public int GetYAxisDir()
        {
            return m_yaxisdir;
        }
    }

    /// <summary>
    /// 样品台文件:替代品里没有文件可读,Load返回false;SetStageData保存给定的数据
    /// </summary>
    public class CStageFileClr
    {
        private CSEMStageDataClr m_stagedata;

        public bool Load(int a_nId, bool a_bClear, bool a_bCheckFile)
        {
            return false;
        }
        public void SetStageData(CSEMStageDataClr in_stagedata)
        {
            m_stagedata = in_stagedata;
        }
    }

    /// <summary>
    /// 一个视域:视域数据,BSE图像,搜索和分析X-ray
    /// </summary>
    public class COTSFieldMgrClr
    {
        private COTSFieldDataClr m_fielddata;
        private CBSEImgClr m_bseimage;
        private List<CPosXrayClr> m_list_searchxray;
        private List<CPosXrayClr> m_list_analysisxray;

        public COTSFieldMgrClr(COTSFieldDataClr in_fielddata, CBSEImgClr in_bseimage, List<CPosXrayClr> in_list_searchxray, List<CPosXrayClr> in_list_analysisxray)
        {
            m_fielddata = in_fielddata;
            m_bseimage = in_bseimage;
            m_list_searchxray = in_list_searchxray;
            m_list_analysisxray = in_list_analysisxray;
        }
        public COTSFieldDataClr GetOTSFieldData()
        {
            return m_fielddata;
        }
        public CBSEImgClr GetBSEImage()
        {
            return m_bseimage;
        }
        public List<CPosXrayClr> GetAnalysisPosXrayList()
        {
            return m_list_analysisxray;
        }
        public List<CPosXrayClr> GetSearchPosXrayList()
        {
            return m_list_searchxray;
        }
    }

    public class COTSFieldDataClr
    {
        private int m_id;
        private Point m_position;
        private List<COTSParticleClr> m_list_particle;

        public COTSFieldDataClr(int in_id, Point in_position, List<COTSParticleClr> in_list_particle)
        {
            m_id = in_id;
            m_position = in_position;
            m_list_particle = in_list_particle;
        }
        public int GetId()
        {
            return m_id;
        }
        /// <summary>
        /// 视域在样品台上的位置
        /// </summary>
        public Point GetPosition()
        {
            return m_position;
        }
        public List<COTSParticleClr> GetParticleList()
        {
            return m_list_particle;
        }
    }

    /// <summary>
    /// BSE图像:8位灰度,逐行存放
    /// </summary>
    public class CBSEImgClr
    {
        private Rectangle m_imagerect;
        private byte[] m_imagedata;

        public CBSEImgClr(Rectangle in_imagerect, byte[] in_imagedata)
        {
            m_imagerect = in_imagerect;
            m_imagedata = in_imagedata;
        }
        public Rectangle GetImageRect()
        {
            return m_imagerect;
        }
        public int GetWidth()
        {
            return m_imagerect.Width;
        }
        public int GetHeight()
        {
            return m_imagerect.Height;
        }
        public byte[] GetImageDataPtr()
        {
            return m_imagedata;
        }
    }

    public class COTSParticleClr
    {
        private int m_tagid;
        private int m_fieldid;
        private int m_type;
        private int m_searchid;
        private int m_analysisid;
        private COTSFeatureClr m_feature;

        public COTSParticleClr(int in_tagid, int in_fieldid, int in_type, int in_searchid, int in_analysisid, COTSFeatureClr in_feature)
        {
            m_tagid = in_tagid;
            m_fieldid = in_fieldid;
            m_type = in_type;
            m_searchid = in_searchid;
            m_analysisid = in_analysisid;
            m_feature = in_feature;
        }
        public int GetTagId()
        {
            return m_tagid;
        }
        public int GetFieldId()
        {
            return m_fieldid;
        }
        /// <summary>
        /// 颗粒的STD类型
        /// </summary>
        public new int GetType()
        {
            return m_type;
        }
        public int GetSearchId()
        {
            return m_searchid;
        }
        public int GetAnalysisId()
        {
            return m_analysisid;
        }
        public COTSFeatureClr GetFeature()
        {
            return m_feature;
        }
    }

    public class COTSFeatureClr
    {
        private List<COTSSegmentClr> m_list_segment;

        public COTSFeatureClr(List<COTSSegmentClr> in_list_segment)
        {
            m_list_segment = in_list_segment;
        }
        public List<COTSSegmentClr> GetSegmentsList()
        {
            return m_list_segment;
        }
    }

    /// <summary>
    /// 颗粒的一段水平线:起点x,所在行y,长度
    /// </summary>
    public class COTSSegmentClr
    {
        private int m_start;
        private int m_height;
        private int m_length;

        public COTSSegmentClr(int in_start, int in_height, int in_length)
        {
            m_start = in_start;
            m_height = in_height;
            m_length = in_length;
        }
        public int GetStart()
        {
            return m_start;
        }
        public int GetHeight()
        {
            return m_height;
        }
        public int GetLength()
        {
            return m_length;
        }
    }

    /// <summary>
    /// 一个位置的X-ray谱:每个通道的计数
    /// </summary>
    public class CPosXrayClr
    {
        private int m_index;
        private uint[] m_xraydata;

        public CPosXrayClr(int in_index, uint[] in_xraydata)
        {
            m_index = in_index;
            m_xraydata = in_xraydata;
        }
        public int GetIndex()
        {
            return m_index;
        }
        public uint[] GetXrayData()
        {
            return m_xraydata;
        }
    }

    /// <summary>
    /// 报告框架的表格数据
    /// </summary>
    public class CGridDataClr
    {
        private List<CGridColumnClr> m_list_column;

        public CGridDataClr(List<CGridColumnClr> in_list_column)
        {
            m_list_column = in_list_column;
        }
        public List<CGridColumnClr> GetGridColumnList()
        {
            return m_list_column;
        }
    }

    public class CGridColumnClr
    {
        private string m_name;
        private List<CGridRowClr> m_list_row;

        public CGridColumnClr(string in_name, List<CGridRowClr> in_list_row)
        {
            m_name = in_name;
            m_list_row = in_list_row;
        }
        public string GetName()
        {
            return m_name;
        }
        public List<CGridRowClr> GetRowList()
        {
            return m_list_row;
        }
    }

    /// <summary>
    /// 表格的一行:数据类型1为颗粒
    /// </summary>
    public class CGridRowClr
    {
        private int m_datatype;
        private COTSParticleClr m_particle;

        public CGridRowClr(int in_datatype, COTSParticleClr in_particle)
        {
            m_datatype = in_datatype;
            m_particle = in_particle;
        }
        public int GetDataType()
        {
            return m_datatype;
        }
        public COTSParticleClr GetParticle()
        {
            return m_particle;
        }
    }
}
