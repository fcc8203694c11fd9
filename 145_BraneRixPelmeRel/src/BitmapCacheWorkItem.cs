/*
 * Holds everything the background fetcher needs to render one bitmap piece: the owning view, the
 * placeholder to fill, the time and value range, the session, the colours or band descriptions,
 * and the completion targets.
 */
using System;
using System.Drawing;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.UI;
using BraneRix.SignalProcessing;

namespace BraneRix.PelmeRel
{
	class BitmapCacheWorkItem
	{
		public Signal3DResultView Owner = null;
		public BitmapPart Parent = null;
		public DateTime From;
		public DateTime To;
		public double LowValue;
		public double HighValue;
		public ISession Session;
		public INotifyAsynchWorkDone NotifyDone;
		public IWorkDone Receiver;
		public Color[] Colormap;
		public PowerbandDescription[] Descriptions;
	}
}
