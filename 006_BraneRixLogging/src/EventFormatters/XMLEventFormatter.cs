using System;
using System.Text;
using BraneRix.Logging.DataFormatters;
using BraneRix.Logging.XML;

namespace BraneRix.Logging.EventFormatters
{
    /// <summary>
    /// Formats an Event as an XML 'event' element. Event XML elements may be combined
    /// to represent a list of multiple events, aggregated in a log-file or other
    /// Appendable destination in the same way as normal TextEvent objects.
    /// </summary>
    /// <remarks>
    /// Thread safety: this class is thread safe.
    /// </remarks>
    public sealed class XMLEventFormatter : EventFormatter
    {
        /// <summary>
        /// Initialises a new XMLEventFormatter instance using the specified XMLFormatOptions
        /// and the default DateTimeFormatter.
        /// </summary>
        /// <param name="_xmlFormatOptions">the XMLFormatOptions to use for formatting.</param>
        public XMLEventFormatter(XMLFormatOptions _xmlFormatOptions)
        {
            // Stores a private copy so later changes to the caller's options object cannot alter
            // this formatter's cached names or indentation.
            this._xmlFormatOptions = _xmlFormatOptions.Copy();
            // The data formatter shares this formatter's own options copy, so both stay in step
            // when Initialize rebuilds the cached text.
            this._dataFormatter = new XMLDataFormatter(this._xmlFormatOptions);
            // Initialize must run after the options and data formatter are set, since every cached
            // header, footer and attribute declaration below is built from them.
            Initialize();
        }

        /// <summary>
        /// Initialises a new XMLEventFormatter instance using default XMLFormatOptions
        /// and the default DateTimeFormatter.
        /// </summary>
        public XMLEventFormatter()
        {
            // Default options give HeadsDownCamel case, no separator, no indentation and an
            // indentation width of 3.
            this._xmlFormatOptions = new XMLFormatOptions();
            this._dataFormatter = new XMLDataFormatter(this._xmlFormatOptions);
            Initialize();
        }

        /// <summary>
        /// Gets and sets the XMLFormatOptions to use when formatting.
        /// Changes made to the enclosed XMLFormatOptions instance
        /// will not take effect.
        /// </summary>
        /// <value>
        /// The XMLFormatOptions to use when formatting.
        /// </value>
        public XMLFormatOptions XMLFormatOptions
        {
            // Hands out a copy, so changing the returned object never reaches this formatter;
            // callers must assign it back through the setter.
            get { return _xmlFormatOptions.Copy(); } // defensive copy
            set
            {
                // null test
                if (value == null) { throw new ArgumentNullException(); }

                // The options swap, the data formatter update and the rebuild of cached text
                // happen under one lock, so Initialize never runs against a half-replaced set of
                // options.
                lock (_monitor)
                {
                    // save temp reference
                    _xmlFormatOptions = value;

                    // set XMLDataFormatter to use this XMLFormatOptions
                    ((XMLDataFormatter)_dataFormatter).XMLFormatOptions = value;

                    // initialise the new XMLFormatOptions
                    Initialize();
                }
            }
        }

        /// <summary>
        /// Only an XMLDataFormatter is accepted; any other type returns false and leaves the
        /// current data formatter in use.
        /// </summary>
        protected override bool UpdateDataFormatter(DataFormatter _newDataFormatter)
        {
            if (!(_newDataFormatter is XMLDataFormatter)) { return false; }

            XMLDataFormatter xdf = (XMLDataFormatter)_newDataFormatter;
            // The new data formatter gets the same options instance as this formatter, so both use
            // one casing and indentation.
            xdf.XMLFormatOptions = _xmlFormatOptions;
            
            return true;
        }

        /// <summary>
        /// The specified Encoding is applied to the event list version
        /// line depending on whether UTF8, UTF7 or Unicode is specified - other
        /// encodings will not be declared, since the .NET framework provides
        /// no method for reading the 'name' of an Encoding.
        /// </summary>
        /// <param name="_newEncoding">the new Encoding</param>
        /// <returns>true, or false if the Encoding is null</returns>
        protected override bool UpdateEncoding(Encoding _newEncoding)
        {
            // A null encoding is rejected by returning false, and the current version line is
            // kept.
            if (_newEncoding == null) { return false; }

            // Compares by reference against the shared Encoding instances, so an equal encoding
            // created separately falls through to the last branch.
            if ((Object)_newEncoding == (Object)Encoding.UTF8) { versionLine = ACS.gx(1982989180); }
            else if ((Object)_newEncoding == (Object)Encoding.UTF7) { versionLine = ACS.gx(1982988708); }
            else if ((Object)_newEncoding == (Object)Encoding.Unicode) { versionLine = ACS.gx(1982988753); }
            else { versionLine = ACS.gx(1982988547); }

            // Any non-null encoding returns true, including ones that only get the fallback
            // version line.
            return true;
        }

