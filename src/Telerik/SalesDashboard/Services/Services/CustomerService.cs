using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.Services.Repositories;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public class CustomerService : Service<CustomerDto, Customer>, ICustomerService
    {
        public CustomerService(ICustomerAssembler assembler, ICustomerRepository repository) : base(assembler, repository) { }
    }
}
