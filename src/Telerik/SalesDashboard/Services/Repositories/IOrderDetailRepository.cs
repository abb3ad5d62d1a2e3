/*
 * Extends the OrderDetail repository with one batch query that fetches details for a set of order
 * IDs.
 */
using System.Collections.Generic;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public interface IOrderDetailRepository : IRepository<OrderDetail>
    {
        List<OrderDetail> GetOrderDetails(IEnumerable<int> orderIDs);
    }
}
