/*
 * Extends the Product repository with lookup by ID and per-employee product queries, by category
 * or over a date range. Int32 and int are the same type.
 */
using System;
using System.Collections.Generic;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public interface IProductRepository : IRepository<Product>
    {
        Product GetProductByID(Int32 productID);
        List<Product> GetProductsByEmployeeAndCategory(int employeeID, int categoryID);
        List<Product> GetProductsByEmployee(int employeeID, DateTime startDate, DateTime endDate);
    }
}
