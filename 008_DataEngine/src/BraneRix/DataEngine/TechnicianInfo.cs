namespace BraneRix.DataEngine
{
    using System;
    using BraneRix.ComponentModel;

    /// <summary>
    /// Holds the name of the technician and the notes.
    /// </summary>
    public class TechnicianInfo : ITechnicianInfo
    {
        string technicianName = string.Empty;
        string notes = string.Empty;

        //===============================================================
        //
        // Construction
        // 
        //===============================================================

        public TechnicianInfo()
        {
            technicianName = string.Empty;
            notes = string.Empty;
        }

        public TechnicianInfo(TechnicianInfo other)
        {
            // Copies the name through FullName, which returns the same field, so the copy is
            // identical.
            this.technicianName = other.FullName;
            this.notes = other.notes;
        }

        //===============================================================
        //
        // Functions
        // 
        //===============================================================

        /// <summary>
        /// Returns or sets the full name of the technician
        /// </summary>
        public string FullName
        {
            get { return technicianName; }
            set { technicianName = value; }
        }

        /// <summary>
        /// Returns or sets the notes
        /// </summary>
        public string Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        public ITechnicianInfo Clone()
        {
            return new TechnicianInfo( this );
        }
        /// <summary>
        /// Saves the information contained in the instance to the database
        /// </summary>
        /// <param name="data"></param>
        public void Save( IData data )
        {
            // Name and notes are stored under the "TechnicianProperties" group. Load reads back
            // the same keys.
            Properties props = new Properties( "TechnicianProperties" );
            props.Add( "Name", FieldType.String, technicianName );
            props.Add( "Notes", FieldType.String, notes );
            props.Save( data );
        }

        /// <summary>
        /// Loads the information stored in the data into the instance.
        /// </summary>
        /// <param name="data"></param>
        public void Load( IData data )
        {
            // Keys that are missing leave the current values in place, so a partly written file
            // keeps the defaults.
            Properties props = Properties.Load( data, "TechnicianProperties" );
            if ( props.ValueExists( "Name", FieldType.String ) ) { technicianName = (string)props["Name"]; }
            if ( props.ValueExists( "Notes", FieldType.String ) ) { notes = (string)props["Notes"]; }
        }
    }
}