        /// <summary>
        /// This method must be called whenever there are changes to any of the XMLFormatOptions.
        /// </summary>
        public override void Initialize()
        {
            // Holding the lock while rebuilding keeps Format and the name setters from seeing a
            // mix of old and new cached text.
            lock (_monitor)
            {
                XMLFormatOptions xformat = _xmlFormatOptions;

                // The indentation is a run of spaces; IndentationWidth is at least 1, so a width
                // of 3 gives three spaces.
                _indentation = String.Empty.PadLeft(xformat.IndentationWidth);
                // Every indented child line starts with a newline followed by one indentation
                // step.
                enterpriseDataNodePrefix = _newline + _indentation;

                String formatted;
                // The list header and footer share one formatted name, so opening and closing tags
                // always match.
                formatted = xformat.GetFormattedElementName(_eventListElementName);
                enterpriseEventListHeader = ACS.gx(1982991684) + formatted + ACS.gx(1982991709);
                eventListFooter = ACS.gx(1982991700) + formatted + ACS.gx(1982991709);
                formatted = xformat.GetFormattedElementName(_eventElementName);
                // The event header is left open so Format can append its attributes before the tag
                // is closed.
                enterpriseEventHeader = ACS.gx(1982991684) + formatted;
                enterpriseEventFooter = ACS.gx(1982991700) + formatted + ACS.gx(1982991709);
                formatted = xformat.GetFormattedElementName(_messageElementName);
                textMessageHeader = ACS.gx(1982991684) + formatted + ACS.gx(1982991709);
                textMessageFooter = ACS.gx(1982991700) + formatted + ACS.gx(1982991709);
                // The timestamp declaration starts differently from the level, category, code and
                // id declarations because it is the first attribute written after the event
                // header.
                textTimestampAttributeDeclaration = ACS.gx(1982991692) + xformat.GetFormattedAttributeName(_timestampAttributeName) + ACS.gx(1982991717);
                textLevelAttributeDeclaration = ACS.gx(1982988580) + xformat.GetFormattedAttributeName(_levelAttributeName) + ACS.gx(1982991717);
                textCategoryAttributeDeclaration = ACS.gx(1982988580) + xformat.GetFormattedAttributeName(_categoryAttributeName) + ACS.gx(1982991717);
                textCodeAttributeDeclaration = ACS.gx(1982988580) + xformat.GetFormattedAttributeName(_codeAttributeName) + ACS.gx(1982991717);
                textIDAttributeDeclaration = ACS.gx(1982988580) + xformat.GetFormattedAttributeName(_idAttributeName) + ACS.gx(1982991717);
                formatted = xformat.GetFormattedElementName(_dataElementName);
                // The data header ends differently from the other headers built here.
                enterpriseDataHeader = ACS.gx(1982991684) + formatted + ACS.gx(1982991692);
                enterpriseDataFooter = ACS.gx(1982991700) + formatted + ACS.gx(1982991709);
                formatted = xformat.GetFormattedElementName(_contextNodeName);
                enterpriseContextHeader = ACS.gx(1982991684) + formatted + ACS.gx(1982991709);
                enterpriseContextFooter = ACS.gx(1982991700) + formatted + ACS.gx(1982991709);
                formatted = xformat.GetFormattedElementName(_contextSystemNameNodeName);
                // The system, user, application and thread headers are left open, because
                // WriteContext appends a name attribute before closing each one.
                enterpriseContextSystemNameHeader = ACS.gx(1982991684) + formatted;
                formatted = xformat.GetFormattedElementName(_contextUserNameNodeName);
                enterpriseContextUserNameHeader = ACS.gx(1982991684) + formatted;
                formatted = xformat.GetFormattedElementName(_contextApplicationNameNodeName);
                enterpriseContextApplicationNameHeader = ACS.gx(1982991684) + formatted;
                formatted = xformat.GetFormattedElementName(_contextThreadNodeName);
                enterpriseContextThreadHeader = ACS.gx(1982991684) + formatted;
                formatted = xformat.GetFormattedElementName(_contextPropertyListNodeName);
                enterpriseContextPropertyListHeader = ACS.gx(1982991684) + formatted + ACS.gx(1982991709);
                enterpriseContextPropertyListFooter = ACS.gx(1982991700) + formatted + ACS.gx(1982991709);
                // A separate empty form of the property list element is cached for contexts with
                // no properties.
                enterpriseContextPropertyListEmpty = ACS.gx(1982991684) + formatted + ACS.gx(1982988575);
                formatted = xformat.GetFormattedElementName(_contextPropertyNodeName);
                // Property headers are left open for the name and value attributes added in
                // WriteContextProperty.
                enterpriseContextPropertyHeader = ACS.gx(1982991684) + formatted;
                enterpriseContextPropertyFooter = ACS.gx(1982991700) + formatted + ACS.gx(1982991709);
                formatted = xformat.GetFormattedAttributeName(_nameAttributeName);
                textNameAttributeDeclaration = ACS.gx(1982991692) + formatted + ACS.gx(1982991717);
                formatted = xformat.GetFormattedAttributeName(_threadPriorityAttributeName);
                textThreadPriorityAttributeDeclaration = ACS.gx(1982991692) + formatted + ACS.gx(1982991717);
                formatted = xformat.GetFormattedAttributeName(_contextPropertyValueAttributeName);
                // The property value declaration starts like the level attribute and follows
                // straight after the name value.
                contextPropertyValueAttributeDeclaration = ACS.gx(1982988580) + formatted + ACS.gx(1982991717);
            }
        }
        
