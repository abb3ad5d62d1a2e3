using System.Collections.Generic;
using System.Linq;
using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.Services.Repositories;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public class EmployeeService : Service<EmployeeDto, Employee>, IEmployeeService
    {
        private readonly IEmployeeRepository repository;

        public EmployeeService(IEmployeeAssembler assembler, IEmployeeRepository repository) : base(assembler, repository)
        {
            this.repository = repository;
        }

        public EmployeeDto GetEmployeeByID(int employeeID)
        {
            return this.Assemble(this.repository.GetEmployeeByID(employeeID));
        }

        public List<EmployeeDto> GetRepresentatives(List<string> regions)
        {
            return this.Assembler.Assemble(this.repository.GetRepresentatives(regions)).ToList();
        }

        public List<string> GetRegions()
        {
            return this.repository.GetRegions();
        }
    }
}
