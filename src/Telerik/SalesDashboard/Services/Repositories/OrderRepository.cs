/*
 * Reads orders through the inherited GetAll and filters them by employee, date range, product or
 * category, then turns the matching orders into sales figures. Order lines come from a lazily
 * created order-detail repository that is given the same unit of work, and CalculateSales reduces
 * those lines to one discounted amount. The employee-facing totals, shares and monthly series all
 * follow that path: filter orders, collect their IDs, fetch the detail lines, then sum them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public class OrderRepository : Repository<Order>, IOrderRepository
    {
        /// <summary>
        /// Created on first use by the OrderDetailRepository property and reused after that.
        /// </summary>
        private IOrderDetailRepository _ordDetailRepository;
        /// <summary>
        /// Created on first use by the EmployeeRepository property and reused after that.
        /// </summary>
        private IEmployeeRepository _employeeRepository;
        public OrderRepository(IEntitiesModelUnitOfWork unitOfWork) : base(unitOfWork) { }

        public IOrderDetailRepository OrderDetailRepository
        {
            get 
            {
                if (_ordDetailRepository == null)
                {
                    _ordDetailRepository = new OrderDetailRepository(unitOfWork as IEntitiesModelUnitOfWork);
                }
                return _ordDetailRepository;
            }
        }
        public IEmployeeRepository EmployeeRepository
        {
            get
            {
                if (_employeeRepository == null)
                {
                    _employeeRepository = new EmployeeRepository(unitOfWork as IEntitiesModelUnitOfWork);
                }
                return _employeeRepository;
            }
        }

        #region IOrderRepository Members

        /// <summary>
        /// Both date bounds are inclusive, so an order dated exactly at endDate is returned.
        /// </summary>
        public List<Order> GetOrders(DateTime startDate, DateTime endDate)
        {
            var orders = this.GetAll().Where(o => o.OrderDate >= startDate && o.OrderDate <= endDate).ToList();
            return orders;
        }

        public List<Order> GetOrdersByEmployee(int employeeID)
        {
            var employeeOrders = this.GetAll().Where(o => o.EmployeeID == employeeID).ToList();
            return employeeOrders;
        }

        public List<Order> GetOrdersByEmployee(int employeeID, DateTime startDate, DateTime endDate)
        {
            var employeeOrders = this.GetAll().Where(o => o.EmployeeID == employeeID && o.OrderDate >= startDate && o.OrderDate <= endDate).ToList();
            return employeeOrders;
        }

        /// <summary>
        /// The result holds one entry per matching detail line, not one per order, so an order with
        /// two lines for the same product appears twice.
        /// </summary>
        public List<Order> GetOrdersByEmployee(int employeeID, int productID, DateTime startDate, DateTime endDate)
        {
            var orders = this.GetOrdersByEmployee(employeeID, startDate, endDate);
            if (orders == null || orders.Count == 0)
            {
                return new List<Order>();
            }
            var orderDetails = this.OrderDetailRepository.GetOrderDetails(orders.Select(o => o.OrderID)).Where(od => od.ProductID.Equals(productID)).ToList();
            // Maps each matching detail line back to the order that owns it, keeping the order of
            // the detail lines.
            var productOrders = orderDetails.Select(od => orders.Where(o => o.OrderID.Equals(od.OrderID)).First());
            return productOrders.ToList();
        }

        public List<Order> GetOrdersByEmployee(int employeeID, string categoryName, DateTime startDate, DateTime endDate)
        {
            var orders = this.GetOrdersByEmployee(employeeID, startDate, endDate);
            if (orders == null || orders.Count == 0)
            {
                return new List<Order>();
            }
            // The match on CategoryName is an exact, case-sensitive string comparison, reached
            // through each line's Product and its Category.
            var orderDetails = this.OrderDetailRepository.GetOrderDetails(orders.Select(o => o.OrderID)).Where(od => od.Product.Category.CategoryName.Equals(categoryName));
            var productOrders = orderDetails.Select(od => orders.Where(o => o.OrderID.Equals(od.OrderID)).First());
            return productOrders.ToList();
        }

        /// <summary>
        /// Sum holds the number of orders shipped to each country, not a money amount. Countries
        /// are ranked by that count and the first ten are kept.
        /// </summary>
        public List<OrderInfo> GetTop10OrderCountries(int employeeID)
        {
            var infos = this.GetAll().Where(a => a.EmployeeID == employeeID).GroupBy(a => a.ShipCountry).Select(gr => new OrderInfo { ShipCountry = gr.Key, Sum = gr.Count() });
            return infos.OrderByDescending(oi => oi.Sum).Take(10).ToList();
        }

        /// <summary>
        /// Returns a fraction, not a percentage: with 2,500 in sales for the employee and 10,000
        /// for everyone, the result is 0.25. It returns 0 when the employee has no orders at all.
        /// </summary>
        public double GetEmployeeTotalOrdersPercent(int employeeID)
        {
            var orders = this.GetOrdersByEmployee(employeeID);
            if(orders == null || orders.Count == 0)
            {
                return 0.0d;
            }
            var ordersAll = this.GetAll().ToList();
            if(ordersAll == null || ordersAll.Count == 0)
            {
                return 0.0d;
            }
            var orderDetailsEmployee = this.OrderDetailRepository.GetOrderDetails(orders.Select(o => o.OrderID));
            var orderDetailsAll = this.OrderDetailRepository.GetOrderDetails(ordersAll.Select(o => o.OrderID));
            var employeeTotalSales = this.CalculateSales(orderDetailsEmployee);
            var allTotalSales = this.CalculateSales(orderDetailsAll);

            return employeeTotalSales / allTotalSales;
        }

        /// <summary>
        /// Produces two series of sales amounts, not percentages, bucketed by calendar month under
        /// the keys "RepData" and "TotalData". Each bucket is keyed by its exclusive end. For
        /// example, 15 Jan to 10 Mar gives the keys 1 Feb, 1 Mar and 10 Mar. If startDate is not
        /// before endDate, both series come back empty.
        /// </summary>
        public Dictionary<string, Dictionary<DateTime, double>> GetEmployeeTotalOrdersPercent(DateTime startDate, DateTime endDate, int employeeID)
        {
            var repPercent = new Dictionary<string, Dictionary<DateTime, double>>();

            // This fetch is not limited by date; the per-month filter inside the loop does that
            // narrowing.
            var repOrders = this.GetOrdersByEmployee(employeeID);
            var allOrders = this.GetOrders(startDate, endDate);

            var lastProcessedDate = startDate;
            var repData = new Dictionary<DateTime, double>();
            var totalData = new Dictionary<DateTime, double>();

            while (lastProcessedDate < endDate)
            {
                // Moves to the first day of the next month, rolling December over into January of
                // the next year.
                var tempEndDate = lastProcessedDate.Month.Equals(12) ? new DateTime(lastProcessedDate.Year + 1, 1, 1) : new DateTime(lastProcessedDate.Year, lastProcessedDate.Month + 1, 1);

                // Clamps the last bucket so it ends at endDate. Because bucket ends are exclusive,
                // orders dated exactly at endDate fall into no bucket.
                if (tempEndDate > endDate)
                {
                    tempEndDate = endDate;
                }

                var repMonthOrders = repOrders.Where(order => order.OrderDate >= lastProcessedDate && order.OrderDate < tempEndDate);
                var allMonthOrders = allOrders.Where(order => order.OrderDate >= lastProcessedDate && order.OrderDate < tempEndDate);

                // Copying the results into lists runs the deferred Where filters once, while
                // lastProcessedDate and tempEndDate still hold this month's bounds.
                var repOrderList = new List<Order>();
                foreach (var order in repMonthOrders)
                {
                    repOrderList.Add(order);
                }

                var allOrderList = new List<Order>();
                foreach (var order in allMonthOrders)
                {
                    allOrderList.Add(order);
                }

                var repOrderDetails = this.OrderDetailRepository.GetOrderDetails(repOrderList.Select(o => o.OrderID));
                var allOrderDetails = this.OrderDetailRepository.GetOrderDetails(allOrderList.Select(o => o.OrderID));

                var repSalesPerMonth = CalculateSales(repOrderDetails);
                var allSalesPerMonth = CalculateSales(allOrderDetails);

                // Each key is unique because tempEndDate strictly increases on every pass, so Add
                // cannot collide.
                repData.Add(tempEndDate, repSalesPerMonth);
                totalData.Add(tempEndDate, allSalesPerMonth);
                lastProcessedDate = tempEndDate;
            }

            repPercent.Add("RepData", repData);
            repPercent.Add("TotalData", totalData);

            return repPercent;
        }

        public double GetEmployeeTotalOrders(int employeeID, DateTime startDate, DateTime endDate)
        {
            var orders = this.GetOrdersByEmployee(employeeID, startDate, endDate);
            if (orders == null || orders.Count == 0)
            {
                return 0.0d;
            }
            var orderDetails = this.OrderDetailRepository.GetOrderDetails(orders.Select(o => o.OrderID));
            var totalSales = this.CalculateSales(orderDetails);
            return totalSales;
        }

        /// <summary>
        /// Computes the quarter's first month from endDate. For May: (5 + 2) / 3 = 2, then 2 + (2 -
        /// 1) * 2 = 4, so the range starts on 1 April. The range runs through endDate, time of day
        /// included.
        /// </summary>
        public double GetEmployeeQuarterTotalOrders(int employeeID, DateTime endDate)
        {
            var orders = this.GetOrdersByEmployee(employeeID);
            if (orders == null || orders.Count == 0)
            {
                return 0.0d;
            }
            var monthNum = (endDate.Month + 2) / 3;
            var actualMonth = monthNum + (monthNum - 1) * 2;
            var startDate = new DateTime(endDate.Year, actualMonth, 1);
            var ordersToRemove = new List<Order>();

            foreach (var order in orders)
            {
                if (order.OrderDate < startDate || order.OrderDate > endDate)
                {
                    ordersToRemove.Add(order);
                }
            }
            // Narrows the list in place to the orders inside the quarter, after the loop has
            // finished reading it.
            orders.RemoveAll(o => ordersToRemove.Contains(o));
            var orderDetails = this.OrderDetailRepository.GetOrderDetails(orders.Select(o => o.OrderID));
            var totalSales = this.CalculateSales(orderDetails);
            return totalSales;
        }

        /// <summary>
        /// Sums the employee's sales from 1 January of endDate's year through endDate, inclusive at
        /// both ends.
        /// </summary>
        public double GetEmployeeYearTotalOrders(int employeeID, DateTime endDate)
        {
            var orders = this.GetOrdersByEmployee(employeeID);
            if (orders == null || orders.Count == 0)
            {
                return 0.0d;
            }
            var startDate = new DateTime(endDate.Year, 1, 1);
            var ordersToRemove = new List<Order>();

            foreach (var order in orders)
            {
                if (order.OrderDate < startDate || order.OrderDate > endDate)
                {
                    ordersToRemove.Add(order);
                }
            }
            orders.RemoveAll(o => ordersToRemove.Contains(o));
            var orderDetails = this.OrderDetailRepository.GetOrderDetails(orders.Select(o => o.OrderID));
            var totalSales = this.CalculateSales(orderDetails);
            return totalSales;
        }

        /// <summary>
        /// Keys the result by "FirstName LastName". Only employees whose title is exactly "Sales
        /// Representative" and who have at least one order in the inclusive range are included. Two
        /// such employees with the same full name make Add throw.
        /// </summary>
        public Dictionary<string, double> GetEmployeesTotalOrders(DateTime startDate, DateTime endDate)
        {
            var employeesSales = new Dictionary<string, double>();

            var orders = this.GetOrders(startDate, endDate);
            var employeeIDs = new List<int>();
            // Orders without an employee are skipped. Distinct then leaves one ID per employee.
            foreach (var order in orders)
            {
                if (order.EmployeeID.HasValue)
                {
                    employeeIDs.Add(order.EmployeeID.Value);
                }
            }
            employeeIDs = employeeIDs.Distinct().ToList();
            var employees = this.EmployeeRepository.GetAll().Where(resp => employeeIDs.Contains(resp.EmployeeID) && resp.Title == "Sales Representative").ToList();

            foreach(var e in employees)
            {
                var repOrders = orders.Where(o => o.EmployeeID.Equals(e.EmployeeID)).ToList();
                var orderDetails = this.OrderDetailRepository.GetOrderDetails(repOrders.Select(o => o.OrderID));
                var totalSales = this.CalculateSales(orderDetails);
                var name = string.Format("{0} {1}", e.FirstName, e.LastName);
                employeesSales.Add(name, totalSales);
            }
            return employeesSales;
        }
        #endregion

        /// <summary>
        /// Treats Discount as a percentage of the line's value. Price 10, quantity 3 and discount 5
        /// give a total of 30, a discount of 1.5 and a result of 28.5. An empty list yields 0.
        /// </summary>
        protected double CalculateSales(List<OrderDetail> orderDetails)
        {
            var total = orderDetails.Sum(o => Convert.ToDouble(o.UnitPrice) * Convert.ToDouble(o.Quantity));
            var discount = orderDetails.Sum(o => ((Convert.ToDouble(o.UnitPrice) * Convert.ToDouble(o.Quantity)) * Convert.ToDouble(o.Discount)/100));
            return total - discount;
        }
    }
}