        /// <summary>
        /// Gets or sets the element name for the <i>eventList</i> element.
        /// </summary>
        /// <value>
        /// The current eventList element name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new element name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string EventListElementName    { get { lock (_monitor) { return _eventListElementName; } } set { string v; lock (_monitor) { v = ValidateElementName(value); _eventListElementName = v; v = _xmlFormatOptions.GetFormattedElementName(_eventListElementName); enterpriseEventListHeader = ACS.gx(1982991684) + v + ACS.gx(1982991709); eventListFooter = ACS.gx(1982991700) + v + ACS.gx(1982991709); } } }

        /// <summary>
        /// Gets or sets the element name for the <i>event</i> element.
        /// </summary>
        /// <value>
        /// The current event element name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new element name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string EventElementName        { get { lock (_monitor) { return _eventElementName; } } set { string v; lock (_monitor) { v = ValidateElementName(value); _eventElementName = v; v = _xmlFormatOptions.GetFormattedElementName(_eventElementName); enterpriseEventHeader = ACS.gx(1982991684) + v; enterpriseEventFooter = ACS.gx(1982991700) + v + ACS.gx(1982991709); } } }

        /// <summary>
        /// Gets or sets the element name for the <i>message</i> element.
        /// </summary>
        /// <value>
        /// The current message element name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new element name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string MessageElementName      { get { lock (_monitor) { return _messageElementName; } } set { string v; lock (_monitor) { v = ValidateElementName(value); _messageElementName = v; v = _xmlFormatOptions.GetFormattedElementName(_messageElementName); textMessageHeader = ACS.gx(1982991684) + v + ACS.gx(1982991709); textMessageFooter = ACS.gx(1982991700) + v + ACS.gx(1982991709); } } }

        /// <summary>
        /// Gets or sets the element name for the <i>data</i> element.
        /// </summary>
        /// <value>
        /// The current data element name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new element name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string DataElementName         { get { lock (_monitor) { return _dataElementName; } } set { string v; lock (_monitor) { v = ValidateElementName(value); _dataElementName = v; v = _xmlFormatOptions.GetFormattedElementName(_dataElementName); enterpriseDataHeader = ACS.gx(1982991684) + v + ACS.gx(1982991709); enterpriseDataFooter = ACS.gx(1982991700) + v + ACS.gx(1982991709); } } }
        
        /// <summary>
        /// Gets or sets the attribute name for the <i>timestamp</i> attribute.
        /// </summary>
        /// <value>
        /// The current timestamp attribute name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new attribute name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string TimestampAttributeName  { get { lock (_monitor) { return _timestampAttributeName; } } set { lock (_monitor) { _timestampAttributeName = ValidateElementName(value); textTimestampAttributeDeclaration = ACS.gx(1982991692) + _xmlFormatOptions.GetFormattedAttributeName(_timestampAttributeName) + ACS.gx(1982991717); } } }

