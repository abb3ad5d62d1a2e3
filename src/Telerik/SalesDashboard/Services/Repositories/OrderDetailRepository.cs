using System.Collections.Generic;
using System.Linq;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public class OrderDetailRepository : Repository<OrderDetail>, IOrderDetailRepository
    {
        public OrderDetailRepository(IEntitiesModelUnitOfWork unitOfWork) : base(unitOfWork) { }

        public List<OrderDetail> GetOrderDetails(IEnumerable<int> orderIDs)
        {
            var ids = new HashSet<int>(orderIDs);
            return this.GetAll().Where(od => ids.Contains(od.OrderID)).ToList();
        }
    }
}
