using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public class ProductRepository : Repository<Product>, IProductRepository
    {
        public ProductRepository(IEntitiesModelUnitOfWork unitOfWork) : base(unitOfWork) { }

        public Product GetProductByID(Int32 productID)
        {
            return this.GetAll().SingleOrDefault(p => p.ProductID == productID);
        }

        /// <summary>
        /// The products of the category that the employee's orders hold.
        /// </summary>
        public List<Product> GetProductsByEmployeeAndCategory(int employeeID, int categoryID)
        {
            var orders = this.unitOfWork.GetAll<Order>().Where(o => o.EmployeeID == employeeID);
            return this.GetProducts(orders).Where(p => p.CategoryID == categoryID).ToList();
        }

        /// <summary>
        /// The products that the employee's orders of the period hold.
        /// </summary>
        public List<Product> GetProductsByEmployee(int employeeID, DateTime startDate, DateTime endDate)
        {
            var orders = this.unitOfWork.GetAll<Order>().Where(o => o.EmployeeID == employeeID && o.OrderDate >= startDate && o.OrderDate <= endDate);
            return this.GetProducts(orders).ToList();
        }

        private IQueryable<Product> GetProducts(IQueryable<Order> orders)
        {
            var orderIDs = new HashSet<int>(orders.Select(o => o.OrderID));
            var productIDs = new HashSet<int>(this.unitOfWork.GetAll<OrderDetail>().Where(od => orderIDs.Contains(od.OrderID)).Select(od => od.ProductID));
            return this.GetAll().Where(p => productIDs.Contains(p.ProductID));
        }
    }
}
