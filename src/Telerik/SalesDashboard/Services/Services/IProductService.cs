/*
 * Adds product lookups to the generic DTO service in parallel with IProductRepository. IDs stay
 * ints, while the date-ranged query takes an EmployeeDto instead of an employee ID.
 */
using System;
using System.Collections.Generic;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public interface IProductService : IService<ProductDto, Product> 
    {
        ProductDto GetProductByID(int productID);
        List<ProductDto> GetProductsByEmployeeAndCategory(int employeeID, int categoryID);
        List<ProductDto> GetProductsByEmployee(EmployeeDto emp, DateTime startDate, DateTime endDate);
    }
}
