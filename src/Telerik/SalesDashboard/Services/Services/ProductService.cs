using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.Services.Repositories;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public class ProductService : Service<ProductDto, Product>, IProductService
    {
        private readonly IProductRepository repository;

        public ProductService(IProductAssembler assembler, IProductRepository repository) : base(assembler, repository)
        {
            this.repository = repository;
        }

        public ProductDto GetProductByID(int productID)
        {
            return this.Assemble(this.repository.GetProductByID(productID));
        }

        public List<ProductDto> GetProductsByEmployeeAndCategory(int employeeID, int categoryID)
        {
            return this.Assembler.Assemble(this.repository.GetProductsByEmployeeAndCategory(employeeID, categoryID)).ToList();
        }

        public List<ProductDto> GetProductsByEmployee(EmployeeDto emp, DateTime startDate, DateTime endDate)
        {
            return this.Assembler.Assemble(this.repository.GetProductsByEmployee(emp.EmployeeID, startDate, endDate)).ToList();
        }
    }
}
