/*
 * Keeps an ordered list of video renderers and tracks which one is active, with mouse-down events
 * from the renderers deciding the choice. CreateNew and Add both subscribe each renderer to that
 * event; Add may also make its renderer active. The active renderer is marked Selected and gets
 * full volume, and the one it replaces is deselected and muted. The async setters apply a mode or
 * a sync time to each listed renderer in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lorvitor.ComponentModel;

namespace BraneRix.VideoPlayer
{
    public class VideoRenderers : IEnumerable<IVideoRenderer>, IDisposable
    {
        private readonly List<IVideoRenderer> _videoRenderers = new List<IVideoRenderer>();

        internal PlaybackVideoRenderer CreateNew()
        {
            // The count is read before the add, so with two renderers already listed the new one
            // receives 2.
            var newVideoRenderer = new PlaybackVideoRenderer(_videoRenderers.Count);
            _videoRenderers.Add(newVideoRenderer as IVideoRenderer);
            // The pane has no grabber yet, so it is made active by a later Add or by a click.
            newVideoRenderer.OnVideoMouseDown += renderer_OnMouseDown;
            return newVideoRenderer;
        }

        public void Add(IVideoRenderer renderer)
        {
            // Duplicates are not subscribed twice; one listed by CreateNew becomes active if none is.
            if (_videoRenderers.Contains(renderer))
            {
                // This covers one that CreateNew listed and left inactive.
                if (_activeRenderer == null)
                {
                    SetActiveRenderer(renderer);
                }
                return;
            }
            _videoRenderers.Add(renderer);
            renderer.OnVideoMouseDown += renderer_OnMouseDown;
            if (_activeRenderer == null)
            {
                SetActiveRenderer(renderer);
            }
        }

        public bool Remove(IVideoRenderer renderer)
        {
            if (_activeRenderer == renderer)
            {
                // No replacement is chosen here; the next click, or an Add while none is active,
                // sets one.
                _activeRenderer = null;
            }
            renderer.OnVideoMouseDown -= renderer_OnMouseDown;
            return _videoRenderers.Remove(renderer);
        }

        public void Remove(int channelNumber)
        {
            // Renderers without a Channel are skipped, and only the first match is removed; no
            // match does nothing.
            var renderer = _videoRenderers.FirstOrDefault(r => r.Channel != null && r.Channel.ChannelNumber == channelNumber);
            if (renderer != null)
            {
                Remove(renderer);
            }
        }

        public void Clear()
        {
            // Iterates over a copy, since Remove shrinks the list during the loop.
            foreach (var renderer in _videoRenderers.ToArray())
            {
                Remove(renderer);
            }
        }

        public IVideoRenderer[] Items => _videoRenderers.ToArray();

        public IVideoRenderer Active => _activeRenderer;

        private IVideoRenderer _activeRenderer;
        
        public async Task SetRenderingModeAsync(RenderingMode mode)
        {
            // Each renderer is awaited before the next starts, and the copied list keeps changes
            // made during an await from breaking the loop.
            foreach (var renderer in _videoRenderers.ToArray())
            {
                await renderer.SetRenderingModeAsync(mode);
            }
        }

        public async Task SetSyncTimeAsync(DateTime time)
        {
            foreach (var renderer in _videoRenderers.ToArray())
            {
                await renderer.SetSyncTimeAsync(time);
            }
        }        

        private void renderer_OnMouseDown(object sender, EventArgs e)
        {
            // Senders that are not renderers are ignored.
            if (sender is IVideoRenderer)
            {
                SetActiveRenderer(sender as IVideoRenderer);
            }
        }

        private void SetActiveRenderer(IVideoRenderer videoRenderer)
        {
            if (videoRenderer == null || videoRenderer == _activeRenderer)
                return;

            if (_activeRenderer != null)
            {
                _activeRenderer.Selected = false;
                // Deselects and mutes the previous renderer so the new one alone gets the full
                // volume set here.
                _activeRenderer.AudioVolume = 0;
            }

            _activeRenderer = videoRenderer;
            _activeRenderer.Selected = true;
            _activeRenderer.AudioVolume = UInt16.MaxValue;

        }
        public IEnumerator<IVideoRenderer> GetEnumerator()
        {
            // Enumerates the live list, so adding or removing during a foreach throws.
            return _videoRenderers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _videoRenderers.GetEnumerator();
        }

        public void Dispose()
        {
            foreach (var r in _videoRenderers)
            {
                r.OnVideoMouseDown -= renderer_OnMouseDown;
                r?.Dispose();
            }
        }

        public override string ToString()
        {
            // List's ToString gives its type name, not the renderers.
            return _videoRenderers.ToString();
        }
    }
}