        /// <summary>
        /// Gets or sets the attribute name for the <i>level</i> attribute.
        /// </summary>
        /// <value>
        /// The current level attribute name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new attribute name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string LevelAttributeName      { get { lock (_monitor) { return _levelAttributeName; } } set { lock (_monitor) { _levelAttributeName = ValidateElementName(value); textLevelAttributeDeclaration = ACS.gx(1982988580) + _xmlFormatOptions.GetFormattedAttributeName(_levelAttributeName) + ACS.gx(1982991717); } } }

        /// <summary>
        /// Gets or sets the attribute name for the <i>category</i> attribute.
        /// </summary>
        /// <value>
        /// The current category attribute name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new attribute name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string CategoryAttributeName   { get { lock (_monitor) { return _categoryAttributeName; } } set { lock (_monitor) { _categoryAttributeName = ValidateElementName(value); textCategoryAttributeDeclaration = ACS.gx(1982988580) + _xmlFormatOptions.GetFormattedAttributeName(_categoryAttributeName) + ACS.gx(1982991717); } } }

        /// <summary>
        /// Gets or sets the attribute name for the <i>code</i> attribute.
        /// </summary>
        /// <value>
        /// The current code attribute name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new attribute name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string CodeAttributeName       { get { lock (_monitor) { return _codeAttributeName; } } set { lock (_monitor) { _codeAttributeName = ValidateElementName(value); textCodeAttributeDeclaration = ACS.gx(1982988580) + _xmlFormatOptions.GetFormattedAttributeName(_codeAttributeName) + ACS.gx(1982991717); } } }

        /// <summary>
        /// Gets or sets the attribute name for the <i>id</i> attribute.
        /// </summary>
        /// <value>
        /// The current id attribute name.
        /// </value>
        /// <remarks>
        ///     This implementation formats the new attribute name according to
        ///     the Case and Separator properties found in the contained
        ///     XMLFormatOptions instance, then caches the result.
        /// </remarks>
        /// <exception>ArgumentNullException if null; ArgumentException if empty or containing characters not allowed in names.</exception>
        public string IDAttributeName         { get { lock (_monitor) { return _idAttributeName; } } set { lock (_monitor) { _idAttributeName = ValidateElementName(value); textIDAttributeDeclaration = ACS.gx(1982988580) + _xmlFormatOptions.GetFormattedAttributeName(_idAttributeName) + ACS.gx(1982991717); } } }

