using System;
using System.Collections.Generic;
using ComponentModel = BraneRix.ComponentModel;

namespace BraneRix.UI.Forms.Settings
{
	/// <summary>
	/// Class contains alias information for every signal.
	/// </summary>
	public sealed class AliasingInfo
	{
        private ComponentModel.Alias _alias;
        /// <summary>
        /// Starts as an empty string, so Category is never null unless set to null.
        /// </summary>
        private string _category = string.Empty;

		/// <summary>
		/// Creates new AliasInfo instance.
		/// </summary>
		public AliasingInfo()
		{
		}

		/// <summary>
		/// Creates AliasInfo with pre-defined parameters. 
		/// </summary>
        public AliasingInfo(string category, ComponentModel.Alias alias)
		{
            _category = category;
            _alias = alias;
		}

		/// <summary>
		/// Gets or sets Alias instance.
		/// </summary>
		public ComponentModel.Alias Alias
		{
			get { return _alias; }
			set { _alias = value; }
		}

		/// <summary>
		/// Gets or sets alias category. 
		/// </summary>
		public string Category
		{
			get { return _category; }
			set { _category = value; }
		}
	}

	/// <summary>
	/// Class contains alias information for every MarkerKey.
	/// </summary>
	public class AliasMarkerInfo
	{
		private AliasingInfo _aliasInfo;
        /// <summary>
        /// One alias can apply to several marker keys. Null keys are never stored.
        /// </summary>
        private List<ComponentModel.MarkerKey> _markerKeys = new List<ComponentModel.MarkerKey>();

        /// <summary>
        /// Adds specified Marker key to the internal collection.
        /// </summary>
        /// <param name="key"><see cref="BraneRix.ComponentModel.MarkerKey"/></param>
        public void AddMarkerKey(ComponentModel.MarkerKey key)
        {
            if (key != null)
            {
                _markerKeys.Add(key);
            }
        }

        /// <summary>
        /// Gets the Marker key from the internal collection.
        /// </summary>
        public ComponentModel.MarkerKey MarkerKey
        {
            get
            {
                // Only the first key added is exposed; null when there are none.
                if (_markerKeys.Count > 0)
                {
                    return _markerKeys[0];
                }
                else
                {
                    return null;
                }
            }
        }

		/// <summary>
		/// Gets or sets <see cref="AliasingInfo"/> instance.
		/// </summary>
		public AliasingInfo AliasInfo
		{
			get { return _aliasInfo; }
			set { _aliasInfo = value; }
		}

		/// <summary>
		/// Applies changes for specified MarkerKey.
		/// </summary>
		public void ApplyChanges()
		{
            // Every collected key gets the same alias, including a null one. Nothing happens when
            // there are no keys or no AliasInfo.
            if (_markerKeys.Count > 0 && _aliasInfo != null)
            {
                foreach (ComponentModel.MarkerKey key in _markerKeys)
                {
                    key.MarkerAlias = _aliasInfo.Alias;
                }
            }
		}
	}

	/// <summary>
	/// Class contains alias information for every <see cref="BraneRix.ComponentModel.ISignal"/> instance.
	/// </summary>
	public sealed class AliasSignalInfo
	{
		private ComponentModel.ISignal _signal;
		private AliasingInfo _aliasInfo;

		/// <summary>
		/// Gets or sets signal.
		/// </summary>
		public ComponentModel.ISignal Signal
		{
			get { return _signal; }
			set { _signal = value; }
		}

		/// <summary>
		/// Gets or sets <see cref="AliasingInfo"/> instance.
		/// </summary>
		public AliasingInfo AliasInfo
		{
			get { return _aliasInfo; }
			set { _aliasInfo = value; }
		}

        /// <summary>
        /// Gets source type name.
        /// </summary>
        public string SourceTypeName
        {
            get
            {
                // Falls back in order: the chosen alias's source type, then the signal's own
                // alias, then the signal's type name. Example: no alias anywhere on an EEG-typed
                // signal gives "EEG". Both AliasInfo and Signal must be set.
                if (_aliasInfo.Alias == null)
                {
                    return _signal.Alias == null ? _signal.Type.ToString() : _signal.Alias.SourceType;
                }
                else
                {
                    return _aliasInfo.Alias.SourceType;
                }
            }
        }

		/// <summary>
		/// Gets new type name.
		/// </summary>
		public string NewTypeName
		{
			get
			{
				// An empty string means no new alias has been chosen.
				if (_aliasInfo.Alias == null)
				{
					return string.Empty;
				}
				else
				{
					return _aliasInfo.Alias.Type;
				}
			}
		}

		/// <summary>
		/// Gets signal label.
		/// </summary>
		public string Label
		{
			get
			{
				// Without a chosen alias, the signal's own label is shown.
				if (_aliasInfo.Alias == null)
				{
					return _signal.Label;
				}
				else
				{
					return _aliasInfo.Alias.Label;
				}
			}
		}

		/// <summary>
		/// Applies changes for specified signals.
		/// </summary>
		public void ApplyChanges()
		{
			if (_signal != null && _aliasInfo != null)
			{
				// A null Alias is assigned as is.
				_signal.Alias = _aliasInfo.Alias;
			}
		}
	}
}
