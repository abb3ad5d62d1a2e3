using System.Runtime.Serialization;

namespace Telerik.SalesDashboard.Services.Dto
{
    /// <summary>
    /// Carries a customer's members; IsReference keeps orders that share a customer sharing one instance.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CustomerDto : IDtoWithKey
    {
        string _key;
        string _customerID;
        string _companyName;
        string _contactName;
        string _contactTitle;
        string _address;
        string _city;
        string _region;
        string _postalCode;
        string _country;
        string _phone;

        [DataMember]
        public virtual string DtoKey
        {
            get { return this._key; }
            set { this._key = value; }
        }
        [DataMember]
        public virtual string CustomerID
        {
			get { return this._customerID; }
			set { this._customerID = value; }
        }
        [DataMember]
        public virtual string CompanyName
        {
			get { return this._companyName; }
			set { this._companyName = value; }
        }
        [DataMember]
        public virtual string ContactName
        {
			get { return this._contactName; }
			set { this._contactName = value; }
        }
        [DataMember]
        public virtual string ContactTitle
        {
			get { return this._contactTitle; }
			set { this._contactTitle = value; }
        }
        [DataMember]
        public virtual string Address
        {
			get { return this._address; }
			set { this._address = value; }
        }
        [DataMember]
        public virtual string City
        {
			get { return this._city; }
			set { this._city = value; }
        }
        [DataMember]
        public virtual string Region
        {
			get { return this._region; }
			set { this._region = value; }
        }
        [DataMember]
        public virtual string PostalCode
        {
			get { return this._postalCode; }
			set { this._postalCode = value; }
        }
        [DataMember]
        public virtual string Country
        {
			get { return this._country; }
			set { this._country = value; }
        }
        [DataMember]
        public virtual string Phone
        {
			get { return this._phone; }
			set { this._phone = value; }
        }
    }
}
