/*
 * Prefetches a file on a background thread, starting at a given offset, into blocks of up to
 * 100,000 bytes so reads can be served from memory. ReadLoop appends blocks under syncRoot and
 * pauses on canRead once more than 10 are held. TrimBefore drops blocks the consumer has passed
 * and releases the pause when fewer than 10 remain. Read copies a requested range out of the
 * blocks that overlap it. After a read error on the worker, every later Read throws IOException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

internal sealed class ReadAheadBuffer
{
	private FileStream stream;

	private int startOffset;

	private Thread worker;

	private bool failed;

	private object syncRoot = new object();

	private volatile bool running = true;

	private List<DataBlock> blocks = new List<DataBlock>();

	private ManualResetEvent canRead = new ManualResetEvent(true);

	public ReadAheadBuffer(FileStream stream, int startOffset)
	{
		this.stream = stream;
		this.startOffset = startOffset;
		this.worker = new Thread(new ThreadStart(this.ReadLoop));
	}

	public void Start()
	{
		this.worker.Start();
	}

	public void Stop(bool forceStop)
	{
		if (this.worker.IsAlive)
		{
			this.running = false;
			if (forceStop)
			{
				this.worker.Abort();
			}
			// Setting canRead wakes a worker that is paused for space, so it can see that running
			// is false and exit before Join returns.
			this.canRead.Set();
			this.worker.Join();
		}
	}

	public int Read(byte[] buffer, long position, int count)
	{
		bool hasFailed = false;
		lock (this.syncRoot)
		{
			hasFailed = this.failed;
		}
		if (hasFailed)
		{
			throw new IOException(EmbeddedStrings.Lookup(1315342018));
		}
		// A result of -1 means the request cannot be served now: either it is larger than the
		// buffer, or nothing has been prefetched yet.
		if (count > buffer.Length)
		{
			return -1;
		}
		int blockCount = 0;
		lock (this.syncRoot)
		{
			blockCount = this.blocks.Count;
		}
		if (blockCount < 1)
		{
			return -1;
		}
		MemoryStream memoryStream = new MemoryStream(buffer);
		long end = position + count;
		List<DataBlock> overlappingBlocks;
		lock (this.syncRoot)
		{
			overlappingBlocks = this.FindBlocks(position, end);
		}
		// Taking EndOffset as the block end, suppose one block spans 100,000 to 200,000 and the
		// next spans 200,000 to 300,000. A read at 150,000 for 100,000 bytes copies 50,000 bytes
		// from the middle of the first block and 50,000 from the start of the second. The return
		// value is the total number of bytes copied.
		if (overlappingBlocks.Count == 1)
		{
			DataBlock block = overlappingBlocks[0];
			memoryStream.Write(block.Data(), (int)(position - block.Offset()), (int)(Math.Min(end, block.EndOffset()) - position));
		}
		else if (overlappingBlocks.Count > 1)
		{
			DataBlock first = overlappingBlocks[0];
			memoryStream.Write(first.Data(), (int)(position - first.Offset()), (int)(first.EndOffset() - position));
			for (int index = 1; index < overlappingBlocks.Count - 1; index++)
			{
				DataBlock middle = overlappingBlocks[index];
				memoryStream.Write(middle.Data(), 0, middle.Length());
			}
			DataBlock last = overlappingBlocks[overlappingBlocks.Count - 1];
			memoryStream.Write(last.Data(), 0, (int)Math.Min(end - last.Offset(), (long)last.Length()));
		}
		return (int)memoryStream.Position;
	}

	private List<DataBlock> FindBlocks(long start, long end)
	{
		List<DataBlock> overlappingBlocks = new List<DataBlock>();
		foreach (DataBlock current in this.blocks)
		{
			if (current.EndOffset() >= start)
			{
				if (current.Offset() > end)
				{
					break;
				}
				if (current.EndOffset() > start || current.Offset() <= start)
				{
					overlappingBlocks.Add(current);
				}
			}
		}
		return overlappingBlocks;
	}

	public void TrimBefore(long position)
	{
		lock (this.syncRoot)
		{
			List<DataBlock> blocksBefore = new List<DataBlock>();
			foreach (DataBlock current in this.blocks)
			{
				if (position <= current.EndOffset())
				{
					break;
				}
				blocksBefore.Add(current);
			}
			if (blocksBefore.Count > 0)
			{
				foreach (DataBlock block in blocksBefore)
				{
					this.blocks.Remove(block);
				}
			}
			// Below 10 blocks, the paused worker may resume reading.
			if (this.blocks.Count < 10)
			{
				this.canRead.Set();
			}
		}
	}

	private void ReadLoop()
	{
		long position = this.startOffset;
		while (this.running)
		{
			bool isFull = false;
			lock (this.syncRoot)
			{
				if (this.blocks.Count > 10)
				{
					isFull = true;
				}
			}
			if (isFull)
			{
				this.canRead.Reset();
			}
			try
			{
				// Reaching the stream end clears running, so the loop exits on its next check.
				if (position >= this.stream.Length)
				{
					lock (this.syncRoot)
					{
						this.running = false;
					}
					continue;
				}
				this.canRead.WaitOne();
				// Each block holds at most 100,000 bytes; the last one is only what remains, such
				// as 30,000 bytes when 30,000 are left.
				int size = (int)Math.Min(100000L, this.stream.Length - position);
				byte[] data = new byte[size];
				this.stream.Seek(position, SeekOrigin.Begin);
				int read = this.stream.Read(data, 0, size);
				if (read == size)
				{
					lock (this.syncRoot)
					{
						this.blocks.Add(new DataBlock(position, data));
					}
				}
				position += read;
			}
			catch (Exception)
			{
				lock (this.syncRoot)
				{
					this.failed = true;
				}
				this.running = false;
			}
		}
	}
}
