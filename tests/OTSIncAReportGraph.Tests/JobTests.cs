/*
 * Runs each job through a fresh Host and checks the views' fields, the frame's labels, rendered
 * pixels, the clipboard and the log. Particles are found by field and tag, either in the BSE
 * view's m_list_baseobject or in the sort view's grids flattened by SortParticles. Most sort-view
 * checks call Host.Query first, because the sort view only holds its query grids after that. Every
 * test builds and disposes its own frame, so selections, deletions and connection states made by
 * one test are gone before the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NSOTSController;
using OTSIncAReportGraph.Class;
using OTSIncAReportGraph.Controls;
using OTSIncAReportGraph.OTSIncAReportGraphFuncation;
using OTSINTERFACE;
using OTSSysMgrTools;
using Xunit;

namespace OTSIncAReportGraph.Tests
{
    /// <summary>
    /// One test a job of JOBS.md, through the example's frame (2 x 2 fields, 9 particles each; particle p has
    /// type {1..7, 0, 1001}[p]; the query lists every type but 0).
    /// </summary>
    public class JobTests
    {
        internal static DParticle Particle(IEnumerable<BaseObject> list, int field, int tag)
        {
            // Single throws unless exactly one particle matches the field and tag; Cast throws if
            // the list holds any other kind of BaseObject.
            return list.Cast<DParticle>().Single(d => d.CLRFieldID == field && d.CLRTagID == tag);
        }
        internal static List<DParticle> SortParticles(Control_DrawDistrbutionSortImage sort)
        {
            // Flattens the grids in order. After the query there are 8 grids of 4 particles each,
            // 32 in all, because the 4 particles of type 0 are not listed.
            return sort.m_list_sortparticledistribution.SelectMany(s => s.List_DParticle).ToList();
        }

        [Fact]
        public void Job01_BseViewLoadsFieldsAndParticlesInTheirColoursAndGrey()
        {
            using (Host h = new Host())
            {
                // 4 fields x 9 particles = 36 objects, all of them particles.
                Assert.Equal(36, h.Bse.m_list_baseobject.Count);
                Assert.Equal(4, h.Bse.m_list_dfield.Count);
                // The progress form is disposed once loading has finished.
                Assert.True(h.Bse.m_frm_userprogress.IsDisposed);
                Assert.True(h.Bse.Controls.OfType<Control_Ruler>().Single().Visible);
                // field 0 stands at (0,0) on the stage: the lowest row, so (0,150) on the screen
                COTSFieldMgrClr field = h.Proj.GetWorkingSmplMsrReslMgr().GetOTSFieldMgrList()[0];
                // The third segment of the first particle in field 0.
                COTSSegmentClr segment = field.GetOTSFieldData().GetParticleList()[0].GetFeature().GetSegmentsList()[2];
                DParticle dp = Particle(h.Bse.m_list_baseobject, 0, 0);
                Assert.Equal(new OTSSysSTDMgrClass().GetColorByEnum(1), dp.Color);
                // At load the segment keeps its image pixels 1:1. X is the segment's start, y is
                // its row plus 150 (field 0's screen top), the width is its length and the height
                // is one row.
                Assert.Equal(new RectangleF(segment.GetStart(), segment.GetHeight() + 150, segment.GetLength(), 1), dp.DSegments[2].Rect);
                // The BSE image is read row by row with a width of 200, so a segment on row 10
                // starting at x 5 reads byte 10 * 200 + 5 = 2005.
                byte grey = field.GetBSEImage().GetImageDataPtr()[segment.GetHeight() * 200 + segment.GetStart()];
                // A segment's first colour carries the BSE grey in its R channel.
                Assert.Equal(grey, dp.DSegments[2].List_Colors[0].R);
                // Particle 8 has type 1001, so its colour comes from the sample's user STD rather
                // than from the system table used for particle 0.
                Assert.Equal(ColorTranslator.FromHtml("#8000FF"), Particle(h.Bse.m_list_baseobject, 0, 8).Color);
            }
        }

        [Fact]
        public void Job02_BseViewZoomsAroundTheMouseAndPansByDrag()
        {
            using (Host h = new Host())
            {
                DParticle dp = Particle(h.Bse.m_list_baseobject, 1, 3);
                RectangleF before = dp.GetRectFromDSegment();
                PointF mouse = new PointF(100, 100);
                // One forward notch scales by 1.05 about the mouse, so each x becomes m + (x - m)
                // * 1.05; for example, x 150 with the mouse at 100 becomes 152.5.
                Ui.Mouse(h.Bse, "OnMouseWheel", MouseButtons.None, mouse, 120);
                RectangleF zoomed = dp.GetRectFromDSegment();
                Assert.Equal(before.Width * 1.05f, zoomed.Width, 2);
                Assert.Equal(mouse.X + (before.X - mouse.X) * 1.05f, zoomed.X, 2);
                Assert.Equal(mouse.Y + (before.Y - mouse.Y) * 1.05f, zoomed.Y, 2);

                // The background rectangle is kept to check that it pans by the same offset as the
                // particles.
                RectangleF back = h.Bse.BackRectF;
                Ui.Drag(h.Bse, mouse, new PointF(130, 80));
                // A drag of (+30, -20) moves particles and background by exactly that offset, with
                // no scaling.
                Assert.Equal(zoomed.X + 30, dp.GetRectFromDSegment().X, 2);
                Assert.Equal(zoomed.Y - 20, dp.GetRectFromDSegment().Y, 2);
                Assert.Equal(back.X + 30, h.Bse.BackRectF.X, 2);
            }
            // one column of two fields (200 x 300) in a view as wide as the image and lower than it: the whole image is fitted by its height
            using (Host h = new Host(1, 2))
            {
                // A docked control takes its size from its parent, so docking is turned off first.
                // The view is then made as wide as the image and 250 high, below the image's 300.
                h.Bse.Dock = DockStyle.None;
                h.Bse.Size = new Size((int)h.Bse.BackRectF.Width, 250);
                h.Bse.FullGraphMate();
                Assert.Equal(250, h.Bse.BackRectF.Height, 2);
            }
        }

        [Fact]
        public void Job03_BseViewTogglesGridRulerAndShowMode()
        {
            using (Host h = new Host())
            {
                // With fields of 200 x 150 in a 2 x 2 layout, x 200 is the boundary between the
                // two columns and y 75 is the middle of the top row.
                Point gridline = new Point(200, 75);
                Assert.NotEqual(Color.BurlyWood.ToArgb(), Ui.Render(h.Bse).GetPixel(gridline.X, gridline.Y).ToArgb());
                h.Bse.ShowGridLine();
                Assert.Equal(Color.BurlyWood.ToArgb(), Ui.Render(h.Bse).GetPixel(gridline.X, gridline.Y).ToArgb());

                Control_Ruler ruler = h.Bse.Controls.OfType<Control_Ruler>().Single();
                // The ruler is visible since load, so one toggle hides it.
                h.Bse.ShowRulerControl();
                Assert.False(ruler.Visible);

                DParticle dp = Particle(h.Bse.m_list_baseobject, 2, 4);
                PointF centre = Ui.Centre(dp);
                // In line mode the particle's centre shows its type colour instead of the BSE
                // grey.
                h.Bse.ShowMode(true);
                Bitmap lines = Ui.Render(h.Bse);
                Assert.Equal(dp.Color.ToArgb(), lines.GetPixel((int)centre.X, (int)centre.Y).ToArgb());
                Assert.Equal(Color.Gainsboro.ToArgb(), lines.GetPixel(195, 140).ToArgb());
                h.Bse.ShowMode(false);
                Color grey = Ui.Render(h.Bse).GetPixel((int)centre.X, (int)centre.Y);
                // Back in grey mode, the centre pixel takes the grey of the middle segment, whose
                // row holds the centre.
                Assert.Equal(dp.DSegments[dp.DSegments.Count / 2].List_Colors[0].R, grey.R);
            }
        }

        [Fact]
        public void Job04_XRayTableShowsTheParticleUnderTheMouseInBothViews()
        {
            using (Host h = new Host())
            {
                Control_XRayTable table = h.Bse.Controls.OfType<Control_XRayTable>().Single();
                COTSFieldMgrClr field = h.Proj.GetWorkingSmplMsrReslMgr().GetOTSFieldMgrList()[1];
                // Tag 8 of field 1 is type 1001, so the names come from the user-defined library.
                Ui.Mouse(h.Bse, "OnMouseMove", MouseButtons.None, Ui.Centre(Particle(h.Bse.m_list_baseobject, 1, 8)));
                Assert.True(table.Visible);
                Assert.Equal("用户夹杂物(1001)", table.GoodName);
                Assert.Equal("用户定义标准库", table.STDName);
                // Assert.Same checks that the table holds the project's own x-ray arrays for
                // particle index 8.
                Assert.Same(field.GetSearchPosXrayList()[8].GetXrayData(), Ui.Field<uint[]>(table, "m_searchxray"));
                Assert.Same(field.GetAnalysisPosXrayList()[8].GetXrayData(), Ui.Field<uint[]>(table, "m_analysisxray"));
                // A point on no particle hides the table again.
                Ui.Mouse(h.Bse, "OnMouseMove", MouseButtons.None, new PointF(200, 140));
                Assert.False(table.Visible);
                // The names follow the particle's current STDTypeID, not its type at load: after
                // the type is changed to 10000, the system library name is shown, while 1001 gave
                // the user library.
                h.Proj.GetWorkingSmplMsrReslMgr().GetSmplMsrResultFile().GetSample().SetUserSTD(10000, "系统夹杂物", "#00FF80");
                DParticle dp = Particle(h.Bse.m_list_baseobject, 1, 7);
                dp.STDTypeID = 10000;
                Ui.Mouse(h.Bse, "OnMouseMove", MouseButtons.None, Ui.Centre(dp));
                Assert.Equal("系统夹杂物(10000)", table.GoodName);
                Assert.Equal("系统标准库", table.STDName);

                h.Query();
                Control_XRayTable sorttable = h.Sort.Controls.OfType<Control_XRayTable>().Single();
                // Tag 1 has type 2, which reads as "MnS(2)" from the default library.
                Ui.Mouse(h.Sort, "OnMouseMove", MouseButtons.None, Ui.Centre(Particle(SortParticles(h.Sort), 3, 1)));
                Assert.True(sorttable.Visible);
                Assert.Equal("MnS(2)", sorttable.GoodName);
                Assert.Equal("默认标准库", sorttable.STDName);
                DParticle sp = Particle(SortParticles(h.Sort), 2, 1);
                sp.STDTypeID = 10000;
                Ui.Mouse(h.Sort, "OnMouseMove", MouseButtons.None, Ui.Centre(sp));
                Assert.Equal("系统夹杂物(10000)", sorttable.GoodName);
                Assert.Equal("系统标准库", sorttable.STDName);
            }
        }

        [Fact]
        public void Job05_PositionReadOutGoesToTheFrame()
        {
            using (Host h = new Host())
            {
                // (100,100) on the screen is (300,150) on the stage; x turns left, y down, centred on the field
                Ui.Mouse(h.Bse, "OnMouseMove", MouseButtons.None, new PointF(100, 100));
                Assert.Matches(@"^灰度#\d+\|SEM位置:0:-375$", h.Frame.m_label_bse.Text);
                string left, right;
                // The out text on the left repeats the position part of the frame label.
                h.Bse.GetMouseLowerRightCornerText(out left, out right);
                Assert.Equal("SEM位置:0:-375", left);

                // A right-button up on a particle writes its field's position. Field 3 reads
                // -600:-450 and field 2 reads 0:-450, so one field step right or up adds 600 or
                // 450 in the negative direction.
                Ui.Mouse(h.Bse, "OnMouseUp", MouseButtons.Right, Ui.Centre(Particle(h.Bse.m_list_baseobject, 3, 0)));
                Assert.EndsWith("|视域位置:-600:-450", h.Frame.m_label_bse.Text);
                h.Query();
                Ui.Mouse(h.Sort, "OnMouseUp", MouseButtons.Right, Ui.Centre(Particle(SortParticles(h.Sort), 2, 0)));
                Assert.EndsWith("|视域位置:0:-450", h.Frame.m_label_sort.Text);
            }
        }

        [Fact]
        public void Job06_SelectionGoesToTheFrameAndTheOtherView()
        {
            using (Host h = new Host())
            {
                h.Query();
                DParticle dp = Particle(h.Bse.m_list_baseobject, 0, 1);
                // Item 1 selects the particle under the point. The particle with the same field
                // and tag in the sort view is selected too.
                Ui.Menu(h.Bse, Ui.Centre(dp), 1);
                Assert.Equal("选择", dp.Operator);
                Assert.Equal("选择颗粒:1", h.Frame.m_label_select.Text);
                Assert.Equal("选择", Particle(SortParticles(h.Sort), 0, 1).Operator);

                // After the query, 32 particles are shown (type 0 is hidden). Inverting turns the
                // 1 selected particle back to "显示" and selects the other 31.
                h.Bse.ReverSeSelection();
                Assert.Equal("显示", dp.Operator);
                Assert.Equal(31, h.Bse.GetParticleNumberByState("选择"));
                Assert.Equal("选择颗粒:31", h.Frame.m_label_select.Text);

                // The sort view keeps its own states, so it counts 32 selected where the BSE view
                // counts 31. Inverting there clears them all, and the frame label follows the sort
                // view.
                Assert.Equal(32, SortParticles(h.Sort).Count(d => d.Operator == "选择"));
                h.Sort.ReverSeSelection();
                Assert.Equal(0, SortParticles(h.Sort).Count(d => d.Operator == "选择"));
                Assert.Equal("选择颗粒:0", h.Frame.m_label_select.Text);
            }
        }

        [Fact]
        public void Job07_DeleteUndoRedoInBothViews()
        {
            using (Host h = new Host())
            {
                DParticle dp = Particle(h.Bse.m_list_baseobject, 2, 5);
                // Item 2 deletes the particle under the point.
                Ui.Menu(h.Bse, Ui.Centre(dp), 2);
                Assert.Equal("删除", dp.Operator);
                // Without a query all 36 particles are shown, so one deletion leaves 35.
                Assert.Equal(35, h.Bse.GetParticleNumberByState("显示"));
                h.Bse.UnDo();
                Assert.Equal(36, h.Bse.GetParticleNumberByState("显示"));
                h.Bse.ReDo();
                Assert.Equal("删除", dp.Operator);
                Assert.Equal(35, h.Bse.GetParticleNumberByState("显示"));
                // a second deletion undone once is the one that redo brings back
                Ui.Menu(h.Bse, Ui.Centre(Particle(h.Bse.m_list_baseobject, 2, 6)), 2);
                h.Bse.UnDo();
                h.Bse.ReDo();
                // Two deletions leave 34 of 36 shown.
                Assert.Equal(34, h.Bse.GetParticleNumberByState("显示"));

                h.Query();
                DParticle sp = Particle(SortParticles(h.Sort), 1, 2);
                Ui.Menu(h.Sort, Ui.Centre(sp), 2);
                Assert.Equal("删除", sp.Operator);
                h.Sort.UnDo();
                Assert.Equal("显示", sp.Operator);
                h.Sort.ReDo();
                // The sort view's history behaves the same way; the deleted particles are listed
                // in their grid order.
                Assert.Equal(new[] { sp }, SortParticles(h.Sort).Where(d => d.Operator == "删除"));
                DParticle sp2 = Particle(SortParticles(h.Sort), 3, 2);
                Ui.Menu(h.Sort, Ui.Centre(sp2), 2);
                h.Sort.UnDo();
                h.Sort.ReDo();
                Assert.Equal(new[] { sp, sp2 }, SortParticles(h.Sort).Where(d => d.Operator == "删除"));
            }
        }

        [Fact]
        public void Job08_QueryShowsOnlyTheListedParticlesInTheBseView()
        {
            using (Host h = new Host())
            {
                h.Query();
                // After the query, particles of type 0 (tag 7) are "不显示" and all the others are
                // "显示".
                Assert.All(h.Bse.m_list_baseobject.Cast<DParticle>(), d => Assert.Equal(d.STDTypeID == 0 ? "不显示" : "显示", d.Operator));
                // The query also sets ParticleFL to the class name, "MnS" for type 2.
                Assert.Equal("MnS", Particle(h.Bse.m_list_baseobject, 0, 1).ParticleFL);
            }
        }

        [Fact]
        public void Job09_SortViewQueryLaysOutOneLabelledGridPerColumn()
        {
            using (Host h = new Host())
            {
                h.Query();
                // The expected column names come from the same sample result: one column per
                // listed type, 8 in all.
                List<CGridColumnClr> columns = ReportHost.SampleResult.BuildGridData(h.Proj)[0].GetGridColumnList();
                List<SortParticleDistribution> grids = h.Sort.m_list_sortparticledistribution;
                Assert.Equal(columns.Select(c => c.GetName()), grids.Select(g => g.ShowStr));
                // m_old_list_sortparticledistribution holds as many grids as the current list.
                Assert.Equal(grids.Count, h.Sort.m_old_list_sortparticledistribution.Count);
                for (int i = 0; i < grids.Count; i++)
                {
                    // Each grid holds one particle per field, so 4 of them.
                    Assert.Equal(4, grids[i].List_DParticle.Count);
                    Assert.All(grids[i].List_DParticle, d => Assert.True(grids[i].RectF.Contains(d.Rect)));
                    if (i > 0)
                        Assert.Equal(grids[i - 1].RectF.Bottom - 10, grids[i].RectF.Y, 2);
                }
                // a second query that no longer lists a particle leaves it out of every grid
                columns[0].GetRowList().RemoveAt(0);
                // SetCGridDataClr lays the grids out again directly from the given columns.
                h.Sort.SetCGridDataClr(new List<CGridDataClr> { new CGridDataClr(columns) });
                Assert.Equal(new[] { 3, 4, 4, 4, 4, 4, 4, 4 }, h.Sort.m_list_sortparticledistribution.Select(g => g.List_DParticle.Count));
            }
        }

        [Fact]
        public void Job10_SortViewOrdersParticlesBySize()
        {
            using (Host h = new Host())
            {
                // Without a query, sorting by size makes 3 grids and puts all 36 particles in the
                // first.
                h.Sort.SortApolygonBySize_FromBigToSmall();
                Assert.Equal(3, h.Sort.m_list_sortparticledistribution.Count);
                List<float> sizes = h.Sort.m_list_sortparticledistribution[0].List_DParticle.Select(d => d.GetSizeFormSegmentsAllWidth()).ToList();
                Assert.Equal(36, sizes.Count);
                // The order is judged by GetSizeFormSegmentsAllWidth.
                Assert.Equal(sizes.OrderByDescending(s => s), sizes);
                h.Sort.SortApolygonBySize_FromSmallToBig();
                sizes = h.Sort.m_list_sortparticledistribution[0].List_DParticle.Select(d => d.GetSizeFormSegmentsAllWidth()).ToList();
                Assert.Equal(sizes.OrderBy(s => s), sizes);

                // These arguments give rows at y 20, 21, 22 and 23: four rows starting at the
                // second argument, one unit apart.
                DParticle random = h.Sort.GetRondemDParticle(10, 20, 5, 4, 3);
                Assert.Equal(new float[] { 20, 21, 22, 23 }, random.DSegments.Select(s => s.Rect.Y));
                // rows grow and shrink: some row starts left of the one above it, and no row jumps to x <= 0
                random = h.Sort.GetRondemDParticle(1000, 20, 50, 200, 5);
                Assert.Contains(Enumerable.Range(1, 199), i => random.DSegments[i].Rect.X < random.DSegments[i - 1].Rect.X);
                Assert.All(random.DSegments, s => Assert.True(s.Rect.X > 0));
                // The random colour is always fully opaque.
                Assert.Equal(255, h.Sort.GetRandomColor().A);
            }
        }

        [Fact]
        public void Job11_SortViewZoomPanShowModeRuler()
        {
            using (Host h = new Host())
            {
                h.Query();
                SortParticleDistribution grid = h.Sort.m_list_sortparticledistribution[1];
                DParticle dp = grid.List_DParticle[0];
                RectangleF before = dp.GetRectFromDSegment();
                // The sort view scales by 1.1 per notch about the origin, not about the mouse: x
                // becomes 1.1 x, and the grid width 800 becomes 880.
                Ui.Mouse(h.Sort, "OnMouseWheel", MouseButtons.None, new PointF(50, 50), 120);
                Assert.Equal(880, grid.RectF.Width);
                Assert.Equal(before.X * 1.1f, dp.GetRectFromDSegment().X, 2);
                Assert.Equal(before.Width * 1.1f, dp.GetRectFromDSegment().Width, 2);

                RectangleF zoomed = dp.GetRectFromDSegment();
                float gridy = grid.RectF.Y;
                // A drag of (+10, +20); only the vertical move is checked, on both the particle
                // and its grid.
                Ui.Drag(h.Sort, new PointF(50, 50), new PointF(60, 70));
                Assert.Equal(zoomed.Y + 20, dp.GetRectFromDSegment().Y, 2);
                Assert.Equal(gridy + 20, grid.RectF.Y, 2);

                h.Sort.ShowMode(true);
                // Line mode sets every segment's ShowMode to "绘线".
                Assert.All(dp.DSegments, s => Assert.Equal("绘线", s.ShowMode));
                Control_Ruler ruler = h.Sort.Controls.OfType<Control_Ruler>().Single();
                h.Sort.ShowRulerControl();
                Assert.False(ruler.Visible);
            }
        }

        private static PointF SemPosition()
        {
            // Opens a new controller connection and returns the SEM's x and y, leaving out r.
            COTSControlFunExport sem = new COTSControlFunExport("");
            double x = 0, y = 0, r = 0;
            sem.ConncetSem();
            sem.GetSemPositionXY(ref x, ref y, ref r);
            return new PointF((float)x, (float)y);
        }

        [Fact]
        public void Job12_MoveTheSemToTheParticlesField()
        {
            using (Host h = new Host())
            {
                string moved = "移动电镜到指定位置:0 Y:-450";
                // Item 4 moves the SEM to the particle's field. Ui.Log waits for the expected
                // line, since it may be written after the click returns.
                Assert.Contains(moved, Ui.Log(() => Ui.Menu(h.Bse, Ui.Centre(Particle(h.Bse.m_list_baseobject, 2, 0)), 4), moved));
                Assert.Equal(new PointF(0, -450), SemPosition());
                Thread.Sleep(1200);
                h.Query();
                moved = "移动电镜到指定位置:-600 Y:-450";
                Assert.Contains(moved, Ui.Log(() => Ui.Menu(h.Sort, Ui.Centre(Particle(SortParticles(h.Sort), 3, 0)), 4), moved));
                Assert.Equal(new PointF(-600, -450), SemPosition());
                Thread.Sleep(1200);
                // connecting again while connected disconnects, and the view no longer takes the SEM for connected
                foreach (Control view in new Control[] { h.Bse, h.Sort })
                {
                    // Each view owns an OTSIncAReportFun in a non-public field. The view's type
                    // decides which connection method applies to it.
                    OTSIncAReportFun fun = Ui.Field<OTSIncAReportFun>(view, "m_OTSIncAReportFun");
                    string method = view == h.Bse ? "Connection_ForDrawDistrbutionImageAndBSE" : "Connection_ForDrawDistrbutionSortImage";
                    Ui.Call(fun, method);
                    Assert.True(fun.m_SEMConnectionState);
                    Ui.Call(fun, method);
                    Assert.False(fun.m_SEMConnectionState);
                }
            }
        }

        [Fact]
        public void Job13_CopyBothViewsToTheClipboard()
        {
            using (Host h = new Host())
            {
                foreach (Control view in new Control[] { h.Bse, h.Sort })
                {
                    // The clipboard is cleared first, so ContainsImage can only become true
                    // through CopyToBitmap.
                    Clipboard.Clear();
                    Assert.False(Clipboard.ContainsImage());
                    Ui.Call(view, "CopyToBitmap");
                    Assert.True(Clipboard.ContainsImage());
                }
            }
        }

        [Fact]
        public void Job14_DoubleClickShowsTheDiagnosticMessage()
        {
            using (Host h = new Host())
            {
                string text = null;
                // If the handler shows its message box modally, Call does not return until the box
                // closes. The timer still ticks in that box's message loop; it reads the box's
                // text by reflection and closes it.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    // ToList copies the matching forms first, because closing a form changes
                    // Application.OpenForms during the loop.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        text = Ui.Field<string>(f, "msgbox_text");
                        f.Close();
                    }
                };
                timer.Start();
                Ui.Call(h.Bse, "Control_DrawDistrbutionImageAndBSE_MouseDoubleClick", h.Bse, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
                timer.Stop();
                // The message counts the sample's 4 fields and 36 particles.
                Assert.Contains("包含Field数量:4 Particle数量:36", text);
            }
        }

        [Fact]
        public void Job15_PeriodicTableLookUps()
        {
            List<Periodic> list = CListPeriodic.GetListPeriodic();
            // The 103 entries are numbered 1 to 103. They are sorted by numeric value, because
            // string order would put "10" before "2".
            Assert.Equal(Enumerable.Range(1, 103).Select(i => i.ToString()), list.Select(p => p.XH).OrderBy(x => int.Parse(x)));
            // The symbol lookups ignore case: "fe" and "FE" both match.
            Assert.True(CListPeriodic.ExistPeriodicByYsm(list, "fe"));
            Assert.Equal("铁", CListPeriodic.GetPeriodicByYsm(list, "FE").ZWYSM);
            Assert.Equal("Fe", CListPeriodic.GetPeriodicByXH(list, "26").FH);
        }

        [Fact]
        public void Job16_SamplePixelDataOf531Features()
        {
            // numbered up to 531, features 1-4 and 33-37 are not in the data
            List<myfeature> features = new TestInfoClass().getinitpixelsdata();
            // 531 numbers minus the 9 missing features (4 + 5) gives 522.
            Assert.Equal(522, features.Count);
            Assert.Equal(new[] { 1, 2 }, features[0].pixels.Select(p => p.x));
            Assert.Equal(Color.GreenYellow, features[521].pixels[0].color);
        }
    }
}
