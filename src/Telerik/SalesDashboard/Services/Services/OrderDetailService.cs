using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.Services.Repositories;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public class OrderDetailService : Service<OrderDetailDto, OrderDetail>, IOrderDetailService
    {
        public OrderDetailService(IOrderDetailAssembler assembler, IOrderDetailRepository repository) : base(assembler, repository) { }
    }
}
