/*
 * Plain bag of public fields grouping a pixel span, value scaling, time-axis origin, session,
 * completion callbacks and time intervals with their owning PolygonPartF.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using System;
using System.Collections.Generic;

namespace BraneRix.UI.Core.Polygons
{
	public class CacheWorkItemF
	{
		public PolygonPartF Parent;
		public long PixelFrom;
		public long PixelTo;
		public double ValueScale;
		public double ValueMax;
		public double PixelsPerSecond;
		public DateTime TimeAxisMin;
		public object Owner;
		public ISession Session;
		public INotifyAsynchWorkDone NotifyDone;
		public IWorkDone Receiver;
		public List<(DateTime Start, DateTime Stop)> Artifacts;
	}
}
