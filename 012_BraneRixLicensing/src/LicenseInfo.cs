/*
 * Holds a license's user name, company and reference strings, with copying and ordering. Empty
 * returns a new instance with all three set to string.Empty, and CompareTo orders by user name,
 * then company, then reference.
 */
using System;

namespace BraneRix.Licensing
{
	/// <summary>
	/// Describes a license.
	/// </summary>
	public class LicenseInfo : IComparable<LicenseInfo>
	{
		private string _userName;
		private string _company;
		private string _reference;

		#region Initialization

		public LicenseInfo( LicenseInfo src )
		{
			Init( src._userName, src._company, src._reference );
		}

		public LicenseInfo(string userName, string company, string reference)
		{
			Init( userName, company, reference );
		}

		public LicenseInfo(): this( string.Empty, string.Empty, string.Empty ) { }

		/// <summary>
		/// Returns a new object on each call, so a caller such as LicenseData can set its
		/// properties without affecting other Empty values.
		/// </summary>
		public static LicenseInfo Empty
		{
			get
			{
				return new LicenseInfo();
			}
		}

		private void Init(string userName, string company, string reference)
		{
			_userName = userName;
			_company = company;
			_reference = reference;
		}

		#endregion Initialization

		#region Access

		/// <summary>
		/// Gets or sets UserName.
		/// </summary>
		/// <value>UserName value.</value>
		public string UserName
		{
			get
			{
				return _userName;
			}
			set
			{
				_userName = value;
			}
		}
		/// <summary>
		/// Gets or sets Company.
		/// </summary>
		/// <value>Company value.</value>
		public string Company
		{
			get
			{
				return _company;
			}
			set
			{
				_company = value;
			}
		}
		/// <summary>
		/// Gets or sets Reference.
		/// </summary>
		/// <value>Reference value.</value>
		public string Reference
		{
			get
			{
				return _reference;
			}
			set
			{
				_reference = value;
			}
		}

		#endregion Acess

        #region IComparable<LicenseInfo> Members

        public int CompareTo(LicenseInfo other)
        {
            // Uses culture-sensitive string comparison; only the parameterless constructor
            // guarantees non-null fields, and a null field on this instance throws
            // NullReferenceException.
            int cmp = _userName.CompareTo( other._userName );

            if (cmp != 0)
                return cmp;

            cmp = _company.CompareTo( other._company );

            if (cmp != 0)
                return cmp;

            return _reference.CompareTo( other._reference );
        }

        #endregion
    }
}
