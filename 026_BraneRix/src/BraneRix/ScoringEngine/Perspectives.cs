/*
 * Opens perspectives over stored scorings and tracks them so they can be closed. Base perspectives
 * are loaded from the cabinet once per key and kept in cache. Filtered and layered perspectives
 * are kept in worskpace, so Close(IPerspective) can close them one at a time. Close() closes
 * everything in both collections.
 */
using System;
using System.Collections.Generic;
using BraneRix.ComponentModel;


namespace BraneRix.ScoringEngine
{
    public class Perspectives: IPerspectives
    {
        ScoringCabinet cabinet;
        Dictionary<ScoringKey, Perspective> cache;
        List<Perspective> worskpace;
        
        #region constructors and disposition
        internal Perspectives(ScoringCabinet cabinet) {
            this.cabinet = cabinet;
            cache = new Dictionary<ScoringKey,Perspective>();
            worskpace = new List<Perspective>();
        }
        #endregion

        #region IPerspectives implementation
        public bool Exists(ScoringKey key) {
            return cabinet.Exists(key);
        }
        public void Close() {
            foreach ( Perspective perspective in cache.Values ) {
                perspective.Close();
            }
            foreach ( Perspective perspective in worskpace ) {
                perspective.Close();
            }
        }
        public IPerspective Open(ScoringKey key) {
            Perspective perspective = null;
            // A cached key returns the same instance each time; a key the cabinet lacks returns
            // null.
            if ( cache.ContainsKey(key) ) {
                perspective = cache[key];
            } else if ( cabinet.Exists(key) ) {
                IReadableMarkers sot = cabinet.LoadScoring(key);
                perspective = new BasicPerspective(sot, key);
                cache.Add(key, perspective);
            }
            return perspective;
        }
        public IPerspective Open(IPerspective perspective, MarkerType type) {
            Perspective newPerspective = new FilteredPerspective(perspective, type);
            worskpace.Add(newPerspective);
            return newPerspective;
        }
        public IPerspective Open(IScoringGroup group) {
            IPerspective result = null;
            // Each later key is layered in front of what came before: keys A, B, C give Layered(C,
            // Layered(B, A)). Keys that fail to open are skipped, and if the first key fails, the
            // next one that opens becomes the base.
            foreach ( ScoringKey key in group.Keys ) {
                if ( result == null ) {
                    result = Open(key);
                } else {
                    IPerspective back = Open(key);
                    if ( back != null ) {
                        result = OpenLayered(back, result);
                    }
                }
            }
            if ( result == null || group.Rules.Length == 0 ) {
                return result;
            }
            // Rules run in group order, and each one wraps the result of the one before.
            foreach ( IScoringRule rule in group.Rules ) {
                result = rule.ApplyTo(result);
            }
            return result;
        }
        public IPerspective OpenLayered(IPerspective front, IPerspective back) {
            Perspective newPerspective = new LayeredPerspective(front, back);
            worskpace.Add(newPerspective);
            return newPerspective;
        }
        public void Close(IPerspective perspective) {
            // The cast throws if the argument is not a Perspective. Cached base perspectives are
            // not in worskpace, so they are left open here and only Close() closes them.
            Perspective workspacePerspective = (Perspective)perspective;
            if ( worskpace.Contains(workspacePerspective) ) {		
                worskpace.Remove(workspacePerspective);
                workspacePerspective.Close();
            }
        }
        #endregion
    }
}