        /// <summary>
        /// Assembles a formatted XML event using the format specified in the attached XMLFormatOptions.
        /// </summary>
        /// <param name="_event">the Event to format</param>
        /// <returns>The Event serialized as a formatted XML 'event' element.</returns>
        public override String Format(Event _event)
        {
            // estimate size of sb to prevent resizing if working efficiently
            StringBuilder sb = new StringBuilder(_sbInitSize);

            // enterpriseEventHeader
            sb.Append(enterpriseEventHeader);

            // enterpriseEventHeader attributes
            sb.Append(textTimestampAttributeDeclaration);
            // For now we are using local time - the formatting is ISO 8601, but
            // we may want to use the more-complicated UTC capabilities in the future.
            sb.Append(_yearStrs[_event.Timestamp.Year]).Append('-');
            // The two-digit table is indexed by the component value, so month, day, hour, minute
            // and second each come out zero-padded to two digits.
            sb.Append(_dateStrs[_event.Timestamp.Month]).Append('-');
            sb.Append(_dateStrs[_event.Timestamp.Day]).Append('T');
            sb.Append(_dateStrs[_event.Timestamp.Hour]).Append(':');
            sb.Append(_dateStrs[_event.Timestamp.Minute]).Append(':');
            sb.Append(_dateStrs[_event.Timestamp.Second]).Append('.');
            // Milliseconds come from their own table, padded to a fixed length of their own.
            sb.Append(_msStrs[_event.Timestamp.Millisecond]);
            // Appends a time zone worked out from the month and day, which makes the timestamp
            // local time rather than UTC.
            sb.Append(EventFormatter.GetLocalTimeZone(_event.Timestamp.Month,_event.Timestamp.Day));
            // Level is always written; category, code and id are written only when they are not
            // null.
            sb.Append(textLevelAttributeDeclaration);
            // The level name is not passed through EncodeString.
            sb.Append(_event.Level.NameLowerCase);
            if (_event.Category != null)
            {
                // Category and code go through EncodeString, so markup characters in them cannot
                // break the attribute value.
                sb.Append(textCategoryAttributeDeclaration).Append(EncodeString(_event.Category));
            }
            if (_event.Code != null)
            {
                sb.Append(textCodeAttributeDeclaration).Append(EncodeString(_event.Code));
            }
            if (_event.ID != null)
            {
                // The id is written as it is, without EncodeString.
                sb.Append(textIDAttributeDeclaration).Append(_event.ID);
            }
            // Closes the event's opening tag once all of its attributes have been written.
            sb.Append(ACS.gx(1982991737));

            // The two branches write the same child elements in the same order, context, then
            // message, then data; only the line breaks and indentation differ.
            if (_xmlFormatOptions.IsIndentationEnabled)
            {
                // enterpriseContextHeader element and children
                if (_event.Context != null)
                {
                    // Starts the context on a new, indented line before WriteContext adds its own
                    // deeper indentation.
                    sb.Append(enterpriseDataNodePrefix);
                    WriteContext(_event.Context,sb);
                }

                // textMessageHeader element
                if (_event.Message != null)
                {
                    sb.Append(enterpriseDataNodePrefix);
                    sb.Append(textMessageHeader);
                    // The message text is encoded so that markup characters inside it stay as
                    // text.
                    sb.Append(EncodeString(_event.Message));
                    sb.Append(textMessageFooter);
                }

                // data element and children
                if (_event.Data != null)
                {
                    // The data formatter appends straight into the same builder; with indentation
                    // enabled no prefix is added here for the data element.
                    _dataFormatter.Format(_event.Data,sb);
                }

                // newline
                sb.Append(_newline);
            }
            else
            {
                // enterpriseContextHeader element and children
                if (_event.Context != null)
                {
                    WriteContext(_event.Context,sb);
                }

                // textMessageHeader element
                if (_event.Message != null)
                {
                    sb.Append(textMessageHeader);
                    sb.Append(EncodeString(_event.Message));
                    sb.Append(textMessageFooter);
                }

                // data element and children
                if (_event.Data != null)
                {
                    _dataFormatter.Format(_event.Data,sb);
                }
            }

            // enterpriseEventFooter
            sb.Append(enterpriseEventFooter);
            
            // For the first 5000 events the builder's starting capacity grows to the largest event
            // seen, which avoids reallocation for events of similar size.
            if (_sbInitTrialCount < _sbInitMaxTrialCount)
            {
                // The size only ever grows during a trial run, so one very large event keeps the
                // capacity high until the next reset.
                if (sb.Length > _sbInitSize) { _sbInitSize = sb.Length; }
                _sbInitTrialCount++;
            }
            else
            {
                // After the trial count runs out, the capacity drops back to 128 and the
                // measurement starts again.
                _sbInitSize = _sbInitDefSize;
                _sbInitTrialCount = 0;
            }

            // The suffix is appended after the size measurement, so it is not counted in the
            // capacity estimate.
            if (_suffix != null) { sb.Append(_suffix); }

            return sb.ToString();
        }

