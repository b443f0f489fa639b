/*
 * Checks single rules behind the jobs, partly on hand-built projects and particles without a
 * frame. Proj wraps one sample and stage in a measurement result with no fields, which is enough
 * for OTSIncAReportFun's geometry and colour lookups. Disc builds a particle from one-pixel-high
 * rows that approximate a circle and derives its Rect and GPath from them. Inside tests a point
 * against the outline built from those rows. The tests that need the views use a Host and the
 * lookups from JobTests.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NSOTSController;
using OTSIncAReportGraph.Class;
using OTSIncAReportGraph.OTSIncAReportGraphFuncation;
using OTSINTERFACE;
using Xunit;

namespace OTSIncAReportGraph.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        private static COTSReportProjFileMgrClr Proj(CSEMStageDataClr stage, COTSSampleClr sample = null)
        {
            // The default scan field of 600 gives a 600 x 450 field when there is only one
            // position, as the first test shows.
            CSmplMsrResultFileClr file = new CSmplMsrResultFileClr(sample ?? new COTSSampleClr(new CSEMDataMsrClr(600)), stage);
            return new COTSReportProjFileMgrClr(new List<CSmplMsrResultFileMgrClr> { new CSmplMsrResultFileMgrClr(file, new List<COTSFieldMgrClr>()) });
        }
        private static DParticle Disc(int cx, int cy, int radius)
        {
            DParticle dp = new DParticle();
            for (int y = -radius; y <= radius; y++)
            {
                // Each row y from -radius to radius spans 2 * half + 1 pixels centred on cx, with
                // half = floor(sqrt(r² - y²)). For radius 3 and y -3, half is 0, which gives the
                // rectangle (cx, cy - 3, 1, 1).
                int half = (int)System.Math.Sqrt(radius * radius - y * y);
                dp.DSegments.Add(new DSegment { Rect = new RectangleF(cx - half, cy + y, 2 * half + 1, 1) });
            }
            // Rect and GPath are both taken from the segments, so hit tests and outlines agree.
            dp.Rect = dp.GetRectFromDSegment();
            dp.GPath = dp.GetRegionFromDSegments();
            return dp;
        }
        private static bool Inside(DParticle dp, PointF p)
        {
            // The region is disposed after each test point; IsVisible checks the filled outline.
            using (Region region = new Region(dp.GetRegionFromDSegments()))
            {
                return region.IsVisible(p);
            }
        }

        #region OTSIncAReportFun geometry
        [Fact]
        public void FieldSizeIsTheSpacingOfNeighbouringPositionsOrTheScanFieldForOneField()
        {
            // The cast to object picks the constructor overload that takes an object, here with no
            // control.
            OTSIncAReportFun fun = new OTSIncAReportFun((object)null, Proj(new CSEMStageDataClr()));
            List<Point> grid = new List<Point> { new Point(0, 0), new Point(100, 0), new Point(0, 80), new Point(100, 80) };
            // Positions 100 apart across and 80 apart down give a 100 x 80 field. A single
            // position falls back to the scan field: 600 wide and three quarters of that, 450,
            // high.
            Assert.Equal(new Size(100, 80), fun.GetOneFieldWidthAndHeight(grid).Size);
            Assert.Equal(new Size(600, 450), fun.GetOneFieldWidthAndHeight(new List<Point> { new Point(0, 0) }).Size);
            // no scan field size either: no field size, and so no background
            fun = new OTSIncAReportFun((object)null, Proj(new CSEMStageDataClr(), new COTSSampleClr(new CSEMDataMsrClr(0))));
            Assert.Equal(Rectangle.Empty, fun.ConvertAndGetMaxRect(new List<Point> { new Point(0, 0) }, 200, 150));
        }

        [Fact]
        public void FieldsAreLaidOutOnTheScreenWithYFlipped()
        {
            OTSIncAReportFun fun = new OTSIncAReportFun((object)null, Proj(new CSEMStageDataClr()));
            List<Point> grid = new List<Point> { new Point(0, 0), new Point(600, 0), new Point(0, 450), new Point(600, 450) };
            // Fields are 200 x 150 on screen and stage y is flipped: stage (0,0) is the lower row,
            // with its top at screen y 150, and stage (600,450) is the upper right field at
            // (200,0).
            Assert.Equal(new Point(0, 150), fun.GetFieldPhysicsConvertToScreen(grid, 200, 150, grid[0]));
            Assert.Equal(new Point(200, 0), fun.GetFieldPhysicsConvertToScreen(grid, 200, 150, grid[3]));
        }

        [Theory]
        [InlineData(0, 0, 90, 120)]
        [InlineData(1, 1, 110, 80)]
        public void OtsToSemCoordinateFollowsTheAxisDirections(int xdir, int ydir, int semx, int semy)
        {
            // The range centres are both 100. Direction 0 maps (10,20) to (100 - 10, 100 + 20) =
            // (90,120), and direction 1 maps it to (100 + 10, 100 - 20) = (110,80).
            CSEMStageDataClr stage = new CSEMStageDataClr(new CIntRangeClr(-100, 300), new CIntRangeClr(0, 200), xdir, ydir);
            OTSIncAReportFun fun = new OTSIncAReportFun((object)null, Proj(stage));
            Assert.Equal(new Point(semx, semy), fun.ChangeOTSToSemCoord(new Point(10, 20)));
        }

        [Fact]
        public void ParticleColourComesFromTheSystemOrTheSamplesUserStd()
        {
            COTSSampleClr sample = new COTSSampleClr(new CSEMDataMsrClr(600));
            sample.SetUserSTD(1001, "A", "#8000FF");
            sample.SetUserSTD(20001, "B", "#00FF80");
            sample.SetUserSTD(10000, "C", "#80FF00");
            OTSIncAReportFun fun = new OTSIncAReportFun((object)null, Proj(new CSEMStageDataClr(), sample));
            // Type 1 comes from the system table. 1001, 20001 and 10000 all take the colours set
            // in the sample's user STD, including 10000.
            Assert.Equal(ColorTranslator.FromHtml("#FF0000"), fun.GetColorBySTDTypeIDForBSEAndSorImage(sample, null, 1));
            Assert.Equal(ColorTranslator.FromHtml("#8000FF"), fun.GetColorBySTDTypeIDForBSEAndSorImage(sample, null, 1001));
            Assert.Equal(ColorTranslator.FromHtml("#00FF80"), fun.GetColorBySTDTypeIDForBSEAndSorImage(sample, null, 20001));
            Assert.Equal(ColorTranslator.FromHtml("#80FF00"), fun.GetColorBySTDTypeIDForBSEAndSorImage(sample, null, 10000));
        }
        #endregion

        #region query
        [Fact]
        public void QueryKeepsDeletedParticlesDeletedAndNullGridDataChangesNothing()
        {
            using (Host h = new Host())
            {
                DParticle dp = JobTests.Particle(h.Bse.m_list_baseobject, 0, 7);
                // Deletes a particle of type 0 (tag 7) and one of type 1 (tag 0). The query keeps
                // both deleted, and the 3 "不显示" particles are the other type-0 particles.
                Ui.Menu(h.Bse, Ui.Centre(dp), 2);
                DParticle listed = JobTests.Particle(h.Bse.m_list_baseobject, 0, 0);
                Ui.Menu(h.Bse, Ui.Centre(listed), 2);
                h.Query();
                Assert.Equal("删除", dp.Operator);
                Assert.Equal("删除", listed.Operator);
                Assert.Equal(3, h.Bse.GetParticleNumberByState("不显示"));

                // Null grid data is logged as an error and leaves every state as it was; the sort
                // view keeps its 8 grids.
                string log = Ui.Log(() => h.Bse.SetCGridDataClr(null));
                Assert.Contains("[ERROR] (OTSIncAReportFun.GetDrawDistrbutionImageAndBSE_ByQuery)", log);
                Assert.Equal(3, h.Bse.GetParticleNumberByState("不显示"));
                log = Ui.Log(() => h.Sort.SetCGridDataClr(null));
                Assert.Contains("[ERROR] (OTSIncAReportFun.GetDistrbutionSortimage_ByQuery)", log);
                Assert.Equal(8, h.Sort.m_list_sortparticledistribution.Count);
            }
        }

        [Fact]
        public void QueryColumnWithoutRowsIsLoggedAsAnError()
        {
            using (Host h = new Host())
            {
                // A column whose row list is null. The error is logged after all 36 particles have
                // already been set to "不显示".
                List<CGridDataClr> grid = new List<CGridDataClr> { new CGridDataClr(new List<CGridColumnClr> { new CGridColumnClr("空", null) }) };
                string log = Ui.Log(() => h.Bse.DrawDistrbutionImageAndBSE_ByQuery(grid));
                Assert.Contains("[ERROR] (OTSIncAReportFun.GetDrawDistrbutionImageAndBSE_ByQuery)", log);
                Assert.Equal(36, h.Bse.GetParticleNumberByState("不显示"));
            }
        }
        #endregion

        #region selection, delete and history
        [Fact]
        public void SetSelectParticleSelectsOnlyShownParticlesAndIgnoresAnEmptyList()
        {
            using (Host h = new Host())
            {
                h.Query();
                List<COTSParticleClr> particles = h.Proj.GetWorkingSmplMsrReslMgr().GetOTSFieldMgrList()[0].GetOTSFieldData().GetParticleList();
                // An empty list and null both select nothing.
                h.Bse.SetSelectParticle(new List<COTSParticleClr>());
                h.Bse.SetSelectParticle(null);
                Assert.Equal(0, h.Bse.GetParticleNumberByState("选择"));
                h.Bse.SetSelectParticle(particles);
                // Field 0 has 9 particles, but only 8 are selected, because tag 7 is type 0 and
                // hidden after the query.
                Assert.Equal(8, h.Bse.GetParticleNumberByState("选择"));
                Assert.Equal("不显示", JobTests.Particle(h.Bse.m_list_baseobject, 0, 7).Operator);
            }
        }

        [Fact]
        public void BoxSelectionSelectsTheParticlesInsideTheBox()
        {
            using (Host h = new Host())
            {
                // the ellipse leaves out the particles in its box's corners: particle 4 of field 2 reaches (27,52)
                h.Bse.MultiSelect_Ellipse();
                // The box from (25,0) to (200,55) lies in the top-left field on screen.
                Ui.Drag(h.Bse, new PointF(25, 0), new PointF(200, 55));
                Assert.Equal(new[] { 0, 1, 2, 3, 6 }, h.Bse.m_list_baseobject.Cast<DParticle>().Where(d => d.Operator == "选择").Select(d => d.CLRTagID));
                h.Bse.MultiSelect_Rectangle();
                // Since y is flipped, field 2 is the top-left field on screen; this box holds its
                // 9 particles and no others.
                Ui.Drag(h.Bse, new PointF(0, 0), new PointF(199, 149));
                Assert.Equal(9, h.Bse.GetParticleNumberByState("选择"));
                Assert.All(h.Bse.m_list_baseobject.Cast<DParticle>().Where(d => d.Operator == "选择"), d => Assert.Equal(2, d.CLRFieldID));
                Assert.Equal("选择颗粒:9", h.Frame.m_label_select.Text);
                h.Bse.MultiSelect_Ban();
                // With box selection turned off, the drag leaves the selection as it was.
                Ui.Drag(h.Bse, new PointF(0, 0), new PointF(199, 149));
                Assert.Equal(9, h.Bse.GetParticleNumberByState("选择"));
            }
        }

        [Fact]
        public void UndoAndRedoWalkTheHistoryOneDeletionAtATime()
        {
            using (Host h = new Host())
            {
                DParticle a = JobTests.Particle(h.Bse.m_list_baseobject, 1, 0);
                DParticle b = JobTests.Particle(h.Bse.m_list_baseobject, 1, 1);
                Ui.Menu(h.Bse, Ui.Centre(a), 2);
                Ui.Menu(h.Bse, Ui.Centre(b), 2);
                // Undo reverts the latest deletion first, and redo brings the deletions back in
                // their original order.
                h.Bse.UnDo();
                Assert.Equal(new[] { "删除", "显示" }, new[] { a.Operator, b.Operator });
                h.Bse.UnDo();
                Assert.Equal(new[] { "显示", "显示" }, new[] { a.Operator, b.Operator });
                h.Bse.ReDo();
                Assert.Equal(new[] { "删除", "显示" }, new[] { a.Operator, b.Operator });
                h.Bse.ReDo();
                Assert.Equal(new[] { "删除", "删除" }, new[] { a.Operator, b.Operator });
            }
        }
        #endregion

        #region drawing model
        [Fact]
        public void ParticleOutlineHoldsItsPixelsAndNotThoseBeside()
        {
            DParticle dp = Disc(50, 50, 5);
            // The middle row spans x 45 to 56, so the pixel centre at x 45.5 is inside and x 44.5
            // is not. The top row y 45 is a single pixel at x 50, so (46.5, 45.2) is outside.
            Assert.True(Inside(dp, new PointF(50.5f, 50.5f)));
            Assert.True(Inside(dp, new PointF(45.5f, 50.5f)));
            Assert.False(Inside(dp, new PointF(44.5f, 50.5f)));
            Assert.False(Inside(dp, new PointF(46.5f, 45.2f)));
            // A particle with no segments still yields an outline of 4 points.
            Assert.Equal(4, new DParticle().GetRegionFromDSegments().PointCount);
        }

        [Fact]
        public void CloneKeepsTheIdButNotTheSegments()
        {
            DParticle dp = Disc(50, 50, 3);
            // The clone keeps the ID but gets its own segments and colour lists; a new particle
            // gets a new ID.
            DParticle clone = (DParticle)dp.Clone();
            clone.DSegments[0].Rect = new RectangleF(0, 0, 1, 1);
            clone.DSegments[0].List_Colors.Add(Color.Red);
            Assert.Equal(dp.ID, clone.ID);
            Assert.NotEqual(dp.ID, new DParticle().ID);
            // The first row of a radius-3 disc, as traced in Disc.
            Assert.Equal(new RectangleF(50, 47, 1, 1), dp.DSegments[0].Rect);
            Assert.Empty(dp.DSegments[0].List_Colors);
        }

        [Fact]
        public void SortGridHeightHoldsTheLayoutOfItsParticles()
        {
            SortParticleDistribution grid = new SortParticleDistribution { RectF = new RectangleF(0, 100, 200, 0) };
            for (int i = 0; i < 7; i++)
                grid.List_DParticle.Add(Disc(500 + 40 * i, 500, 10 + i));
            // The grid's height is computed from its particles before SortDParticle(1) lays them
            // out inside it.
            grid.RectF = new RectangleF(0, 100, 200, grid.GetSortGridHeight());
            grid.SortDParticle(1);
            Assert.All(grid.List_DParticle, d => Assert.True(grid.RectF.Contains(d.Rect)));
            // The layout uses more than one row, and each particle lies right of or below the one
            // before it without overlapping.
            Assert.True(grid.List_DParticle.Select(d => d.Rect.Y).Distinct().Count() > 1);
            for (int i = 1; i < grid.List_DParticle.Count; i++)
            {
                RectangleF before = grid.List_DParticle[i - 1].Rect, now = grid.List_DParticle[i].Rect;
                Assert.False(before.IntersectsWith(now));
                Assert.True(now.X > before.X || now.Y > before.Y);
            }
        }
        #endregion

        #region SEM and loading error paths
        [Fact]
        public void SemMoveWithoutConnectionIsLoggedAndMovesNothing()
        {
            using (Host h = new Host())
            {
                double x = 0, y = 0, r = 0;
                COTSControlFunExport sem = new COTSControlFunExport("");
                // The controller is connected and the SEM is moved to (7,8) outside the view.
                sem.ConncetSem();
                sem.MoveSEMToPoint(7, 8, 0);
                // This new OTSIncAReportFun has not connected through its own method, so its move
                // logs both errors and the SEM stays at (7,8).
                OTSIncAReportFun fun = new OTSIncAReportFun(h.Bse, h.Proj);
                string log = Ui.Log(() => fun.MoveSemToPointXY_ForDrawDistrbutionImageAndBSE(100, 200));
                Assert.Contains("[ERROR] (MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)获取电镜位置时状态错误", log);
                Assert.Contains("[ERROR] (MoveSemToPointXY_ForDrawDistrbutionImageAndBSE)移动电镜时状态错误", log);
                sem.GetSemPositionXY(ref x, ref y, ref r);
                Assert.Equal(new[] { 7.0, 8.0 }, new[] { x, y });
            }
        }

        [Fact]
        public void ResultWithoutFieldsLoadsEmptyViews()
        {
            // Zero columns, rows and particles load with both views' lists empty.
            using (Host h = new Host(0, 0, 0))
            {
                Assert.Empty(h.Bse.m_list_baseobject);
                Assert.Empty(h.Sort.m_list_baseobject);
            }
        }
        #endregion
    }
}
