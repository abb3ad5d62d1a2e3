using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Data.Common;
using System.Xml.Serialization;

namespace Telerik.SalesDashboard.DAL
{
	/// <summary>
	/// Plain entity mapped by the persistence library. Every property is virtual so the library can
	/// substitute a derived type that intercepts reads and writes to track loading and changes;
	/// making a property non-virtual or sealing the class would stop that tracking.
	/// </summary>
	public class Employee
	{
		/// <summary>
		/// Set by the loading code, not generated here; a new instance starts at zero until a value
		/// is assigned.
		/// </summary>
		private int _employeeID;
		
		private string _lastName;
		
		private string _firstName;
		
		private string _title;
		
		private string _titleOfCourtesy;
		
		/// <summary>
		/// Nullable so a missing birth date stays null instead of becoming DateTime.MinValue.
		/// </summary>
		private System.Nullable<System.DateTime> _birthDate;
		
		private System.Nullable<System.DateTime> _hireDate;
		
		private string _address;
		
		private string _city;
		
		private string _region;
		
		private string _postalCode;
		
		private string _country;
		
		private string _homePhone;
		
		private string _extension;
		
		/// <summary>
		/// The getter hands out the stored array itself, so changing its bytes in place alters this
		/// entity without going through the setter.
		/// </summary>
		private byte[] _photo;
		
		private string _notes;
		
		/// <summary>
		/// Holds the EmployeeID of another employee as a plain number, not an object reference;
		/// null means no manager is recorded.
		/// </summary>
		private System.Nullable<int> _reportsTo;
		
		/// <summary>
		/// Kept separately from Photo; nothing here keeps the two consistent, so either may be set
		/// while the other is null.
		/// </summary>
		private string _photoPath;
		
		/// <summary>
		/// Gets or sets the EmployeeID value.
		/// </summary>
		public virtual int EmployeeID
		{
			get
			{
				return this._employeeID;
			}
			// Stores any value as given, including null or empty strings; no trimming, length
			// limit or validation happens in this class.
			set
			{
				this._employeeID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the LastName value.
		/// </summary>
		public virtual string LastName
		{
			get
			{
				return this._lastName;
			}
			set
			{
				this._lastName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the FirstName value.
		/// </summary>
		public virtual string FirstName
		{
			get
			{
				return this._firstName;
			}
			set
			{
				this._firstName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Title value.
		/// </summary>
		public virtual string Title
		{
			get
			{
				return this._title;
			}
			set
			{
				this._title = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the TitleOfCourtesy value.
		/// </summary>
		public virtual string TitleOfCourtesy
		{
			get
			{
				return this._titleOfCourtesy;
			}
			set
			{
				this._titleOfCourtesy = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the BirthDate value.
		/// </summary>
		public virtual System.Nullable<System.DateTime> BirthDate
		{
			get
			{
				return this._birthDate;
			}
			set
			{
				this._birthDate = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the HireDate value.
		/// </summary>
		public virtual System.Nullable<System.DateTime> HireDate
		{
			get
			{
				return this._hireDate;
			}
			set
			{
				this._hireDate = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Address value.
		/// </summary>
		public virtual string Address
		{
			get
			{
				return this._address;
			}
			set
			{
				this._address = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the City value.
		/// </summary>
		public virtual string City
		{
			get
			{
				return this._city;
			}
			set
			{
				this._city = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Region value.
		/// </summary>
		public virtual string Region
		{
			get
			{
				return this._region;
			}
			set
			{
				this._region = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the PostalCode value.
		/// </summary>
		public virtual string PostalCode
		{
			get
			{
				return this._postalCode;
			}
			set
			{
				this._postalCode = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Country value.
		/// </summary>
		public virtual string Country
		{
			get
			{
				return this._country;
			}
			set
			{
				this._country = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the HomePhone value.
		/// </summary>
		public virtual string HomePhone
		{
			get
			{
				return this._homePhone;
			}
			set
			{
				this._homePhone = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Extension value.
		/// </summary>
		public virtual string Extension
		{
			get
			{
				return this._extension;
			}
			set
			{
				this._extension = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Photo value.
		/// </summary>
		public virtual byte[] Photo
		{
			get
			{
				return this._photo;
			}
			set
			{
				this._photo = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Notes value.
		/// </summary>
		public virtual string Notes
		{
			get
			{
				return this._notes;
			}
			set
			{
				this._notes = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ReportsTo value.
		/// </summary>
		public virtual System.Nullable<int> ReportsTo
		{
			get
			{
				return this._reportsTo;
			}
			set
			{
				this._reportsTo = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the PhotoPath value.
		/// </summary>
		public virtual string PhotoPath
		{
			get
			{
				return this._photoPath;
			}
			set
			{
				this._photoPath = value;
			}
		}
	}
}