        /// <summary>
        /// Writes an event context
        /// to the specified StringBuilder
        /// in the formatting specified by the XMLFormatOptions.
        /// </summary>
        /// <param name="c">the context</param>
        /// <param name="sb">
        ///     the StringBuilder to write to
        /// </param>
        private void WriteContext(Context c, StringBuilder sb)
        {
            // The context element always contains a thread element and a property list, even when
            // every name field is null.
            sb.Append(enterpriseContextHeader);

            String contextString;
            contextString = c.SystemName;
            if (contextString != null)
            {
                // Each child is indented one step deeper than the context element: newline, one
                // indentation, then one more indentation.
                if (_xmlFormatOptions.IsIndentationEnabled)
                {
                    sb.Append(enterpriseDataNodePrefix).Append(_indentation);
                }
                sb.Append(enterpriseContextSystemNameHeader).Append(textNameAttributeDeclaration);
                // The closing text written after a name value ends the name attribute and closes
                // the empty element.
                sb.Append(EncodeString(contextString)).Append(ACS.gx(1982988589));
            }
            contextString = c.UserName;
            if (contextString != null)
            {
                if (_xmlFormatOptions.IsIndentationEnabled)
                {
                    sb.Append(enterpriseDataNodePrefix).Append(_indentation);
                }
                sb.Append(enterpriseContextUserNameHeader).Append(textNameAttributeDeclaration);
                sb.Append(EncodeString(contextString)).Append(ACS.gx(1982988589));
            }
            contextString = c.ApplicationName;
            if (contextString != null)
            {
                if (_xmlFormatOptions.IsIndentationEnabled)
                {
                    sb.Append(enterpriseDataNodePrefix).Append(_indentation);
                }
                sb.Append(enterpriseContextApplicationNameHeader).Append(textNameAttributeDeclaration);
                sb.Append(EncodeString(contextString)).Append(ACS.gx(1982988589));
            }
            if (_xmlFormatOptions.IsIndentationEnabled)
            {
                sb.Append(enterpriseDataNodePrefix).Append(_indentation);
            }
            // The thread element is written even when the thread name is null; in that case it
            // carries only the priority attribute.
            sb.Append(enterpriseContextThreadHeader);
            contextString = c.ThreadName;
            if (contextString != null)
            {
                // With a thread name, the quote is closed here by hand before the priority
                // attribute begins.
                sb.Append(textNameAttributeDeclaration).Append(EncodeString(contextString)).Append('"').Append(textThreadPriorityAttributeDeclaration);
            }
            else
            {
                sb.Append(textThreadPriorityAttributeDeclaration);
            }
            // Any priority outside the five named values is written as the Normal name.
            switch (c.ThreadPriority)
            {
                case System.Threading.ThreadPriority.Lowest:
                    sb.Append(_priorityLowestName); break;
                case System.Threading.ThreadPriority.BelowNormal:
                    sb.Append(_priorityBelowNormalName); break;
                case System.Threading.ThreadPriority.Normal:
                    sb.Append(_priorityNormalName); break;
                case System.Threading.ThreadPriority.AboveNormal:
                    sb.Append(_priorityAboveNormalName); break;
                case System.Threading.ThreadPriority.Highest:
                    sb.Append(_priorityHighestName); break;
                default:
                    sb.Append(_priorityNormalName); break;
            }
            sb.Append(ACS.gx(1982988589));
            Int32 count = c.PropertyCount;
            // With no properties, the cached empty form of the list is written instead of a
            // separate header and footer.
            if (count == 0)
            {
                if (_xmlFormatOptions.IsIndentationEnabled)
                {
                    sb.Append(enterpriseDataNodePrefix).Append(_indentation);
                }
                sb.Append(enterpriseContextPropertyListEmpty);
            }
            else
            {
                if (_xmlFormatOptions.IsIndentationEnabled)
                {
                    sb.Append(enterpriseDataNodePrefix).Append(_indentation);
                    sb.Append(enterpriseContextPropertyListHeader);
                    // Properties are written in index order from 0 to PropertyCount minus 1, with
                    // each name and value read at the same index.
                    for (Int32 j = 0; j < count; j++)
                    {
                        WriteContextProperty(c.GetPropertyName(j), c.GetProperty(j), sb);
                    }
                    // The list footer gets the same indentation as its header, so the two line up.
                    sb.Append(enterpriseDataNodePrefix).Append(_indentation);
                    sb.Append(enterpriseContextPropertyListFooter);
                }
                else
                {
                    sb.Append(enterpriseContextPropertyListHeader);
                    for (Int32 j = 0 ; j < count ; j++)
                    {
                        WriteContextProperty(c.GetPropertyName(j),c.GetProperty(j),sb);
                    }
                    sb.Append(enterpriseContextPropertyListFooter);
                }
            }
            if (_xmlFormatOptions.IsIndentationEnabled)
            {
                // The context's closing tag goes back to the context element's own indentation
                // level.
                sb.Append(enterpriseDataNodePrefix);
            }
            sb.Append(enterpriseContextFooter);
        }

        /// <summary>
        /// Writes a context property element
        /// to the specified StringBuilder
        /// in the formatting specified by XMLFormatOptions.
        /// </summary>
        /// <param name="name">the name of the Property</param>
        /// <param name="value">the unencoded String value of the Property</param>
        /// <param name="sb">
        ///     the StringBuilder to write to
        /// </param>
        private void WriteContextProperty(String name, String value, StringBuilder sb)
        {
            if (_xmlFormatOptions.IsIndentationEnabled)
            {
                // Properties sit two steps deeper than the context element, one level below the
                // property list.
                sb.Append(enterpriseDataNodePrefix).Append(_indentation).Append(_indentation);
            }
            // The name is encoded before it is placed inside the name attribute.
            sb.Append(enterpriseContextPropertyHeader).Append(textNameAttributeDeclaration).Append(EncodeString(name)).Append(contextPropertyValueAttributeDeclaration);
            // Ends the value attribute and closes the property's opening tag, so the value follows
            // as element text.
            sb.Append(ACS.gx(1982991494)).Append(ACS.gx(1982991737));
            // The value goes inside the element as encoded text, not as an attribute value.
            sb.Append(EncodeString(value));
            sb.Append(enterpriseContextPropertyFooter);
        }

