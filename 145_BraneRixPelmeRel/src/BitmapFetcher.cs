/*
 * Runs one background thread, started by the first AddWorkItem, that renders queued bitmap pieces
 * for Signal3DResultView instances. Items are kept per view under one lock and taken round-robin,
 * one from one view per pass. Each result is passed to the item's NotifyDone, paired with the item
 * itself. Items whose placeholder is invalid when their turn comes are skipped.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using Lorvitor.ApplicationModel;
using BraneRix.SignalProcessing;
using Lorvitor.ComponentModel.UI;
using Lorvitor.ComponentModel;
using System.Threading;
using log4net;

namespace BraneRix.PelmeRel
{
	public class BitmapFetcher
	{
		private static ILog _logger = LogManager.GetLogger(typeof(BitmapFetcher));
		private Dictionary<Signal3DResultView, List<BitmapCacheWorkItem>> _items;
		private object _itemsLock = new object();
		private EventWaitHandle _waitHandle;
		private Thread _fetcherThread;
		private bool _running;

		public BitmapFetcher()
		{
			_items = new Dictionary<Signal3DResultView, List<BitmapCacheWorkItem>>();
		}

		private void InitializeFetcherThead()
		{
			// Created signalled, so the thread's first WaitOne returns at once.
			_waitHandle = new AutoResetEvent(true);
			_logger.Debug("Starting thread");
			_fetcherThread = new Thread(new ThreadStart(Run));
			_fetcherThread.IsBackground = true;
			_fetcherThread.Priority = ThreadPriority.Normal;
			_fetcherThread.Start();
		}

		internal void RemoveViewEntries(Signal3DResultView sheet)
		{
			lock (_itemsLock)
			{
				if (_items.ContainsKey(sheet))
				{
					_items.Remove(sheet);
				}
			}
		}

		internal void RemoveBitmapParts(Signal3DResultView sheet, BitmapPart part)
		{
			if (part != null)
			{
				lock (_itemsLock)
				{
					if (_items.ContainsKey(sheet))
					{
						List<BitmapCacheWorkItem> list = _items[sheet];
						// Matches by placeholder identity and removes only the first queued item
						// for that part; a view left with no items is dropped.
						BitmapCacheWorkItem found = list.Find(delegate(BitmapCacheWorkItem cacheItem)
						{
							return cacheItem.Parent == part;
						});
						if (found != null)
						{
							list.Remove(found);
							if (list.Count == 0)
							{
								_items.Remove(sheet);
							}
						}
					}
				}
			}
		}

		internal void AddWorkItem(BitmapCacheWorkItem item)
		{
			if (_fetcherThread == null)
			{
				InitializeFetcherThead();
			}

			lock (_itemsLock)
			{
				if (!_items.ContainsKey(item.Owner))
				{
					_items[item.Owner] = new List<BitmapCacheWorkItem>();
				}
				_items[item.Owner].Add(item);
			}
			_waitHandle.Set();
		}

		private void Run()
		{
			int sheetCounter = 0;
			_running = true;
			while (_running)
			{
				BitmapCacheWorkItem p = null;
				lock (_itemsLock)
				{
					int j = 0;
					// sheetCounter picks which view, by enumeration position, supplies the next
					// item, and wraps to 0 once it reaches the view count.
					if (sheetCounter >= _items.Keys.Count)
					{
						sheetCounter = 0;
					}
					List<Signal3DResultView> elementsToRemove = new List<Signal3DResultView>();

					foreach (Signal3DResultView sheet in _items.Keys)
					{
						if (j != sheetCounter)
						{
							j++;
							continue;
						}
						else
						{
							++sheetCounter;
							List<BitmapCacheWorkItem> list = _items[sheet];
							if (list.Count > 0)
							{
								p = list[0];
								list.RemoveAt(0);
								if (list.Count == 0)
								{
									elementsToRemove.Add(sheet);
								}
								break;
							}
							else
							{
								elementsToRemove.Add(sheet);
								break;
							}
						}
					}
					foreach (Signal3DResultView view in elementsToRemove)
					{
						_items.Remove(view);
					}
				}

				if (p != null)
				{
					try
					{
						// Items whose placeholder was invalidated after queuing are dropped
						// without rendering.
						if (!p.Parent.Invalid)
						{
							BitmapPart buffer = null;
                            if (p.Descriptions == null)
							{
								buffer = BitmapCache.CreateSpectrogramBitmap(p.Session, p.From, p.To, p.Colormap, p.LowValue, p.HighValue);
							}
							else
							{
								buffer = BitmapCache.CreatePowerbandBitmap(p.Session, p.From, p.To, p.Descriptions);
							}

							// The result, possibly null, is paired with the item so the receiver
							// can find the placeholder to fill.
							p.NotifyDone.NotifyWorkDone(p.Receiver, new Pair<BitmapPart, BitmapCacheWorkItem>(buffer, p));
						}
					}
					catch (Exception)
					{
					}
				}
				else
				{
					// Sleeps only when no item was taken on this pass; AddWorkItem's Set wakes the
					// thread.
					_waitHandle.WaitOne();
				}
			}
		}

		public void Dispose()
		{
			if ((_fetcherThread != null) && (_fetcherThread.IsAlive))
			{
				// Clearing the flag and signalling lets the loop leave its wait and exit before
				// Join blocks on it.
				_running = false;
				_waitHandle.Set();
				_waitHandle.Close();
				_fetcherThread.Join();
			}
		}
	}
}
