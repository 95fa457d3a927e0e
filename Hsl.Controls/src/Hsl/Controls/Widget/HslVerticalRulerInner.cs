using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Hsl.Controls.ViewModel;
using Hsl.Controls.Util;
using System.Windows;
using System.Windows.Media;
using Talretec.Controls;

namespace Hsl.Controls.Widget
{
    /// <summary>
    /// 수직 자 내부 컨트롤
    /// </summary>
    public class HslVerticalRulerInner : Canvas, IDisposable
    {
        /// <summary>
        /// MarkerPen
        /// </summary>
        private Pen m_MarkerPen = new Pen((Brush)HslControlEngineSite.Instance.Engine.SkinManager.Dic["_FrameWindow.Border.Default"], 1.0);

        /// <summary>
        /// 자 폰트 사이즈
        /// </summary>
        private double m_FontSize = 9;

        /// <summary>
        /// Overwritten on every render from the page height, so this start value only matters
        /// before the first render.
        /// </summary>
        private int m_TotalMarkerCount = 152;
        private int m_DrawNumberCount = 4;
        /// <summary>
        /// Key and Value are the start and end x of a big tick line; small ticks use 4 to 9, so big
        /// ticks run longer on both ends.
        /// </summary>
        private KeyValuePair<int, int> m_BigMarkerSize = new KeyValuePair<int, int>(2, 11);
        private KeyValuePair<int, int> m_SmallMarkerSize = new KeyValuePair<int, int>(4, 9);
        /// <summary>
        /// 생성자
        /// </summary>
        public HslVerticalRulerInner()
        {
            // 픽셀값을 Dip 값으로 변경한다.
            m_MarkerPen.Thickness = Talretec.Controls.CoordinateUtil.PixelToDip(1, false);

            // Freeze
            m_MarkerPen.Freeze();

            // 그림을 더 잘 그리기 위함
            this.SetValue(RenderOptions.EdgeModeProperty, EdgeMode.Aliased);
            // Aliased edges and text keep one-pixel ticks and numbers sharp instead of blurred
            // across two device pixels.
            this.VisualTextRenderingMode = TextRenderingMode.Aliased;
        }

