using System;

namespace BraneRix.ComponentModel {

	/// <summary> 
	///	Provides access to access to marker types that can be referenced for display and analysis activities.
	/// </summary>
	public interface IMarkerTypeManager {

        /// <summary>
        /// Fires when a complete save has been realized.
        /// </summary>
        event EventHandler SaveComplete;

        /// <summary>
        /// Gets an array of the marker classes.
        /// This should be considered a read only collection.
        /// </summary>
        IMarkerClass[] Classes {
            get;
            }
        
        /// <summary>
        /// Gets an array of marker group definitions.
        /// This should be considered a read only collection.
        /// </summary>
        IMarkerGroup[] Groups {
            get;
            }

        /// <summary> 
        /// Gets a list of all markers types defined.
        /// </summary>
        IMarkerTypeInfo [] Types {
            get;
            }

        /// <summary>
        /// Looks up marker type info for the specified type.
        /// </summary>
        /// <returns>MarkerTypeInfo.  Null if the type cannot be located.</returns>
        IMarkerTypeInfo FindType( MarkerType type );

        /// <summary>
        /// Finds a marker by the label, not the classification.        
        /// </summary>
        IMarkerTypeInfo FindTypeByLabel(string label);

        /// <summary>
        /// Determines if the marker of the specified type is a default type.
        /// </summary>
        Boolean HasType( MarkerType type );

        /// <summary> 
        /// Adds a new marker classifcation and type. 
        /// </summary>
        IMarkerClass AddClass();

        /// <summary>
        /// Adds a new class of markers.
        /// </summary>
        IMarkerClass AddClass( string className );

        /// <summary>
        /// Adds a new class of markers.
        /// </summary>
        void AddClass( IMarkerClass markerClass );

        /// <summary>
        /// Removes a marker class by index.
        /// </summary>
        /// <param name="index"></param>
        void RemoveClass( Int32 index );

        /// <summary> 
        /// Removes a marker class classification by name. 
        /// </summary>
        Boolean RemoveClass( string className );


        /// <summary> 
        /// Removes a marker class classification by reference. 
        /// </summary>
        Boolean RemoveClass( IMarkerClass markerClass );

        /// <summary> 
        /// Finds a marker class by name. 
        /// </summary>
        IMarkerClass FindClass( string type );

        /// <summary> 
        /// Adds a new marker group. 
        /// </summary>
        IMarkerGroup AddGroup();

        /// <summary> 
        /// Adds a new marker group. 
        /// </summary>
        IMarkerGroup AddGroup( string groupName );
        
        /// <summary> 
        /// Adds a new marker group. 
        /// </summary>
        void AddGroup( IMarkerGroup group );

        /// <summary> 
        /// Removes a marker group. 
        /// </summary>
        void RemoveGroup( int index );

        /// <summary> 
        /// Removes a marker group. 
        /// </summary>
        Boolean RemoveGroup( string groupName );

        /// <summary> 
        /// Removes a marker group. 
        /// </summary>
        Boolean RemoveGroup( IMarkerGroup group );

        /// <summary> 
        /// Finds a marker group by name. 
        /// 
        /// </summary>
        IMarkerGroup FindGroup( string name );

        /// <summary> 
        /// Removes all marker classification types.
        /// </summary>
        void Clear();
        }

	}
