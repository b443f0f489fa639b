/*
 * Builds an in-memory table of chemical elements, one Periodic per element from XH 1 to 103, and
 * finds entries in such a table by symbol or by XH. GetListPeriodic fills a brand-new list on
 * every call, storing every field as a string in a fixed order that is not XH order. Callers then
 * hand that list to ExistPeriodicByYsm, GetPeriodicByYsm or GetPeriodicByXH, each of which scans
 * it linearly. Nothing is kept between calls, so building the list once and reusing it avoids
 * recreating 103 objects for every query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace OTSIncAReportGraph.Class
{
    /// <summary>
    /// Has no fields and only static members, so the methods need no setup and no call order beyond
    /// getting a list before searching it. Any caching of the element list is left to the caller.
    /// </summary>
    public static class CListPeriodic
    {
        /// <summary>
        /// Returns a new list on each call, so a caller that edits the list or its entries does not
        /// change what later calls return. Numeric-looking fields such as YZZL and SX1–SX3 are
        /// stored exactly as the text written here, so any arithmetic on them needs parsing first,
        /// and the rows below show where that parsing meets placeholders.
        /// </summary>
        public static List<Periodic> GetListPeriodic()
        {
            // Entries are appended in the order written and never sorted. List index equals XH
            // minus one only for XH 1–57 and 90–103, because rows 72–89 are placed right after 57
            // and rows 58–71 come after 89.
            List<Periodic> list_periodic = new List<Periodic>();
            // Each row begins with its own new Periodic so rows stay independent. If Periodic is a
            // reference type, setting fields on one reused instance would rewrite every row
            // already added.
            Periodic new_line = new Periodic();
            // XH is the atomic number as text, and GetPeriodicByXH compares it as an exact string.
            // It must therefore stay unpadded, for example "1" and not "01", or lookups by number
            // stop finding it.
            new_line.XH = "1";
            // H, He and Li put empty strings in SX1–SX3, while later rows use "-" for an absent
            // value, so a check for "-" alone misses these three rows. ZWYSM holds a single CJK
            // character per row, so the source must be saved in an encoding that keeps those
            // characters intact.
            new_line.YZZL = "1.008"; new_line.FH = "H"; new_line.YWM = "Hydrogen"; new_line.SX1 = ""; new_line.SX2 = ""; new_line.SX3 = ""; new_line.ZWYSM = "氢"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "2";
            new_line.YZZL = "4.003"; new_line.FH = "He"; new_line.YWM = "Helium"; new_line.SX1 = ""; new_line.SX2 = ""; new_line.SX3 = ""; new_line.ZWYSM = "氦"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "3";
            new_line.YZZL = "6.941"; new_line.FH = "Li"; new_line.YWM = "Lithium"; new_line.SX1 = ""; new_line.SX2 = ""; new_line.SX3 = ""; new_line.ZWYSM = "锂"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "4";
            // Be is the first row with a number in SX1. Its SX2 and SX3 hold "-"; SX2 first gets a
            // number at Ca and SX3 first gets one at Ba.
            new_line.YZZL = "9.012"; new_line.FH = "Be"; new_line.YWM = "Beryllium"; new_line.SX1 = "0.108"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "铍"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "5";
            new_line.YZZL = "10.811"; new_line.FH = "B"; new_line.YWM = "Boron"; new_line.SX1 = "0.185"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "硼"; new_line.FL = "img_rhombohedral";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "6";
            new_line.YZZL = "12.011"; new_line.FH = "C"; new_line.YWM = "Carbon"; new_line.SX1 = "0.277"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "碳"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "7";
            new_line.YZZL = "14.007"; new_line.FH = "N"; new_line.YWM = "Nitrogen"; new_line.SX1 = "0.392"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "氮"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "8";
            // FL draws from a small set of strings: "img_cubic" here, plus "img_Hexagonal",
            // "img_cubicfacecentered", "img_cubicbodycentered", "img_rhombohedral",
            // "img_Monoclinic", "img_orthohombic", "img_teragonal" and the empty string. Their
            // letter case differs, so any exact comparison against FL must use them exactly as
            // written.
            new_line.YZZL = "15.999"; new_line.FH = "O"; new_line.YWM = "Oxygen"; new_line.SX1 = "0.523"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "氧"; new_line.FL = "img_cubic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "9";
            new_line.YZZL = "18.998"; new_line.FH = "F"; new_line.YWM = "Fluorine"; new_line.SX1 = "0.677"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "氟"; new_line.FL = "img_cubic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "10";
            new_line.YZZL = "20.180"; new_line.FH = "Ne"; new_line.YWM = "Neon"; new_line.SX1 = "0.848"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "氖"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "11";
            new_line.YZZL = "22.990"; new_line.FH = "Na"; new_line.YWM = "Sodium"; new_line.SX1 = "1.040"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "钠"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "12";
            new_line.YZZL = "24.305"; new_line.FH = "Mg"; new_line.YWM = "Magnesium"; new_line.SX1 = "1.254"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "镁"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "13";
            new_line.YZZL = "26.982"; new_line.FH = "Al"; new_line.YWM = "Aluminum"; new_line.SX1 = "1.486"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "铝"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "14";
            new_line.YZZL = "28.086"; new_line.FH = "Si"; new_line.YWM = "Silicon"; new_line.SX1 = "1.740"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "硅"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "15";
            new_line.YZZL = "30.974"; new_line.FH = "P"; new_line.YWM = "Phosphorus"; new_line.SX1 = "2.013"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "磷"; new_line.FL = "img_Monoclinic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "16";
            new_line.YZZL = "32.066"; new_line.FH = "S"; new_line.YWM = "Sulfur"; new_line.SX1 = "2.307"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "硫"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "17";
            new_line.YZZL = "35.453"; new_line.FH = "Cl"; new_line.YWM = "Chlorine"; new_line.SX1 = "2.622"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "氯"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "18";
            new_line.YZZL = "39.948"; new_line.FH = "Ar"; new_line.YWM = "Argon"; new_line.SX1 = "2.957"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "氩"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "19";
            // YZZL does not always grow with XH. Ar at XH 18 has "39.948" while K at XH 19 has
            // "39.098", so sorting rows by a parsed YZZL swaps them. The same happens for Te/I
            // (52/53), Th/Pa (90/91) and U/Np (92/93).
            new_line.YZZL = "39.098"; new_line.FH = "K"; new_line.YWM = "Potassium"; new_line.SX1 = "3.313"; new_line.SX2 = "-"; new_line.SX3 = "-"; new_line.ZWYSM = "钾"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "20";
            // Ca is the first row with a number in SX2, while SX3 stays "-" through Cs at XH 55.
            new_line.YZZL = "40.08"; new_line.FH = "Ca"; new_line.YWM = "Calcium"; new_line.SX1 = "3.691"; new_line.SX2 = "0.341"; new_line.SX3 = "-"; new_line.ZWYSM = "钙"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "21";
            new_line.YZZL = "44.956"; new_line.FH = "Sc"; new_line.YWM = "Scandium"; new_line.SX1 = "4.090"; new_line.SX2 = "0.395"; new_line.SX3 = "-"; new_line.ZWYSM = "钪"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "22";
            new_line.YZZL = "47.88"; new_line.FH = "Ti"; new_line.YWM = "Titanium"; new_line.SX1 = "4.510"; new_line.SX2 = "0.452"; new_line.SX3 = "-"; new_line.ZWYSM = "钛"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "23";
            new_line.YZZL = "50.942"; new_line.FH = "V"; new_line.YWM = "Vanadium"; new_line.SX1 = "4.952"; new_line.SX2 = "0.511"; new_line.SX3 = "-"; new_line.ZWYSM = "钒"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "24";
            new_line.YZZL = "51.996"; new_line.FH = "Cr"; new_line.YWM = "Chromium"; new_line.SX1 = "5.414"; new_line.SX2 = "0.573"; new_line.SX3 = "-"; new_line.ZWYSM = "铬"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "25";
            new_line.YZZL = "54.938"; new_line.FH = "Mn"; new_line.YWM = "Manganese"; new_line.SX1 = "5.898"; new_line.SX2 = "0.637"; new_line.SX3 = "-"; new_line.ZWYSM = "锰"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "26";
            new_line.YZZL = "55.847"; new_line.FH = "Fe"; new_line.YWM = "Iron"; new_line.SX1 = "6.403"; new_line.SX2 = "0.705"; new_line.SX3 = "-"; new_line.ZWYSM = "铁"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "27";
            new_line.YZZL = "58.933"; new_line.FH = "Co"; new_line.YWM = "Cobalt"; new_line.SX1 = "6.929"; new_line.SX2 = "0.776"; new_line.SX3 = "-"; new_line.ZWYSM = "钴"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "28";
            // YZZL keeps the digits exactly as typed, so precision varies from row to row: "58.70"
            // here, "40.08" for Ca, "190.2" for Os. Comparing these values as strings is not a
            // numeric comparison; for instance "58.70" sorts after "58.933" as text.
            new_line.YZZL = "58.70"; new_line.FH = "Ni"; new_line.YWM = "Nickel"; new_line.SX1 = "7.477"; new_line.SX2 = "0.851"; new_line.SX3 = "-"; new_line.ZWYSM = "镍"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "29";
            new_line.YZZL = "63.546"; new_line.FH = "Cu"; new_line.YWM = "Copper"; new_line.SX1 = "8.040"; new_line.SX2 = "0.930"; new_line.SX3 = "-"; new_line.ZWYSM = "铜"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "30";
            new_line.YZZL = "65.39"; new_line.FH = "Zn"; new_line.YWM = "Zinc"; new_line.SX1 = "8.637"; new_line.SX2 = "1.012"; new_line.SX3 = "-"; new_line.ZWYSM = "锌"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "31";
            new_line.YZZL = "69.72"; new_line.FH = "Ga"; new_line.YWM = "Gallium"; new_line.SX1 = "9.250"; new_line.SX2 = "1.098"; new_line.SX3 = "-"; new_line.ZWYSM = "镓"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "32";
            new_line.YZZL = "72.61"; new_line.FH = "Ge"; new_line.YWM = "Germanium"; new_line.SX1 = "9.885"; new_line.SX2 = "1.188"; new_line.SX3 = "-"; new_line.ZWYSM = "锗"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "33";
            new_line.YZZL = "74.922"; new_line.FH = "As"; new_line.YWM = "Arsenic"; new_line.SX1 = "10.542"; new_line.SX2 = "1.282"; new_line.SX3 = "-"; new_line.ZWYSM = "砷"; new_line.FL = "img_rhombohedral";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "34";
            new_line.YZZL = "78.96"; new_line.FH = "Se"; new_line.YWM = "Selenium"; new_line.SX1 = "11.220"; new_line.SX2 = "1.379"; new_line.SX3 = "-"; new_line.ZWYSM = "硒"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "35";
            new_line.YZZL = "79.904"; new_line.FH = "Br"; new_line.YWM = "Bromine"; new_line.SX1 = "11.922"; new_line.SX2 = "1.480"; new_line.SX3 = "-"; new_line.ZWYSM = "溴"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "36";
            // In XH order, each filled SX1 is larger than the one before it. Br has 11.922 and Kr
            // has 12.649 here, and the rise continues up to Cf at 114.778. SX2 and SX3 rise the
            // same way over the rows that have numbers. This holds only in XH order, not in list
            // order, since XH 58 (34.717) is listed after XH 89 (90.880).
            new_line.YZZL = "83.80"; new_line.FH = "Kr"; new_line.YWM = "Krypton"; new_line.SX1 = "12.649"; new_line.SX2 = "1.586"; new_line.SX3 = "-"; new_line.ZWYSM = "氪"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "37";
            new_line.YZZL = "85.468"; new_line.FH = "Rb"; new_line.YWM = "Rubidium"; new_line.SX1 = "13.393"; new_line.SX2 = "1.694"; new_line.SX3 = "-"; new_line.ZWYSM = "铷"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "38";
            new_line.YZZL = "87.62"; new_line.FH = "Sr"; new_line.YWM = "Strontium"; new_line.SX1 = "14.163"; new_line.SX2 = "1.806"; new_line.SX3 = "-"; new_line.ZWYSM = "锶"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "39";
            new_line.YZZL = "88.906"; new_line.FH = "Y"; new_line.YWM = "Yttrium"; new_line.SX1 = "14.955"; new_line.SX2 = "1.922"; new_line.SX3 = "-"; new_line.ZWYSM = "钇"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "40";
            new_line.YZZL = "91.22"; new_line.FH = "Zr"; new_line.YWM = "Zirconium"; new_line.SX1 = "15.776"; new_line.SX2 = "2.042"; new_line.SX3 = "-"; new_line.ZWYSM = "锆"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "41";
            new_line.YZZL = "92.906"; new_line.FH = "Nb"; new_line.YWM = "Niobium"; new_line.SX1 = "16.617"; new_line.SX2 = "2.166"; new_line.SX3 = "-"; new_line.ZWYSM = "铌"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "42";
            new_line.YZZL = "95.94"; new_line.FH = "Mo"; new_line.YWM = "Molybdenum"; new_line.SX1 = "17.481"; new_line.SX2 = "2.293"; new_line.SX3 = "-"; new_line.ZWYSM = "钼"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "43";
            // Some heavier elements have a YZZL written in parentheses, such as "(98)". A plain
            // numeric parse of YZZL fails on these rows unless the parentheses are removed first.
            new_line.YZZL = "(98)"; new_line.FH = "Tc"; new_line.YWM = "Technetium"; new_line.SX1 = "18.368"; new_line.SX2 = "2.424"; new_line.SX3 = "-"; new_line.ZWYSM = "锝"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "44";
            new_line.YZZL = "101.07"; new_line.FH = "Ru"; new_line.YWM = "Ruthenium"; new_line.SX1 = "19.282"; new_line.SX2 = "2.558"; new_line.SX3 = "-"; new_line.ZWYSM = "钌"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "45";
            new_line.YZZL = "102.906"; new_line.FH = "Rh"; new_line.YWM = "Rhodium"; new_line.SX1 = "20.217"; new_line.SX2 = "2.696"; new_line.SX3 = "-"; new_line.ZWYSM = "铑"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "46";
            new_line.YZZL = "106.42"; new_line.FH = "Pd"; new_line.YWM = "Palladium"; new_line.SX1 = "21.180"; new_line.SX2 = "2.838"; new_line.SX3 = "-"; new_line.ZWYSM = "钯"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "47";
            new_line.YZZL = "107.868"; new_line.FH = "Ag"; new_line.YWM = "Silver"; new_line.SX1 = "22.166"; new_line.SX2 = "2.984"; new_line.SX3 = "-"; new_line.ZWYSM = "银"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "48";
            new_line.YZZL = "112.41"; new_line.FH = "Cd"; new_line.YWM = "Cadmium"; new_line.SX1 = "23.175"; new_line.SX2 = "3.133"; new_line.SX3 = "-"; new_line.ZWYSM = "镉"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "49";
            // In and Sn are the only two rows whose FL is "img_teragonal".
            new_line.YZZL = "114.82"; new_line.FH = "In"; new_line.YWM = "Indium"; new_line.SX1 = "24.209"; new_line.SX2 = "3.286"; new_line.SX3 = "-"; new_line.ZWYSM = "铟"; new_line.FL = "img_teragonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "50";
            new_line.YZZL = "118.71"; new_line.FH = "Sn"; new_line.YWM = "Tin"; new_line.SX1 = "25.272"; new_line.SX2 = "3.443"; new_line.SX3 = "-"; new_line.ZWYSM = "锡"; new_line.FL = "img_teragonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "51";
            new_line.YZZL = "121.76"; new_line.FH = "Sb"; new_line.YWM = "Antimony"; new_line.SX1 = "26.359"; new_line.SX2 = "3.604"; new_line.SX3 = "-"; new_line.ZWYSM = "锑"; new_line.FL = "img_rhombohedral";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "52";
            new_line.YZZL = "127.60"; new_line.FH = "Te"; new_line.YWM = "Tellurium"; new_line.SX1 = "27.471"; new_line.SX2 = "3.768"; new_line.SX3 = "-"; new_line.ZWYSM = "碲"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "53";
            new_line.YZZL = "126.905"; new_line.FH = "I"; new_line.YWM = "Iodine"; new_line.SX1 = "28.615"; new_line.SX2 = "3.937"; new_line.SX3 = "-"; new_line.ZWYSM = "碘"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "54";
            new_line.YZZL = "131.29"; new_line.FH = "Xe"; new_line.YWM = "Xenon"; new_line.SX1 = "29.779"; new_line.SX2 = "4.109"; new_line.SX3 = "-"; new_line.ZWYSM = "氙"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "55";
            new_line.YZZL = "132.905"; new_line.FH = "Cs"; new_line.YWM = "Cesium"; new_line.SX1 = "30.971"; new_line.SX2 = "4.286"; new_line.SX3 = "-"; new_line.ZWYSM = "铯"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "56";
            // Ba is the first row where SX3 holds a number rather than "-". From Ba through Es,
            // every row has numbers in both SX2 and SX3.
            new_line.YZZL = "137.33"; new_line.FH = "Ba"; new_line.YWM = "Barium"; new_line.SX1 = "32.196"; new_line.SX2 = "4.465"; new_line.SX3 = "0.779"; new_line.ZWYSM = "钡"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "57";
            new_line.YZZL = "138.906"; new_line.FH = "La"; new_line.YWM = "Lanthanum"; new_line.SX1 = "33.441"; new_line.SX2 = "4.650"; new_line.SX3 = "0.833"; new_line.ZWYSM = "镧"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            // The list jumps from XH 57 to 72 here, so index 57 holds XH 72 and not 58. XH 58–71
            // are added later, after XH 89.
            new_line.XH = "72";
            new_line.YZZL = "178.49"; new_line.FH = "Hf"; new_line.YWM = "Hafnium"; new_line.SX1 = "55.801"; new_line.SX2 = "7.898"; new_line.SX3 = "1.644"; new_line.ZWYSM = "铪"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "73";
            new_line.YZZL = "180.948"; new_line.FH = "Ta"; new_line.YWM = "Tantalum"; new_line.SX1 = "57.450"; new_line.SX2 = "8.145"; new_line.SX3 = "1.709"; new_line.ZWYSM = "钽"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "74";
            new_line.YZZL = "183.85"; new_line.FH = "W"; new_line.YWM = "Tungsten"; new_line.SX1 = "59.305"; new_line.SX2 = "8.396"; new_line.SX3 = "1.774"; new_line.ZWYSM = "钨"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "75";
            new_line.YZZL = "186.207"; new_line.FH = "Re"; new_line.YWM = "Rhenium"; new_line.SX1 = "61.122"; new_line.SX2 = "8.651"; new_line.SX3 = "1.842"; new_line.ZWYSM = "铼"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "76";
            new_line.YZZL = "190.2"; new_line.FH = "Os"; new_line.YWM = "Osmium"; new_line.SX1 = "62.989"; new_line.SX2 = "8.910"; new_line.SX3 = "1.910"; new_line.ZWYSM = "锇"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "77";
            new_line.YZZL = "192.22"; new_line.FH = "Ir"; new_line.YWM = "Iridium"; new_line.SX1 = "64.906"; new_line.SX2 = "9.174"; new_line.SX3 = "1.978"; new_line.ZWYSM = "铱"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "78";
            new_line.YZZL = "195.08"; new_line.FH = "Pt"; new_line.YWM = "Platinium"; new_line.SX1 = "66.834"; new_line.SX2 = "9.441"; new_line.SX3 = "2.048"; new_line.ZWYSM = "铂"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "79";
            new_line.YZZL = "196.967"; new_line.FH = "Au"; new_line.YWM = "Gold"; new_line.SX1 = "68.804"; new_line.SX2 = "9.712"; new_line.SX3 = "2.120"; new_line.ZWYSM = "金"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "80";
            new_line.YZZL = "200.59"; new_line.FH = "Hg"; new_line.YWM = "Mercury"; new_line.SX1 = "70.806"; new_line.SX2 = "9.987"; new_line.SX3 = "2.191"; new_line.ZWYSM = "汞"; new_line.FL = "img_rhombohedral";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "81";
            new_line.YZZL = "204.38"; new_line.FH = "Tl"; new_line.YWM = "Thallium"; new_line.SX1 = "72.869"; new_line.SX2 = "10.256"; new_line.SX3 = "2.268"; new_line.ZWYSM = "铊"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "82";
            new_line.YZZL = "207.2"; new_line.FH = "Pb"; new_line.YWM = "Lead"; new_line.SX1 = "74.989"; new_line.SX2 = "10.550"; new_line.SX3 = "2.342"; new_line.ZWYSM = "铅"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "83";
            new_line.YZZL = "208.980"; new_line.FH = "Bi"; new_line.YWM = "Bismuth"; new_line.SX1 = "77.091"; new_line.SX2 = "10.837"; new_line.SX3 = "2.419"; new_line.ZWYSM = "铋"; new_line.FL = "img_rhombohedral";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "84";
            new_line.YZZL = "(209)"; new_line.FH = "Po"; new_line.YWM = "Polonium"; new_line.SX1 = "79.272"; new_line.SX2 = "11.129"; new_line.SX3 = "2.505"; new_line.ZWYSM = "钋"; new_line.FL = "img_Monoclinic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "85";
            // At has an empty FL, as do Cm, Bk, Cf, Es, Fm, Md, No and Lr. Code reading FL gets
            // the empty string for these rows instead of one of the img_ values, and Am is the
            // last row in list order with a non-empty FL.
            new_line.YZZL = "(210)"; new_line.FH = "At"; new_line.YWM = "Astatine"; new_line.SX1 = "81.513"; new_line.SX2 = "11.425"; new_line.SX3 = "2.585"; new_line.ZWYSM = "砹"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "86";
            new_line.YZZL = "(222)"; new_line.FH = "Rn"; new_line.YWM = "Radon"; new_line.SX1 = "83.771"; new_line.SX2 = "11.725"; new_line.SX3 = "2.665"; new_line.ZWYSM = "氡"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "87";
            new_line.YZZL = "(223)"; new_line.FH = "Fr"; new_line.YWM = "Francium"; new_line.SX1 = "86.098"; new_line.SX2 = "12.029"; new_line.SX3 = "2.747"; new_line.ZWYSM = "钫"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "88";
            new_line.YZZL = "226.025"; new_line.FH = "Ra"; new_line.YWM = "Radium"; new_line.SX1 = "88.480"; new_line.SX2 = "12.338"; new_line.SX3 = "2.830"; new_line.ZWYSM = "镭"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "89";
            // Ac at XH 89 closes the middle block of 18 rows. The next row goes back to XH 58.
            new_line.YZZL = "227.028"; new_line.FH = "Ac"; new_line.YWM = "Actinium"; new_line.SX1 = "90.880"; new_line.SX2 = "12.650"; new_line.SX3 = "2.915"; new_line.ZWYSM = "锕"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            // The block for XH 58–71 starts here, at index 75, which is 57 rows for XH 1–57 plus
            // 18 rows for XH 72–89. Any code that derives a list index from XH must handle this
            // block separately.
            new_line.XH = "58";
            new_line.YZZL = "140.12"; new_line.FH = "Ce"; new_line.YWM = "Cerium"; new_line.SX1 = "34.717"; new_line.SX2 = "4.839"; new_line.SX3 = "0.883"; new_line.ZWYSM = "铈"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "59";
            new_line.YZZL = "140.908"; new_line.FH = "Pr"; new_line.YWM = "Praseodymium"; new_line.SX1 = "36.031"; new_line.SX2 = "5.033"; new_line.SX3 = "0.929"; new_line.ZWYSM = "镨"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "60";
            new_line.YZZL = "144.24"; new_line.FH = "Nd"; new_line.YWM = "Neodymium"; new_line.SX1 = "37.358"; new_line.SX2 = "5.229"; new_line.SX3 = "0.978"; new_line.ZWYSM = "钕"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "61";
            new_line.YZZL = "(145)"; new_line.FH = "Pm"; new_line.YWM = "Promethium"; new_line.SX1 = "38.725"; new_line.SX2 = "5.432"; new_line.SX3 = "1.032"; new_line.ZWYSM = "钷"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "62";
            new_line.YZZL = "150.36"; new_line.FH = "Sm"; new_line.YWM = "Samarium"; new_line.SX1 = "40.118"; new_line.SX2 = "5.635"; new_line.SX3 = "1.081"; new_line.ZWYSM = "钐"; new_line.FL = "img_rhombohedral";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "63";
            new_line.YZZL = "151.97"; new_line.FH = "Eu"; new_line.YWM = "Europium"; new_line.SX1 = "41.534"; new_line.SX2 = "5.845"; new_line.SX3 = "1.137"; new_line.ZWYSM = "铕"; new_line.FL = "img_cubicbodycentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "64";
            new_line.YZZL = "157.25"; new_line.FH = "Gd"; new_line.YWM = "Gadolinium"; new_line.SX1 = "42.992"; new_line.SX2 = "6.056"; new_line.SX3 = "1.185"; new_line.ZWYSM = "钆"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "65";
            new_line.YZZL = "158.925"; new_line.FH = "Tb"; new_line.YWM = "Terbium"; new_line.SX1 = "44.476"; new_line.SX2 = "6.272"; new_line.SX3 = "1.240"; new_line.ZWYSM = "铽"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "66";
            new_line.YZZL = "162.50"; new_line.FH = "Dy"; new_line.YWM = "Dysprosium"; new_line.SX1 = "45.997"; new_line.SX2 = "6.494"; new_line.SX3 = "1.293"; new_line.ZWYSM = "镝"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "67";
            new_line.YZZL = "164.930"; new_line.FH = "Ho"; new_line.YWM = "Holmium"; new_line.SX1 = "47.534"; new_line.SX2 = "6.719"; new_line.SX3 = "1.347"; new_line.ZWYSM = "钬"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "68";
            new_line.YZZL = "167.26"; new_line.FH = "Er"; new_line.YWM = "Erbium"; new_line.SX1 = "49.100"; new_line.SX2 = "6.947"; new_line.SX3 = "1.405"; new_line.ZWYSM = "铒"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "69";
            new_line.YZZL = "168.934"; new_line.FH = "Tm"; new_line.YWM = "Thulium"; new_line.SX1 = "50.730"; new_line.SX2 = "7.179"; new_line.SX3 = "1.462"; new_line.ZWYSM = "铥"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "70";
            new_line.YZZL = "173.04"; new_line.FH = "Yb"; new_line.YWM = "Ytterbium"; new_line.SX1 = "52.362"; new_line.SX2 = "7.414"; new_line.SX3 = "1.521"; new_line.ZWYSM = "镱"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "71";
            new_line.YZZL = "174.967"; new_line.FH = "Lu"; new_line.YWM = "Lutetium"; new_line.SX1 = "54.078"; new_line.SX2 = "7.654"; new_line.SX3 = "1.581"; new_line.ZWYSM = "镥"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            // XH 90 follows Lu (71) directly. The final block, XH 90–103, therefore sits at
            // indices 89–102, where index equals XH minus one again.
            new_line.XH = "90";
            new_line.YZZL = "232.038"; new_line.FH = "Th"; new_line.YWM = "Thorium"; new_line.SX1 = "93.382"; new_line.SX2 = "12.967"; new_line.SX3 = "2.991"; new_line.ZWYSM = "钍"; new_line.FL = "img_cubicfacecentered";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "91";
            new_line.YZZL = "231.036"; new_line.FH = "Pa"; new_line.YWM = "Protoactinium"; new_line.SX1 = "95.886"; new_line.SX2 = "13.288"; new_line.SX3 = "3.077"; new_line.ZWYSM = "镤"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "92";
            new_line.YZZL = "238.029"; new_line.FH = "U"; new_line.YWM = "Uranium"; new_line.SX1 = "98.434"; new_line.SX2 = "13.612"; new_line.SX3 = "3.165"; new_line.ZWYSM = "铀"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "93";
            new_line.YZZL = "237.048"; new_line.FH = "Np"; new_line.YWM = "Neptunium"; new_line.SX1 = "100.800"; new_line.SX2 = "13.941"; new_line.SX3 = "3.253"; new_line.ZWYSM = "镎"; new_line.FL = "img_orthohombic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "94";
            new_line.YZZL = "(244)"; new_line.FH = "Pu"; new_line.YWM = "Plutonium"; new_line.SX1 = "103.320"; new_line.SX2 = "14.275"; new_line.SX3 = "3.344"; new_line.ZWYSM = "钚"; new_line.FL = "img_Monoclinic";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "95";
            new_line.YZZL = "(243)"; new_line.FH = "Am"; new_line.YWM = "Americium"; new_line.SX1 = "105.970"; new_line.SX2 = "14.615"; new_line.SX3 = "3.435"; new_line.ZWYSM = "镅"; new_line.FL = "img_Hexagonal";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "96";
            new_line.YZZL = "(247)"; new_line.FH = "Cm"; new_line.YWM = "Curium"; new_line.SX1 = "108.737"; new_line.SX2 = "14.961"; new_line.SX3 = "3.539"; new_line.ZWYSM = "锔"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "97";
            new_line.YZZL = "(247)"; new_line.FH = "Bk"; new_line.YWM = "Berkelium"; new_line.SX1 = "111.676"; new_line.SX2 = "15.309"; new_line.SX3 = "3.634"; new_line.ZWYSM = "锫"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "98";
            new_line.YZZL = "(251)"; new_line.FH = "Cf"; new_line.YWM = "Californium"; new_line.SX1 = "114.778"; new_line.SX2 = "15.661"; new_line.SX3 = "3.731"; new_line.ZWYSM = "锎"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "99";
            // Es is the only row with "-" in SX1 but numbers in SX2 and SX3. Code that stops
            // reading at the first placeholder would skip its filled values.
            new_line.YZZL = "(252)"; new_line.FH = "Es"; new_line.YWM = "Einsteinium"; new_line.SX1 = "-"; new_line.SX2 = "16.018"; new_line.SX3 = "3.829"; new_line.ZWYSM = "锿"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "100";
            // Fm, Md, No and Lr leave SX1–SX3 and FL all empty. For these four rows only XH, YZZL,
            // FH, YWM and ZWYSM carry text.
            new_line.YZZL = "(257)"; new_line.FH = "Fm"; new_line.YWM = "Fermium"; new_line.SX1 = ""; new_line.SX2 = ""; new_line.SX3 = ""; new_line.ZWYSM = "镄"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "101";
            new_line.YZZL = "(258)"; new_line.FH = "Md"; new_line.YWM = "Mendelevium"; new_line.SX1 = ""; new_line.SX2 = ""; new_line.SX3 = ""; new_line.ZWYSM = "钔"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "102";
            new_line.YZZL = "(259)"; new_line.FH = "No"; new_line.YWM = "Nobelium"; new_line.SX1 = ""; new_line.SX2 = ""; new_line.SX3 = ""; new_line.ZWYSM = "锘"; new_line.FL = "";
            list_periodic.Add(new_line);

            new_line = new Periodic();
            new_line.XH = "103";
            new_line.YZZL = "(260)"; new_line.FH = "Lr"; new_line.YWM = "Lawrencium"; new_line.SX1 = ""; new_line.SX2 = ""; new_line.SX3 = ""; new_line.ZWYSM = "铹"; new_line.FL = "";
            list_periodic.Add(new_line);

            // The list returned has 103 entries with distinct XH and FH values, and every field
            // set above is a non-null string. This is what lets the lookups below call ToUpper on
            // each entry's FH and XH without a null check.
            return list_periodic;
        }
        /// <summary>
        /// 根据元素符号判断是否存在该元素
        /// </summary>
        /// <param name="in_list_periodic"></param>
        /// <param name="str_ysm"></param>
        /// <returns></returns>
        public static bool ExistPeriodicByYsm(List<Periodic> in_list_periodic,string str_ysm)
        {
            // Returns true at the first entry whose FH equals str_ysm ignoring letter case, so
            // "fe" or "FE" both find Fe. An empty list or no match ends with false. A null str_ysm
            // or a null list throws instead of returning false, and so would an entry whose FH is
            // null.
            for (int i = 0; i < in_list_periodic.Count(); i++)
            {
                // Both sides are upper-cased by the current culture before the ordinal == test,
                // which is what makes the match case-insensitive. GetPeriodicByYsm uses the same
                // test, so the two methods agree on what counts as a match.
                if (str_ysm.ToUpper() == in_list_periodic[i].FH.ToUpper())
                {
                    // Returning at once stops the scan at the first hit, unlike GetPeriodicByYsm,
                    // which always walks the whole list.
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 根据元素符号判断返回相应的周期表信息
        /// </summary>
        /// <param name="in_list_periodic"></param>
        /// <param name="str_ysm"></param>
        /// <returns></returns>
        public static Periodic GetPeriodicByYsm(List<Periodic> in_list_periodic, string str_ysm)
        {
            // This new, unfilled Periodic is returned unchanged when nothing matches, so a miss
            // gives a non-null object carrying Periodic's own default field values. To tell a miss
            // from a hit, call ExistPeriodicByYsm first or compare the returned FH with str_ysm.
            Periodic periodic = new Periodic();
            // The loop never breaks, so it always scans the whole list and the last matching entry
            // wins. With a list from GetListPeriodic, at most one entry can match because its
            // symbols are distinct.
            for (int i = 0; i < in_list_periodic.Count(); i++)
            {
                if (str_ysm.ToUpper() == in_list_periodic[i].FH.ToUpper())
                {
                    periodic = in_list_periodic[i];
                }
            }
            return periodic;
        }
        /// <summary>
        /// 根据序号判断返回相应的周期表信息
        /// </summary>
        /// <param name="in_list_periodic"></param>
        /// <param name="str_xh"></param>
        /// <returns></returns>
        public static Periodic GetPeriodicByXH(List<Periodic> in_list_periodic, string str_xh)
        {
            // Works like GetPeriodicByYsm but keys on XH, and a miss again returns a new, unfilled
            // Periodic. The search goes by value rather than by position, which matters because
            // the list is not ordered by XH.
            Periodic periodic = new Periodic();
            for (int i = 0; i < in_list_periodic.Count(); i++)
            {
                // ToUpper changes nothing in digit-only strings, so this is an exact text match.
                // "26" finds Fe, but "026", " 26" or "26.0" match nothing and return the unfilled
                // Periodic.
                if (str_xh.ToUpper() == in_list_periodic[i].XH.ToUpper())
                {
                    // As in the symbol lookup, a later match would overwrite this one. XH values
                    // from GetListPeriodic are unique, so at most one assignment happens.
                    periodic = in_list_periodic[i];
                }
            }
            return periodic;
        }
    }
}
