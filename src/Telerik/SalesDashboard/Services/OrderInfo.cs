using System.Runtime.Serialization;

namespace Telerik.SalesDashboard.Services
{
    /// <summary>
    /// One ship country with the number of orders sent there, as GetTop10OrderCountries returns it.
    /// </summary>
    [DataContract]
    public class OrderInfo
    {
        [DataMember]
        public string ShipCountry { get; set; }

        [DataMember]
        public int Sum { get; set; }
    }
}
