/*
 * Turns biocal stream responses into one result per response, in input order. A null response
 * gives None, a response whose marker carries a deleted part gives a BioCalDeleted holding the
 * marker id, and any other gives a BioCal Marker built from the response data. The extension
 * method makes the same Marker-or-deleted choice from a flag.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ComponentModel.Extensions;
using Lorvitor.Contracts.Rpc.Integration.Dalbevik.Biocal;
using Lorvitor.RecordingServerCore.Model;
using OneOf;
using System.Collections.Generic;
using MarkerKey = Lorvitor.ComponentModel.MarkerKey;

namespace Lorvitor.RecordingServerCore
{
    public static class BioCalHelper
    {
        public static IEnumerable<OneOf<BioCalDeleted, Marker, OneOf.Types.None>> ProcessIncomingBioCalChanges(List<GetBiocalResponse> bioCalChanges)
        {
            List<OneOf<BioCalDeleted, Marker, OneOf.Types.None>> markers = new();
            foreach (GetBiocalResponse change in bioCalChanges)
            {
                // Adding None instead of skipping keeps the output the same length as the input,
                // so results still line up with the responses.
                if (change == null)
                {
                    markers.Add(new OneOf.Types.None());
                    continue;
                }

                BiocalMarker marker = change.Biocal;
                // Only whether the deleted part is present is checked, and a deletion is returned
                // before the marker's Data is read.
                if (marker.Deleted != null)
                {
                    markers.Add(new BioCalDeleted
                    {
                        MarkerId = marker.MarkerId
                    });
                    continue;
                }

                // The period starts at the data's timestamp converted to a DateTime and lasts for
                // the duration converted to a TimeSpan.
                Period period = new Period(marker.Data.Timestamp.ToDateTime(), marker.Data.Duration.ToTimeSpan());

                Marker biocal = new Marker(marker.MarkerId, period, new MarkerKey(FullTypes.Technician.BioCal));
                biocal.Properties.Add("notes", marker.Data.Notes);
                biocal.Properties.Add("autosize", marker.Data.AutoSize.ToString());
                biocal.Properties.Add("stepid", marker.Data.StepId);
                biocal.Properties.Add("biocal", "");

                markers.Add(biocal);
            }

            return markers;
        }

        /// <summary>
        /// <inheritdoc cref="OneOf"/> 
        /// </summary>
        /// <returns>Returns the marker when deleted is false or BioCalDeleted when true</returns>
        public static OneOf<Marker, BioCalDeleted> ToMarkerOrDeleted(this Marker marker, bool deleted)
        {
            // The returned BioCalDeleted carries only the marker's ID, so the rest of the marker
            // is dropped.
            if (deleted)
            {
                return new BioCalDeleted
                {
                    MarkerId = marker.ID,
                };
            }

            return marker;
        }
    }
}
