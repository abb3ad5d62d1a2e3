using System.Runtime.Serialization;

namespace Telerik.SalesDashboard.Services.Dto
{
    /// <summary>
    /// Carries a category's members; IsReference keeps products that share a category sharing one instance.
    /// </summary>
    [DataContract(IsReference = true)]
    public class CategoryDto : IDtoWithKey
    {
        string _key;
        int _categoryID;
        string _categoryName;
        string _description;

        [DataMember]
        public virtual string DtoKey
        {
            get { return this._key; }
            set { this._key = value; }
        }
        [DataMember]
        public virtual int CategoryID
        {
			get { return this._categoryID; }
			set { this._categoryID = value; }
        }
        [DataMember]
        public virtual string CategoryName
        {
			get { return this._categoryName; }
			set { this._categoryName = value; }
        }
        [DataMember]
        public virtual string Description
        {
			get { return this._description; }
			set { this._description = value; }
        }
    }
}
