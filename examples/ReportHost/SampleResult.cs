/*
 * Generates a synthetic measurement result in memory and derives the query grid from it. Build
 * lays fields out row by row and paints each particle as a filled disc into the field's grey
 * image. It records the same disc as pixel segments and attaches a weak search spectrum and a
 * strong analysis spectrum. BuildGridData reads the working result back and groups particles by
 * type into one table. A fixed random seed makes every run produce the same data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OTSINTERFACE;

namespace ReportHost
{
    /// <summary>
    /// 构建一个小的测量结果:规则排列的视域,每个视域有BSE灰度图、颗粒、X-ray谱
    /// </summary>
    public static class SampleResult
    {
        public const int FieldWidth = 200;
        public const int FieldHeight = 150;
        /// <summary>
        /// 一个视域在样品台上的尺寸(每像素3个单位)
        /// </summary>
        public const int FieldStageWidth = 600;
        public const int FieldStageHeight = 450;
        public const int UserSTDId = 1001;
        public const int XrayChannels = 2000;

        public static COTSReportProjFileMgrClr Build(int in_columns, int in_rows, int in_particles_per_field)
        {
            COTSSampleClr sample = new COTSSampleClr(new CSEMDataMsrClr(FieldStageWidth));
            sample.SetUserSTD(UserSTDId, "用户夹杂物", "#8000FF");
            CSEMStageDataClr stage = new CSEMStageDataClr(new CIntRangeClr(-50000, 50000), new CIntRangeClr(-40000, 40000), 0, 1);
            List<COTSFieldMgrClr> list_field = new List<COTSFieldMgrClr>();
            Random random = new Random(7);
            // The particle counter n runs across all fields, so types cycle continuously; with 9
            // particles per field and 9 types, each field starts again at type 1. Type 0 is among
            // the cycled types and BuildGridData leaves it out of the grid.
            int[] types = { 1, 2, 3, 4, 5, 6, 7, 0, UserSTDId };
            int n = 0;
            for (int row = 0; row < in_rows; row++)
            {
                for (int col = 0; col < in_columns; col++)
                {
                    // Field ids equal the field's index in list_field, counting row by row: with 3
                    // columns, row 1 column 2 is field 5.
                    int fieldid = list_field.Count;
                    byte[] image = new byte[FieldWidth * FieldHeight];
                    for (int i = 0; i < image.Length; i++)
                        image[i] = 200;
                    List<COTSParticleClr> list_particle = new List<COTSParticleClr>();
                    List<CPosXrayClr> list_search = new List<CPosXrayClr>();
                    List<CPosXrayClr> list_analysis = new List<CPosXrayClr>();
                    for (int p = 0; p < in_particles_per_field; p++, n++)
                    {
                        int type = types[n % types.Length];
                        int radius = 3 + random.Next(10);
                        // Particles sit on a 4-wide grid of 50 by 45 pixel cells with up to 14
                        // pixels of jitter; the largest centre is (179, 119) and the largest
                        // radius 12. Discs therefore stay inside the 200×150 image only while
                        // in_particles_per_field is at most 12 (three rows), because a fourth row
                        // puts pixels past the end of the image.
                        int cx = 15 + (p % 4) * 50 + random.Next(15);
                        int cy = 15 + (p / 4) * 45 + random.Next(15);
                        byte grey = (byte)(40 + 15 * (n % types.Length));
                        List<COTSSegmentClr> list_segment = new List<COTSSegmentClr>();
                        for (int y = -radius; y <= radius; y++)
                        {
                            // Each scan line y gets half-width floor(sqrt(r²−y²)) and a segment of
                            // 2·half+1 pixels; for radius 3 the rows are 1, 5, 5, 7, 5, 5, 1
                            // pixels wide.
                            int half = (int)Math.Sqrt(radius * radius - y * y);
                            list_segment.Add(new COTSSegmentClr(cx - half, cy + y, 2 * half + 1));
                            for (int x = cx - half; x <= cx + half; x++)
                                image[(cy + y) * FieldWidth + x] = grey;
                        }
                        list_particle.Add(new COTSParticleClr(p, fieldid, type, p, p, new COTSFeatureClr(list_segment)));
                        list_search.Add(new CPosXrayClr(p, GetSpectrum(type, 100)));
                        list_analysis.Add(new CPosXrayClr(p, GetSpectrum(type, 1000)));
                    }
                    // Stage positions step by one field's stage size, so neighbouring fields touch
                    // without overlapping.
                    Point position = new Point(col * FieldStageWidth, row * FieldStageHeight);
                    list_field.Add(new COTSFieldMgrClr(new COTSFieldDataClr(fieldid, position, list_particle),
                        new CBSEImgClr(new Rectangle(0, 0, FieldWidth, FieldHeight), image), list_search, list_analysis));
                }
            }
            CSmplMsrResultFileMgrClr result = new CSmplMsrResultFileMgrClr(new CSmplMsrResultFileClr(sample, stage), list_field);
            return new COTSReportProjFileMgrClr(new List<CSmplMsrResultFileMgrClr> { result });
        }
        /// <summary>
        /// 谱:在与类型相关的通道上的两个峰
        /// </summary>
        private static uint[] GetSpectrum(int in_type, uint in_height)
        {
            uint[] spectrum = new uint[XrayChannels];
            // type % 100 makes user type 1001 share type 1's peaks; type 3 peaks at channels 420
            // and 1320. The second peak is wider and half as high, and 5 is added everywhere, so
            // the first peak's channel holds about in_height + 5 (105 for search spectra).
            int peak1 = 150 + (in_type % 100) * 90;
            int peak2 = 1200 + (in_type % 100) * 40;
            for (int i = 0; i < XrayChannels; i++)
            {
                double d1 = (i - peak1) / 12.0, d2 = (i - peak2) / 20.0;
                spectrum[i] = (uint)(in_height * (Math.Exp(-d1 * d1) + 0.5 * Math.Exp(-d2 * d2)) + 5);
            }
            return spectrum;
        }
        /// <summary>
        /// 查询表格:每个颗粒类型一列(未识别的类型0不列出)
        /// </summary>
        public static List<CGridDataClr> BuildGridData(COTSReportProjFileMgrClr in_proj)
        {
            OTSSysMgrTools.OTSSysSTDMgrClass std = new OTSSysMgrTools.OTSSysSTDMgrClass();
            COTSSampleClr sample = in_proj.GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample();
            // SortedDictionary keeps columns in ascending type order, so user type 1001 comes
            // last.
            SortedDictionary<int, List<CGridRowClr>> dic_rows = new SortedDictionary<int, List<CGridRowClr>>();
            foreach (COTSFieldMgrClr field in in_proj.GetWorkingSmplMsrReslMgr().GetOTSFieldMgrList())
            {
                foreach (COTSParticleClr particle in field.GetOTSFieldData().GetParticleList())
                {
                    if (particle.GetType() == 0)
                        continue;
                    if (!dic_rows.ContainsKey(particle.GetType()))
                        dic_rows[particle.GetType()] = new List<CGridRowClr>();
                    dic_rows[particle.GetType()].Add(new CGridRowClr(1, particle));
                }
            }
            List<CGridColumnClr> list_column = new List<CGridColumnClr>();
            foreach (KeyValuePair<int, List<CGridRowClr>> kv in dic_rows)
            {
                // Ids below 1000 resolve through the system standard list, and the others through
                // the user standards stored on the sample, such as the one Build registers for
                // 1001.
                string name = kv.Key < 1000 ? std.GetEnumSTDNameInSTDID(kv.Key) : std.GetUserSTDNameInSTDId(sample, kv.Key);
                list_column.Add(new CGridColumnClr(name, kv.Value));
            }
            return new List<CGridDataClr> { new CGridDataClr(list_column) };
        }
    }
}