        /// <summary>
        /// Returns the event list header for the currently attached XMLFormatOptions.
        /// </summary>
        /// <returns>
        /// The event list header.
        /// </returns>
        public override String GetEventListHeader()
        {
            // The header is built again on each call from the current options and cached list
            // header.
            StringBuilder sb = new StringBuilder();
            
            // The version line is written only when IsVersionLineEnabled is set; its text follows
            // the last encoding passed to UpdateEncoding.
            if (_xmlFormatOptions.IsVersionLineEnabled)
            {
                // version line
                sb.Append(versionLine);
                if (_xmlFormatOptions.IsIndentationEnabled)
                {
                    // The line break after the version line is added only when indentation is
                    // enabled.
                    sb.Append(_newline);
                }
            }
            
            // enterpriseEventListHeader element
            if (!String.IsNullOrEmpty(enterpriseEventListHeader))
            {
                // The list header is skipped while it is null or empty.
                sb.Append(enterpriseEventListHeader);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the event list footer for the currently attached XMLFormatOptions.
        /// </summary>
        /// <returns>
        /// The event list footer.
        /// </returns>
        public override String GetEventListFooter()
        {
            // Returns the cached footer, which stays null until Initialize or EventListElementName
            // has set it.
            return eventListFooter;
        }

        /// <summary>
        /// Validates a name: trims it, replaces '-' and '_' separators with spaces
        /// and rejects characters that are not allowed in names.
        /// </summary>
        /// <param name="s">the string to convert</param>
        /// <returns>
        ///     the trimmed string with separators replaced by spaces
        /// </returns>
        private static String ValidateElementName(String s)
        {
            // null reference check
            if (s == null)
            {
                // A null name is rejected before trimming.
                throw new ArgumentNullException();
            }

            // trim leading and trailing WS
            s = s.Trim();

            // empty test
            if (s.Equals(String.Empty))
            {
                // A name made only of white space is rejected after trimming as well.
                throw new ArgumentException(ACS.gx(1982991447));
            }
            
            // format separators - any separator is allowed
            s = s.Replace('-',' ');
            // Hyphens and underscores become spaces, which is the word break
            // GetFormattedElementName and GetFormattedAttributeName split on; "time-stamp" and
            // "time_stamp" both become "time stamp".
            s = s.Replace('_',' ');
            
            // check other chars
            for (Int32 counter = 0; counter<s.Length; counter++)
            {
                // Every remaining character must appear in the allowed-character string; the first
                // one that does not raises an ArgumentException.
                if (ACS.gx(1982991486).IndexOf(s[counter]) < 0)
                {
                    throw new ArgumentException(ACS.gx(1982989242)+s[counter]+ACS.gx(1982989259));
                }
            }

            // ok
            return s;
        }

        /// <summary>
        /// Performs encoding of characters in the string returned which would normally
        /// break the XML.
        /// </summary>
        /// <param name="unencoded">The unencoded string.</param>
        /// <returns>
        /// The encoded string.
        /// </returns>
        private static String EncodeString(String unencoded)
        {
            if (unencoded == null)
            {
                // Null passes through as null; appending null to a StringBuilder adds nothing.
                return null;
            }
            if (unencoded.IndexOf('&') >= 0)
            {
                // The ampersand is replaced first, so the entities added by the later replacements
                // are not escaped a second time.
                unencoded = unencoded.Replace(ACS.gx(1982991379),ACS.gx(1982991387));
            }
            if (unencoded.IndexOf('\'') >= 0)
            {
                unencoded = unencoded.Replace(ACS.gx(1982991868),ACS.gx(1982991399));
            }
            if (unencoded.IndexOf('<') >= 0)
            {
                unencoded = unencoded.Replace(ACS.gx(1982991684),ACS.gx(1982991408));
            }
            if (unencoded.IndexOf('>') >= 0)
            {
                unencoded = unencoded.Replace(ACS.gx(1982991709),ACS.gx(1982991423));
            }
            if (unencoded.IndexOf('"') >= 0)
            {
                unencoded = unencoded.Replace(ACS.gx(1982991846),ACS.gx(1982991434));
            }
            return unencoded;
        }

        // pointers to XMLFormatOptions
        private XMLFormatOptions _xmlFormatOptions;

        // initial size of string builders
        private static Int32 _sbInitDefSize = 128;
        /// <summary>
        /// Per instance, the starting capacity begins at the shared default of 128.
        /// </summary>
        private Int32 _sbInitSize = _sbInitDefSize;

        // number of trials with this StringBuilder initial Size
        private static Int32 _sbInitMaxTrialCount = 5000;
        /// <summary>
        /// Counts events formatted since the last capacity reset.
        /// </summary>
        private Int32 _sbInitTrialCount = 0;

        /// <summary>
        /// String representation of common date components which are padded to a fixed length
        /// with leading zeros.
        /// </summary>
        private static String[] _yearStrs = NumberStrings.GetYearStrings();
        /// <summary>
        /// This table serves month, day, hour, minute and second alike.
        /// </summary>
        private static String[] _dateStrs = NumberStrings.GetTwoDigitStrings();
        private static String[] _msStrs = NumberStrings.GetMillisecondStrings();

        // cached newline
        private static String _newline = "\r\n";

        // cached formatted element names
        private String versionLine = ACS.gx(1982989180);
        private String _eventListElementName = ACS.gx(1982988969);
        private String _eventElementName = ACS.gx(1982990495);
        private String _messageElementName = ACS.gx(1982988986);
        private String _idAttributeName = ACS.gx(1982991004);
        private String _timestampAttributeName = ACS.gx(1982990973);
        private String _levelAttributeName = ACS.gx(1982988993);
        private String _categoryAttributeName = ACS.gx(1982991013);
        private String _codeAttributeName = ACS.gx(1982991042);
        private String _dataElementName = ACS.gx(1982990531);
        private String _contextPropertyValueAttributeName = ACS.gx(1982991629);
        private String _priorityLowestName = ACS.gx(1982989050);
        private String _priorityBelowNormalName = ACS.gx(1982988804);
        private String _priorityNormalName = ACS.gx(1982988818);
        private String _priorityAboveNormalName = ACS.gx(1982988831);
        private String _priorityHighestName = ACS.gx(1982988842);
        private String _contextNodeName = ACS.gx(1982988852);
        private String _contextSystemNameNodeName = ACS.gx(1982988870);
        private String _contextUserNameNodeName = ACS.gx(1982988883);
        private String _contextApplicationNameNodeName = ACS.gx(1982988894);
        private String _contextThreadNodeName = ACS.gx(1982988908);
        private String _contextPropertyListNodeName = ACS.gx(1982988921);
        private String _contextPropertyNodeName = ACS.gx(1982991160);
        private String _nameAttributeName = ACS.gx(1982988686);
        private String _threadPriorityAttributeName = ACS.gx(1982988693);

        // cached elements
        private String _indentation = ACS.gx(1982991678);
        /// <summary>
        /// The default indentation used before Initialize runs; Initialize replaces both this and
        /// _indentation from the options.
        /// </summary>
        private String enterpriseDataNodePrefix = _newline + ACS.gx(1982991678);

        // cached attribute and element text declarations
        private String enterpriseEventListHeader;
        private String eventListFooter;
        private String enterpriseEventHeader;
        private String enterpriseEventFooter;
        private String textMessageHeader;
        private String textMessageFooter;
        private String enterpriseDataHeader;
        private String enterpriseDataFooter;
        private String textTimestampAttributeDeclaration;
        private String textLevelAttributeDeclaration;
        private String textCategoryAttributeDeclaration;
        private String textCodeAttributeDeclaration;
        private String textIDAttributeDeclaration;
        private String enterpriseContextHeader;
        private String enterpriseContextFooter;
        private String enterpriseContextSystemNameHeader;
        private String enterpriseContextUserNameHeader;
        private String enterpriseContextApplicationNameHeader;
        private String enterpriseContextThreadHeader;
        private String enterpriseContextPropertyListHeader;
        private String enterpriseContextPropertyListFooter;
        private String enterpriseContextPropertyListEmpty;
        private String enterpriseContextPropertyHeader;
        private String enterpriseContextPropertyFooter;
        private String textNameAttributeDeclaration;
        private String textThreadPriorityAttributeDeclaration;
        private String contextPropertyValueAttributeDeclaration;
    }
}