        /// <summary>
        /// 해제됨
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // There is no finalizer, so Dispose(true) is the only path that clears the drawing
            // group and pen.
            Dispose(true);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // After this, Render would throw on the null group, so the ruler must not be
                // rendered once disposed.
                m_DrawingGroup = null;
                m_MarkerPen = null;
            }
            disposed = true;
        }

        /// <summary>
        /// 드로잉 그룹
        /// </summary>
        private DrawingGroup m_DrawingGroup = new DrawingGroup();

        /// <summary>
        /// 렌더링 합니다.
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // 그림을 그려준다.
            Render();
            // Render rebuilds the group each time, so every OnRender redraws the whole ruler from
            // the current view model.
            drawingContext.DrawDrawing(m_DrawingGroup);

        }

        #region 그림 그리고 저장하는 함수 정의 ==================================
        /// <summary>
        /// 자 그림을 그리고 저장한다.
        /// </summary>
        public void Render()
        {
            // Open replaces the group's previous content, so the old ticks are dropped rather than
            // stacked.
            DrawingContext dc = m_DrawingGroup.Open();

            // 자 눈금을 그린다.
            RenderMarker(dc);

            // Close must run for the drawing to be committed to the group; an exception in
            // RenderMarker would leave it open.
            dc.Close();
        }

        /// <summary>
        /// 자 눈금을 그린다.
        /// 정확도를 높이기 위해서는 큰 눈금부터 그린다.
        /// </summary>
        private void RenderMarker(DrawingContext drawingContext)
        {
            // With no view model nothing is drawn, leaving the group empty.
            if (null == DataContext)
                return;

            // A DataContext of any other type throws here; the ruler expects an HslRulerViewModel.
            HslRulerViewModel viewModel = (HslRulerViewModel)this.DataContext;
            // 0점 시작위치
            double zeroPosition = viewModel.ZeroPosition;

            // 마이너스인 경우 0으로 지정하고 0 숫자는 표시하지 않는다.
            bool isDrawZeroNumber = true;

            // 편집하는 상황이라면 편집 대상의 시작점
            if (viewModel.EditIndentSpace)
            {
                // While editing, the scale is measured from the edited object's start instead of
                // the page zero point.
                zeroPosition = viewModel.ObjectZeroPosition;

                // 음수일 경우 0으로 지정하고 숫자는 표시하지 않습니다.
                if (zeroPosition < 0.0)
                {
                    zeroPosition = 0.0;
                    // A negative object start is pinned to the top edge, and the 0 label is hidden
                    // so it does not sit at a false origin.
                    isDrawZeroNumber = false;
                }
            }

            // 0 를 표시 한다.
            if (isDrawZeroNumber)
            {
                // Rotating -90 degrees about the label point turns the text to run along the
                // vertical ruler.
                drawingContext.PushTransform(new RotateTransform(-90, 1, zeroPosition));
                drawingContext.DrawText(MakeDrawingText(0), new Point(1, zeroPosition));
                drawingContext.Pop();
            }

            // 화면에 표시되는 눈금의 총 개수
            m_TotalMarkerCount = (int)(viewModel.PageSizeY * Talretec.Controls.CoordinateUtil.DipToPixel(0.212, false));

            // 큰 눈금의 개수 (총개수 / 2개)
            int bigMarkerCount = m_TotalMarkerCount / 2;

            // 큰 눈금의 사이즈.
            double bigMarkerSize = viewModel.PageSize / bigMarkerCount;

            // 중간 눈금의 개수 (중간 눈금의 개수 = (총 눈금의 개수 / 2) / 2개)
            int middleMarkerCount = bigMarkerCount / 2 - 2;

            // 중간 눈금의 사이즈.
            double middleMarkerSize = bigMarkerSize * 2;

            // 작은 눈금의 개수 (작은 눈금의 개수 = (중간 눈금의 개수 / 2) / 2개)
            int smallMarkerCount = middleMarkerCount / 4 - 2;

            // 작은 눈금의 사이즈.
            double smallMarkerSize = bigMarkerSize * 5;

            // 다음 중간 눈금의 개수 (다음 중간 눈금의 개수 = 중간 눈금의 개수 / 2) -- 꺠알 눈금을 그려 줄때 다음 중간 눈금과 같은 눈금의 개수를 만들기 위함
            int nextMiddleMarkerCount = middleMarkerCount / 2;

            // 다음 중간 눈금의 사이즈.
            double nextMiddleMarkerSize = smallMarkerSize * 2;

            // 폰트사이즈보다 페이지사이즈가 작아졌을때.
            double standardNumber = m_FontSize / 2.0 + 2.0;
            // Thresholds that choose tick spacing: with font size 9, standardNumber is 6.5,
            // standardNumber2 3.25 and standardNumber4 1.625.
            double standardNumber2 = standardNumber / 2.0;
            double standardNumber4 = standardNumber2 / 2.0;

            // 큰 눈금을 그린다.
            if (bigMarkerSize >= standardNumber)
            {
                // Big ticks are the densest spacing, used when there is room for labels; each
                // label then steps by 1.
                int idx = 1;
                // The count is multiplied by 10 so the loop is bounded by the page range checks in
                // DrawMarker, not by this count.
                bigMarkerCount *= 10;
                DrawMarker(drawingContext, zeroPosition, bigMarkerCount, bigMarkerSize, idx, m_DrawNumberCount, true);    // 아래로
                DrawMarker(drawingContext, zeroPosition, bigMarkerCount, bigMarkerSize, idx, m_DrawNumberCount, false);   // 위로
            }
            else
            {
                // The smaller bigMarkerSize gets, the sparser the spacing chosen and the larger
                // the label step (2, 5, then 10).
                if (bigMarkerSize <= standardNumber2)
                {
                    if (bigMarkerSize <= standardNumber4)
                    {
                        // Narrowest case: labels step by 10 using the next-middle spacing, twice
                        // the small spacing.
                        int number = 10;
                        nextMiddleMarkerCount *= 10;
                        DrawMarker(drawingContext, zeroPosition, nextMiddleMarkerCount, nextMiddleMarkerSize, number, m_DrawNumberCount, true); // 아래로
                        DrawMarker(drawingContext, zeroPosition, nextMiddleMarkerCount, nextMiddleMarkerSize, number, m_DrawNumberCount, false); // 위로
                    }
                    else
                    {
                        // 꺠알 눈금을 그린다.
                        int secondIdx = 5;
                        // Raised tenfold for the same reason as the big-tick count, so the page
                        // range ends the loop.
                        smallMarkerCount *= 10;
                        DrawMarker(drawingContext, zeroPosition, smallMarkerCount, smallMarkerSize, secondIdx, m_DrawNumberCount, true);    // 아래로
                        DrawMarker(drawingContext, zeroPosition, smallMarkerCount, smallMarkerSize, secondIdx, m_DrawNumberCount, false);   // 위로
                    }
                }
                else
                {
                    // Middle spacing is twice the big spacing, with labels stepping by 2.
                    int thirdIdx = 2;
                    middleMarkerCount *= 10;
                    DrawMarker(drawingContext, zeroPosition, middleMarkerCount, middleMarkerSize, thirdIdx, m_DrawNumberCount, true);  // 아래로
                    DrawMarker(drawingContext, zeroPosition, middleMarkerCount, middleMarkerSize, thirdIdx, m_DrawNumberCount, false); // 위로
                }
            }
        }

        /// <summary>
        /// 눈금을 그린다.
        /// </summary>
        /// <param name="drawingContext">화면에 그릴 컨텍스트</param>
        /// <param name="zeroPosition">0점 시작위치</param>
        /// <param name="markerCount">눈금의 개수</param>
        /// <param name="markerSize">눈금의 크기</param>
        /// <param name="drawNumber">숫자를 그릴 숫자 ( 10단위)</param>
        /// <param name="drawNumberCount">숫자를 그릴 카운트</param>      
        private void DrawMarker(DrawingContext drawingContext, double zeroPosition, int markerCount, double markerSize, int drawNumber, int drawNumberCount, bool isDown)
        {
            // Returns without drawing when no view model is bound, like RenderMarker.
            if (null == DataContext)
                return;

            HslRulerViewModel viewModel = (HslRulerViewModel)this.DataContext;
            // 총 눈금의 사이즈
            double totalMarkerSize = 0;

            // Both stay 0 when not editing; only the editing branch uses them as limits.
            double objectStart = 0, objectSize = 0;
            // Keeps the original step, since drawNumber itself grows as labels are drawn.
            int number = drawNumber;

            // 눈금의 PageStart, PageEnd차이
            double pagePositionDiff = viewModel.PageSize;

            // 편집하지 않은 상황이면 페이지의 끝으로 부터 1/2
            if (!viewModel.EditIndentSpace)
            {
                // Without editing the zero point is taken as mid-page, so each direction covers
                // half the page.
                pagePositionDiff /= 2.0;
            }
            else
            {
                // Distance from the page start to the object start, which limits the upward ticks
                // while editing.
                objectStart = viewModel.ObjectStart - viewModel.PageStart;

                // 두 정보가 페이지 밖이면 Objec의 길이로 계산 한다.
                if (viewModel.ObjectStart > viewModel.PageEnd || viewModel.ObjectEnd > viewModel.PageEnd)
                {
                    // When the object reaches past the page end, the downward range is the
                    // object's own length.
                    objectSize = viewModel.ObjectEnd - viewModel.ObjectStart;
                }
                else
                {
                    // Otherwise the range runs from the object start to the page end, plus the
                    // view offset.
                    objectSize = (viewModel.PageEnd - viewModel.ObjectStart) + viewModel.ViewOffset;
                }
            }

            // 아래로.
            if (isDown)
            {
                // 눈금을 그린다.
                for (int i = 1; i < markerCount; ++i)
                {
                    // 눈금의 그리는 도중 눈금의 페이지 범위를 넘어서면 종료한다.
                    if (!viewModel.EditIndentSpace)
                    {
                        // Stops once the accumulated tick distance passes the allowed range, so
                        // ticks never run past the page half.
                        if (pagePositionDiff < totalMarkerSize)
                            return;
                    }
                    else
                    {
                        // While editing, downward ticks stop at the object's length.
                        if (objectSize < totalMarkerSize)
                            return;
                    }
                    // Odd이면 작은 눈금을 그린다.
                    if (IsOdd(i))
                    {
                        // Odd indices get the short tick, so ticks alternate short, long, short.
                        drawingContext.DrawLine(m_MarkerPen, new Point(m_SmallMarkerSize.Key, zeroPosition + markerSize * i), new Point(m_SmallMarkerSize.Value, zeroPosition + markerSize * i));
                    }
                    else
                    {
                        // 텍스트를 그릴 CountID와 같으면 텍스트를 그려준다.
                        if (i == drawNumberCount)
                        {
                            // Vertical Ruler 회전 한다.
                            drawingContext.PushTransform(new RotateTransform(-90, 1, zeroPosition + markerSize * i));
                            // Every fourth index gets a number instead of a long tick, starting at
                            // drawNumberCount (4): with a step of 2 the labels read 2, 4, 6 at
                            // indices 4, 8, 12.
                            drawingContext.DrawText(MakeDrawingText(drawNumber), new Point(1, zeroPosition + markerSize * i));
                            // 회전 취소
                            drawingContext.Pop();

                            // Advances the label value and the index of the next labelled tick
                            // together, keeping them in step.
                            drawNumber += number;
                            drawNumberCount += 4;

                            // 총 눈금의 사이즈를 증분 시킨다.
                            totalMarkerSize += markerSize;
                            // Skips the shared increment below, which has already been done for
                            // this index.
                            continue;
                        }
                        else
                        {
                            // 큰 눈금을 그린다.
                            drawingContext.DrawLine(m_MarkerPen, new Point(m_BigMarkerSize.Key, zeroPosition + markerSize * i), new Point(m_BigMarkerSize.Value, zeroPosition + markerSize * i));
                        }
                    }

                    // 총 눈금의 사이즈를 증분 시킨다.
                    totalMarkerSize += markerSize;
                }
            }
            else
            {
                // 눈금을 그린다.
                for (int i = 1; i < markerCount; ++i)
                {
                    // 눈금의 그리는 도중 눈금의 페이지 범위를 넘어서면 종료한다.
                    if (!viewModel.EditIndentSpace)
                    {
                        // Same half-page limit as the downward loop.
                        if (pagePositionDiff < totalMarkerSize)
                            return;
                    }
                    else
                    {
                        // Upward ticks stop at the object start, so the scale does not reach above
                        // the page start.
                        if (objectStart < totalMarkerSize)
                            return;
                    }

                    // Odd이면 작은 눈금을 그린다.
                    if (IsOdd(i))
                    {
                        // Mirrors the downward loop, with positions measured up from the zero
                        // point.
                        drawingContext.DrawLine(m_MarkerPen, new Point(m_SmallMarkerSize.Key, zeroPosition - markerSize * i), new Point(m_SmallMarkerSize.Value, zeroPosition - markerSize * i));
                    }
                    else
                    {
                        // 텍스트를 그릴 CountID와 같으면 텍스트를 그려준다.
                        if (i == drawNumberCount)
                        {
                            // Vertical Ruler 회전 한다.
                            drawingContext.PushTransform(new RotateTransform(-90, 1, zeroPosition - markerSize * i));
                            // Labels above zero count up from the same step, so the scale shows no
                            // negative numbers.
                            drawingContext.DrawText(MakeDrawingText(drawNumber), new Point(1, zeroPosition - markerSize * i));

                            // 회전 취소.
                            drawingContext.Pop();

                            drawNumber += number;
                            // The label index advances by 4 here too, matching the downward
                            // spacing.
                            drawNumberCount += 4;

                            // 총 눈금의 사이즈를 증분 시킨다.
                            totalMarkerSize += markerSize;
                            continue;
                        }
                        else
                        {
                            // 큰 눈금을 그린다.
                            drawingContext.DrawLine(m_MarkerPen, new Point(m_BigMarkerSize.Key, zeroPosition - markerSize * i), new Point(m_BigMarkerSize.Value, zeroPosition - markerSize * i));
                        }
                    }

                    // 총 눈금의 사이즈를 증분 시킨다.
                    totalMarkerSize += markerSize;
                }
            }
        }

        /// <summary>
        /// 입력된 숫자가 홀수인지 검사한다.
        /// </summary>
        /// <param name="number">숫자</param>
        /// <returns>홀수 여부</returns>
        private bool IsOdd(int number)
        {
            // Indices start at 1, so a negative remainder never comes up.
            if ((number % 2) == 1)
                return true;

            return false;
        }

        /// <summary>
        /// 자에 그릴 텍스트 정보를 생성한다.
        /// </summary>
        /// <param name="number">텍스트</param>
        /// <returns>텍스트 정보</returns>
        private FormattedText MakeDrawingText(int number)
        {
            // A fixed en-us culture and Tahoma face give the same digit shapes whatever the UI
            // language.
            FormattedText ft = new FormattedText(
                    number.ToString(),
                    new System.Globalization.CultureInfo("en-us"),
                    FlowDirection.LeftToRight,
                    new Typeface(new FontFamily("tahoma"), FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                    m_FontSize,
                    (Brush)HslControlEngineSite.Instance.Engine.SkinManager.Dic["Control.Text.Default2"]
                    );

            // Centred alignment centres the rotated number on its tick position.
            ft.TextAlignment = TextAlignment.Center;

            return ft;
        }
        #endregion



    }
}
