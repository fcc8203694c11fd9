/*
 * Turns PAP settings periods into horizontal chart segments and draws them as a stepped line. The
 * list overload of Process pairs each period with its successor and passes both to the
 * two-argument Process. That overload emits one EventLineData per tracked value: oxygen, then the
 * pressure values for the period's subtype. Each entry carries the successor's matching value only
 * when both periods share the same runtime type. Draw maps each value to a y pixel and the
 * period's start and end to x pixels, then draws the segment. Where a next value exists, it adds a
 * vertical connector at the period end, so Process's output is what Draw expects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.CommonStyles;
using Lorvitor.ComponentModel;
using BraneRix.Statistics.PAP;

namespace BraneRix.UI.Core
{
    public static class EventLineChartHelper
    {
        public static void Draw(Graphics canvas, RectangleF bounds, ITimeAxis timeAxis, IValueAxis yAxis, List<EventLineData> eventLineData)
        {
            #region Draw the line graph for each PAP event
            // Draw event data lines
            using (var pen = new Pen(Colors.Blue.EightyPercent))
            {
                foreach (EventLineData eventData in eventLineData)
                {
                    // The y pixel is offset by bounds.Y and raised one pixel, so a value mapping
                    // to 40 with bounds.Y of 100 draws at 139; x positions come straight from
                    // timeAxis with no bounds.X offset.
                    float valuePosition = yAxis.ValueToPixel(eventData.Value) + bounds.Y - 1;
                    long startPosition = timeAxis.DateToPixel(eventData.Period.From);
                    long endPosition = timeAxis.DateToPixel(eventData.Period.To);

                    PointF startCoordinates = new PointF((float)startPosition, valuePosition);
                    PointF endCoordinates = new PointF((float)endPosition, valuePosition);

                    // Draw the line representing this event
                    canvas.DrawLine(pen, startCoordinates, endCoordinates);

                    // Are there next PAP values to draw?
                    if (eventData.NextValue.HasValue)
                    {
                        float nextValuePosition = yAxis.ValueToPixel(eventData.NextValue.Value) + bounds.Y - 1;
                        // The connector shares the segment's end x and only changes y, giving a
                        // vertical step from this level to the next period's level.
                        PointF nextEventCoordinates = new PointF((float)endPosition, nextValuePosition);
                        canvas.DrawLine(pen, endCoordinates, nextEventCoordinates);
                    }
                }
            }
            #endregion
        }

        public static List<EventLineData> Process(List<PapPeriod> papPeriods)
        {
            var eventLineDataList = new List<EventLineData>();

            for (int i = 0; i < papPeriods.Count; i++)
            {
                PapPeriod current = papPeriods[i];
                // The last period gets a null successor, so its segments end without any
                // connector.
                PapPeriod next = (i + 1 == papPeriods.Count) ? null : papPeriods[i + 1];

                // Generate PAP data set
                var eventLineData = Process(current, next);
                // Results are flattened, and one period can add up to five entries (oxygen plus
                // four ASV auto values), so list positions do not map to periods.
                eventLineDataList.AddRange(eventLineData);
            }

            return eventLineDataList;
        }

        public static List<EventLineData> Process(PapPeriod currentPapPeriod, PapPeriod nextPapPeriod = null)
        {
            // if types are different, then dont do the next 
            nextPapPeriod = currentPapPeriod.GetType() == nextPapPeriod?.GetType() ? nextPapPeriod : null;

            var eventLineData = new List<EventLineData>();

            // Oxygen is emitted before the pressure check, so a period without pressure still
            // yields its oxygen line.
            if (currentPapPeriod.Oxygen != null)
            {
                // Cater for Spo2 on device
                eventLineData.Add(new EventLineData(currentPapPeriod.Period, currentPapPeriod.Oxygen.Value, nextPapPeriod?.Oxygen));
            }

            // If the is no pressure then break here
            if (!currentPapPeriod.HasPressure)
            {
                return eventLineData;
            }

            // The first matching case wins; a subtype not listed here contributes only its oxygen
            // line.
            switch (currentPapPeriod)
            {
                case CustomPapPeriod current:
                    {
                        var next = nextPapPeriod as CustomPapPeriod;
                        eventLineData.Add(new EventLineData(current.Period, current.Setting, next?.Setting));
                        break;
                    }
                case CPapPeriod current:
                    {
                        var next = nextPapPeriod as CPapPeriod;
                        eventLineData.Add(new EventLineData(current.Period, current.Pressure, next?.Pressure));
                        break;
                    }
                case BiPapPeriod current:
                    {
                        var next = nextPapPeriod as BiPapPeriod;

                        // Inspiratory and expiratory lines are each connected only to the
                        // successor's value of the same kind.
                        eventLineData.Add(new EventLineData(current.Period, current.Inspiratory, next?.Inspiratory));
                        eventLineData.Add(new EventLineData(current.Period, current.Expiratory, next?.Expiratory));
                        break;
                    }
                case ASVPapPeriod current:
                    {
                        var next = nextPapPeriod as ASVPapPeriod;

                        eventLineData.Add(new EventLineData(current.Period, current.MinPS, next?.MinPS));
                        eventLineData.Add(new EventLineData(current.Period, current.MaxPS, next?.MaxPS));
                        eventLineData.Add(new EventLineData(current.Period, current.Expiratory, next?.Expiratory));
                        break;
                    }
                case ASVAutoPapPeriod current:
                    {
                        var next = nextPapPeriod as ASVAutoPapPeriod;

                        // Four lines are drawn, with minimum and maximum expiratory replacing the
                        // single expiratory value of the fixed ASV case.
                        eventLineData.Add(new EventLineData(current.Period, current.MinPS, next?.MinPS));
                        eventLineData.Add(new EventLineData(current.Period, current.MaxPS, next?.MaxPS));
                        eventLineData.Add(new EventLineData(current.Period, current.MinExpiratory, next?.MinExpiratory));
                        eventLineData.Add(new EventLineData(current.Period, current.MaxExpiratory, next?.MaxExpiratory));
                        break;
                    }
            }

            return eventLineData;
        }
    }
}
