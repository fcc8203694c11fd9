using System.Windows.Forms;

namespace BraneRix.ComponentModel
{
    /// <summary>
    /// Manages the collection of MarkerTypes.
    /// </summary>
    public interface IMarkerClass
    {
        /// <summary>
        /// Whether the markers of this class take part in scoring.
        /// </summary>
        bool IsScoring { get; set; }

        /// <summary>
        ///	Gets or sets the name of this class.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Determines if this class of marker classifications are PERIOD type.
        /// </summary>
        bool IsPeriod { get; }

        /// <summary>
        ///	Gets the properties for the class of markers.
        /// </summary>
        IMarkerProperties Properties { get; }

        /// <summary>
        ///	Gets an array of marker classifications in this class.
        /// </summary>
        IMarkerTypeInfo[] Types { get; }

        /// <summary>
        ///	Adds a type to this class of markers.
        /// </summary>
        IMarkerTypeInfo AddType( string classification );

        /// <summary>
        /// Adds an existing type object rather than creating one from a classification name.
        /// </summary>
        void AddType( IMarkerTypeInfo type );

        /// <summary>
        /// Removes a marker type by its index.
        /// </summary>
        /// <param name="index"></param>
        void RemoveType( int index );

        /// <summary>
        /// Removes a marker classification.
        /// </summary>
        /// <param name="classifiaction"></param>
        bool RemoveType( string classifiaction );

        /// <summary>
        /// Removes a type by object reference.
        /// </summary>
        /// <param name="type"></param>
        bool RemoveType( IMarkerTypeInfo type );

        /// <summary>
        /// Gets marker type that matches the specified name.
        /// </summary>
        /// <param name="classification"></param>
        /// <returns></returns>
        IMarkerTypeInfo Find( string classification );
    }
}
