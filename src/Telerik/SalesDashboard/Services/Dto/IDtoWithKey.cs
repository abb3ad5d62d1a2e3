namespace Telerik.SalesDashboard.Services.Dto
{
    /// <summary>
    /// Provides a mechanism for uniquely identifing a DTO object. 
    /// This interface needs to be implemented if any DTO classes are created manually.
    /// </summary>
    public interface IDtoWithKey
    {
        /// <summary>
        /// Read by GetByKey and returned by Add, so it must round-trip unchanged to find the same
        /// record again.
        /// </summary>
        string DtoKey { get; set; }
    }
}
