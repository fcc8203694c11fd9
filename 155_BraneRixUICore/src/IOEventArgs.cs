using System;

namespace BraneRix.UI.Core 
{
    /// <summary>
    /// Defines arguments for an IO operation.
    /// </summary>
    public sealed class IOEventArgs : EventArgs 
    	{
    	#region Private Members
    		/// <summary>
    		/// Set only in the constructor, so an instance never changes after it is raised.
    		/// </summary>
    		private IOOperationType	ioOperationType;
    		private long			position;
    		private int				count;
    	#endregion


    	#region Public Properties
    	/// <summary>
    	/// Gets the IO operation type.
    	/// </summary>
    	public IOOperationType IOOperationType 
    		{ 
    		get { return ioOperationType; } 
    		}

    	/// <summary>
    	/// Gets the position on the stream where the IO operation occurs.
    	/// </summary>
    	public long Position
    		{
    		get { return position; }
    		}
    
    	/// <summary>
    	/// Gets the number of bytes read or written by the IO operation.
    	/// </summary>
    	public int Count
    		{
    		get { return count; }
    		}
    	#endregion


    	#region Constructor
    	/// <summary>
    	/// Initializes a new instance of the IOEventArgs class.
    	/// </summary>
    	/// <param name="ioOperationType">The type of IO operation.</param>
    	/// <param name="position">The position in the stream of bytes where the IO operation occurs.</param>
    	/// <param name="count">The number of bytes read or written.</param>
    	public IOEventArgs
    			(		IOOperationType 	ioOperationType,
    					long 				position,
    					int 					count
    			) 
    		{
    		this.ioOperationType	= ioOperationType;
    		this.position			= position;
    		this.count				= count;
    		}
    	#endregion
    	
    	}
    }
