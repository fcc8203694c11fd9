/*
 * Declares a named, labelled and ordered group of marker types that can be enumerated, indexed,
 * searched by type and reordered. Contains and Find take either the type info or the underlying
 * MarkerType.
 */
namespace BraneRix.ComponentModel {
    using System;
    using System.Xml.Schema;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Summary description for IMarkerGroup.
    /// </summary>
    public interface IMarkerGroup : IEnumerable<IMarkerTypeInfo> {

        string Name { get; set; }

        string Label { get; set; }

        string Description { get; set; }

        int Count { get; }

        IMarkerTypeInfo [] Types { get; }

        void AddType( IMarkerTypeInfo markerType );

        void RemoveType( Int32 index );

        Boolean RemoveType( IMarkerTypeInfo markerType );

        void ClearTypes();

        Boolean HasScoreTypes { get; }

        /// <summary>
        /// Both the indexer and MoveTypeUp or MoveTypeDown work on the group's order of types.
        /// </summary>
        IMarkerTypeInfo this [Int32 idx] { get; }

        Boolean Contains( IMarkerTypeInfo markerType );

        Boolean Contains( MarkerType markerType );

        IMarkerTypeInfo Find( MarkerType type );

        void MoveTypeUp( IMarkerTypeInfo markerType );

        void MoveTypeDown( IMarkerTypeInfo markerType );
        }
    }
