/*
 * Exercises the sales dashboard service directly, and through a hosted WCF endpoint, against
 * database files made by DataLayerTests.SalesDatabase. Each call builds a new service over a new
 * EntitiesModel, so nothing is carried between calls except the database. Seed fills a small fixed
 * data set, and the lookup and figure tests check the service's results against totals worked out
 * by hand from it. CrudOperations drives the create, read, update, delete and count operations of
 * six entity types by reflection, finding the interface methods by name. The last test starts the
 * host process on a free port and talks to it through a ChannelFactory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services;
using Telerik.SalesDashboard.Services.Dto;
using Xunit;

namespace Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// A new service per call on the given database, as the host creates it per call.
        /// </summary>
        private static SalesDashboardService Service(string url)
        {
            // ProductLookups checks that disposing the service leaves no open handle on the
            // database file.
            return new SalesDashboardService { UnitOfWork = new EntitiesModel(url) };
        }

        /// <summary>
        /// Only the ID is set: the lookups are expected to find the employee by EmployeeID alone.
        /// </summary>
        private static readonly EmployeeDto Nancy = new EmployeeDto { EmployeeID = 1 }, Fuller = new EmployeeDto { EmployeeID = 2 };

        /// <summary>
        /// Employee 1 (Nancy Davolio, WA) sells 60 in orders 1, 2 and 4; employee 3 (Anne
        /// Dodsworth, UK) 50 in order 3; employee 2 (WA) is no representative and sells nothing.
        /// </summary>
        private static string Seed()
        {
            string url = DataLayerTests.SalesDatabase();
            using (var model = new EntitiesModel(url))
            {
                model.Add(new Category { CategoryName = "Beverages" });
                model.Add(new Category { CategoryName = "Condiments" });
                model.Add(new Product { ProductName = "Chai", CategoryID = 1 });
                model.Add(new Product { ProductName = "Aniseed Syrup", CategoryID = 2 });
                model.Add(new Product { ProductName = "Chang", CategoryID = 1 });
                model.Add(new Employee { FirstName = "Nancy", LastName = "Davolio", Title = "Sales Representative", Region = "WA" });
                model.Add(new Employee { FirstName = "Andrew", LastName = "Fuller", Title = "Vice President, Sales", Region = "WA" });
                model.Add(new Employee { FirstName = "Anne", LastName = "Dodsworth", Title = "Sales Representative", Region = "UK" });
                // Orders get keys 1 to 4 in insertion order, and the details below refer to them
                // by those keys.
                model.Add(new Order { EmployeeID = 1, OrderDate = new DateTime(2010, 1, 15), ShipCountry = "Germany" });
                model.Add(new Order { EmployeeID = 1, OrderDate = new DateTime(2010, 2, 10), ShipCountry = "France" });
                model.Add(new Order { EmployeeID = 3, OrderDate = new DateTime(2010, 2, 20), ShipCountry = "Germany" });
                model.Add(new Order { EmployeeID = 1, OrderDate = new DateTime(2010, 8, 5), ShipCountry = "Germany" });
                model.Add(new OrderDetail { OrderID = 1, ProductID = 1, UnitPrice = 10, Quantity = 2 });
                // Discount 50 halves this line, so order 1 = 2 × 10 + 20 / 2 = 30; order 2 = 4 × 5
                // = 20 and order 4 = 10 give employee 1 60, against 110 with order 3's 50.
                model.Add(new OrderDetail { OrderID = 1, ProductID = 2, UnitPrice = 20, Quantity = 1, Discount = 50 });
                model.Add(new OrderDetail { OrderID = 2, ProductID = 3, UnitPrice = 5, Quantity = 4 });
                model.Add(new OrderDetail { OrderID = 3, ProductID = 1, UnitPrice = 10, Quantity = 5 });
                model.Add(new OrderDetail { OrderID = 4, ProductID = 1, UnitPrice = 10, Quantity = 1 });
                model.SaveChanges();
            }
            return url;
        }

        public static IEnumerable<object[]> Entities()
        {
            // Each row gives the entity names used to build method names, a factory whose field
            // value grows with i, the field to sort and update on, and a filter matching only the
            // DTO made with i = 1 (here stock 3, 6, 9 against <= 5). make(0) supplies the value
            // the updates write, which none of the created DTOs holds.
            yield return new object[] { "Product", "Products", (Func<int, IDtoWithKey>)(i => new ProductDto { ProductName = "P" + i, UnitsInStock = (short)(3 * i) }), "UnitsInStock", "UnitsInStock <= 5" };
            yield return new object[] { "Order", "Orders", (Func<int, IDtoWithKey>)(i => new OrderDto { ShipCountry = "C" + i, Freight = 10 * i }), "Freight", "Freight < 15" };
            yield return new object[] { "OrderDetail", "OrderDetails", (Func<int, IDtoWithKey>)(i => new OrderDetailDto { OrderID = i, ProductID = 7, Quantity = (short)i }), "Quantity", "Quantity == 1" };
            yield return new object[] { "Employee", "Employees", (Func<int, IDtoWithKey>)(i => new EmployeeDto { LastName = "L" + i }), "LastName", "LastName == \"L1\"" };
            yield return new object[] { "Customer", "Customers", (Func<int, IDtoWithKey>)(i => new CustomerDto { CustomerID = "K" + i, CompanyName = "Co" + i }), "CompanyName", "CompanyName.StartsWith(\"Co1\")" };
            yield return new object[] { "Category", "Categories", (Func<int, IDtoWithKey>)(i => new CategoryDto { CategoryName = "Cat" + i }), "CategoryName", "CategoryName == \"Cat1\"" };
        }

        /// <summary>
        /// Every CRUD operation of an entity, by the contract's names (Read{Plural}, Create{Singular}, ...).
        /// </summary>
        [Theory, MemberData(nameof(Entities))]
        public void CrudOperations(string singular, string plural, Func<int, IDtoWithKey> make, string field, string filter)
        {
            string url = DataLayerTests.SalesDatabase();
            // Looks the method up on the interface by name and invokes it on a fresh service, so
            // each operation runs on its own model.
            Func<string, object[], object> call = (name, args) => typeof(ISalesDashboardService).GetMethod(name).Invoke(Service(url), args);
            Func<string, object[], List<string>> keys = (name, args) => ((IEnumerable)call(name, args)).Cast<IDtoWithKey>().Select(d => d.DtoKey).ToList();
            Type dtoType = make(0).GetType();
            // Builds an array whose element type is the concrete DTO class, for the Update and
            // Delete operations that take a list.
            Func<IDtoWithKey[], Array> list = items => { Array a = Array.CreateInstance(dtoType, items.Length); items.CopyTo(a, 0); return a; };

            // Create returns the new key as a string; reading everything back must list the keys
            // in creation order.
            List<string> created = Enumerable.Range(1, 3).Select(i => (string)call("Create" + singular, new object[] { make(i) })).ToList();
            Assert.Equal(created, keys("Read" + plural, new object[0]));
            // Paged(1, 1) skips one and takes one, giving the second key.
            Assert.Equal(created.Skip(1).Take(1), keys("Read" + plural + "Paged", new object[] { 1, 1 }));
            // Filtered takes an order string and a filter expression; null leaves either one out.
            Assert.Equal(created.AsEnumerable().Reverse(), keys("Read" + plural + "Filtered", new object[] { field + " DESC", null }));
            Assert.Equal(created.Take(1), keys("Read" + plural + "Filtered", new object[] { null, filter }));
            // The numbers are skip and take, not page and size: DESC gives created 2, 1, 0, and
            // skipping 1 and taking 2 leaves 1, 0, whereas page 1 of size 2 would hold only
            // created 0.
            Assert.Equal(new[] { created[1], created[0] }, keys("Read" + plural + "PagedAndFiltered", new object[] { 1, 2, field + " DESC", null }));
            Assert.Equal(3, call(plural + "Count", new object[0]));
            Assert.Equal(1, call(plural + "CountFiltered", new object[] { filter }));

            var first = (IDtoWithKey)call("Read" + singular, new object[] { created[0] });
            var second = (IDtoWithKey)call("Read" + singular, new object[] { created[1] });
            Assert.Equal(created[0], first.DtoKey);
            var property = dtoType.GetProperty(field);
            // Copies make(0)'s value of the field into the first DTO; that value differs from all
            // three created ones.
            property.SetValue(first, property.GetValue(make(0)));
            call("Update" + singular, new object[] { first });
            property.SetValue(second, property.GetValue(make(0)));
            // The list holds a null before the second DTO, and the test expects the call to pass
            // over it without an error.
            call("Update" + plural, new object[] { list(new IDtoWithKey[] { null, second }) });
            foreach (string key in created.Take(2))
                Assert.Equal(property.GetValue(make(0)), property.GetValue(call("Read" + singular, new object[] { key })));
            // The third record keeps its own value, so the updates touched only the DTOs they were
            // given.
            Assert.NotEqual(property.GetValue(make(0)), property.GetValue(call("Read" + singular, new object[] { created[2] })));

            call("Delete" + singular, new object[] { first });
            Assert.Equal(2, call(plural + "Count", new object[0]));
            // The third DTO is read fresh, and a null sits among the others as in the update.
            call("Delete" + plural, new object[] { list(new IDtoWithKey[] { second, null, (IDtoWithKey)call("Read" + singular, new object[] { created[2] }) }) });
            Assert.Equal(0, call(plural + "Count", new object[0]));
        }

        [Fact]
        public void ProductLookups()
        {
            string url = Seed(), open;
            using (SalesDashboardService service = Service(url)) // WCF disposes each per-call service
                Assert.Equal("Aniseed Syrup", service.GetProductByID(2).ProductName);
            // Lists this process's file descriptors that link to the database file; empty output
            // means disposing the service closed its connection.
            Helpers.Run(Helpers.Bin, "find", out open, "/proc/" + System.Diagnostics.Process.GetCurrentProcess().Id + "/fd", "-lname", url.Substring("Data Source=".Length));
            Assert.Equal("", open);
            Assert.Null(Service(url).GetProductByID(9));
            // Employee 1 sold category 1's products 1 (orders 1 and 4) and 3 (order 2); product 2
            // belongs to category 2.
            Assert.Equal(new[] { 1, 3 }, Service(url).GetProductsByEmployeeAndCategory(1, 1).Select(p => p.ProductID));
            // Only order 1 falls in this window, and it holds products 1 and 2.
            Assert.Equal(new[] { 1, 2 }, Service(url).GetProductsByEmployeeByPeriod(Nancy, new DateTime(2010, 1, 1), new DateTime(2010, 1, 31)).Select(p => p.ProductID));
        }

        [Fact]
        public void OrderLookups()
        {
            string url = Seed();
            DateTime start = new DateTime(2010, 1, 1), end = new DateTime(2010, 12, 31);
            // No employee filter here, so orders 2 and 3 come from two different employees.
            Assert.Equal(new[] { 2, 3 }, Service(url).GetOrders(new DateTime(2010, 2, 1), new DateTime(2010, 2, 28)).Select(o => o.OrderID));
            Assert.Equal(new[] { 1, 2, 4 }, Service(url).GetOrdersByEmployee(Nancy).Select(o => o.OrderID));
            Assert.Equal(new[] { 1, 2 }, Service(url).GetOrdersByEmployeeByPeriod(Nancy, start, new DateTime(2010, 3, 1)).Select(o => o.OrderID));
            // Order 2 held only product 3, so it drops out.
            Assert.Equal(new[] { 1, 4 }, Service(url).GetOrdersByEmployeeByProduct(Nancy, new ProductDto { ProductID = 1 }, start, end).Select(o => o.OrderID));
            // Only order 1 has a product of this category (product 2).
            Assert.Equal(new[] { 1 }, Service(url).GetOrdersByEmployeeByCategory(Nancy, "Condiments", start, end).Select(o => o.OrderID));
            Assert.Empty(Service(url).GetOrdersByEmployeeByPeriod(Fuller, start, end));
            // The argument is the employee: order 3 also ships to Germany but belongs to employee
            // 3.
            var countries = Service(url).GetTop10OrderCountries(1);
            Assert.Equal(new[] { "Germany", "France" }, countries.Select(c => c.ShipCountry));
            // Sum counts orders, two for Germany and one for France, not money, which would be 40
            // and 20.
            Assert.Equal(new[] { 2, 1 }, countries.Select(c => c.Sum));
        }

        [Fact]
        public void SalesFigures()
        {
            string url = Seed();
            // 60 of the 110 sold across all orders, compared to six decimal places.
            Assert.Equal(60.0 / 110.0, Service(url).GetEmployeeTotalOrdersPercent(Nancy), 6);
            var series = Service(url).GetEmployeeTotalOrdersPercentByPeriod(Nancy, new DateTime(2010, 1, 10), new DateTime(2010, 3, 1));
            // Sales are bucketed by month and keyed by the first day of the next month: the first
            // month has order 1's 30 in both series, the second order 2's 20 for the employee
            // against 70 overall with order 3's 50.
            Assert.Equal(new[] { 30.0, 20.0 }, series["RepData"].Values);
            Assert.Equal(new[] { 30.0, 70.0 }, series["TotalData"].Values);
            Assert.Equal(new[] { new DateTime(2010, 2, 1), new DateTime(2010, 3, 1) }, series["TotalData"].Keys);
            Assert.Equal(60.0, Service(url).GetEmployeeTotalOrders(Nancy, new DateTime(2010, 1, 1), new DateTime(2010, 12, 31)));
            // Only order 4, worth 10, falls in the quarter that holds the given date.
            Assert.Equal(10.0, Service(url).GetEmployeeQuarterTotalOrders(Nancy, new DateTime(2010, 8, 31)));
            // Orders 1 and 2 (30 + 20) come before the given date; order 4 comes after it and is
            // left out.
            Assert.Equal(50.0, Service(url).GetEmployeeYearTotalOrders(Nancy, new DateTime(2010, 2, 28)));
            Assert.Equal(0.0, Service(url).GetEmployeeTotalOrders(Fuller, new DateTime(2010, 1, 1), new DateTime(2010, 12, 31)));
            Assert.Equal(0.0, Service(url).GetEmployeeTotalOrdersPercent(Fuller));
            // Adds employee 4, without a title, and an order that has no details; the totals below
            // list neither this employee nor employee 2.
            Service(url).CreateEmployee(new EmployeeDto { LastName = "Untitled" });
            Service(url).CreateOrder(new OrderDto { EmployeeID = 4, OrderDate = new DateTime(2010, 3, 1) });
            var totals = Service(url).GetEmployeesTotalOrders(new DateTime(2010, 1, 1), new DateTime(2010, 12, 31));
            // Keys are the first and last name joined by a space.
            Assert.Equal(new Dictionary<string, double> { { "Nancy Davolio", 60.0 }, { "Anne Dodsworth", 50.0 } }, totals);
        }

        [Fact]
        public void EmployeeLookups()
        {
            string url = Seed();
            Assert.Equal("Fuller", Service(url).GetEmployeeByID(2).LastName);
            // Distinct regions, sorted.
            Assert.Equal(new[] { "UK", "WA" }, Service(url).GetRegions());
            // Employee 2 is also in WA but has another title, so only the sales representative is
            // returned.
            Assert.Equal(new[] { "Davolio" }, Service(url).GetRepresentatives(new List<string> { "WA" }).Select(e => e.LastName));
            // A null region list puts no limit on region.
            Assert.Equal(new[] { "Davolio", "Dodsworth" }, Service(url).GetRepresentatives(null).Select(e => e.LastName));
        }

        /// <summary>
        /// The host example serves the service over BasicHttpBinding, with EntitiesModel's
        /// connection string from its config.
        /// </summary>
        [Fact]
        public void HostServesTheServiceOverWcf()
        {
            // Copies the host and the assemblies it loads into one directory; the seeded database
            // goes in as sales.db for the host to open.
            string url = Seed(), dir = Helpers.CopyOf("SalesDashboardHost.exe", "SalesDashboardHost.exe.config", "Telerik.SalesDashboard.Services.dll",
                "Telerik.SalesDashboard.DAL.dll", "Telerik.OpenAccess.dll", "System.Linq.Dynamic.Core.dll");
            File.Copy(url.Substring("Data Source=".Length), Path.Combine(dir, "sales.db"));
            // Binding port 0 makes the system pick a free port, which is released again and passed
            // to the host on its command line.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var info = new System.Diagnostics.ProcessStartInfo("mono", "SalesDashboardHost.exe " + port)
            {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
            };
            using (var host = System.Diagnostics.Process.Start(info))
            {
                // Waits for the host's first output line, so the client connects only after the
                // endpoint is open.
                Assert.Contains("listening on", host.StandardOutput.ReadLine());
                // The raised size limit lets replies larger than the binding's default cap
                // through.
                var factory = new ChannelFactory<ISalesDashboardService>(new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue },
                    "http://127.0.0.1:" + port + "/SalesDashboardService");
                ISalesDashboardService client = factory.CreateChannel();
                Assert.Equal(3, client.ReadProducts().Count());
                // Seed made four orders, so the new one gets key 5.
                Assert.Equal("5", client.CreateOrder(new OrderDto { EmployeeID = 2, ShipCountry = "Spain" }));
                Assert.Equal("Spain", client.ReadOrder("5").ShipCountry);
                // A customer without a CustomerID fails in the service, and the failure reaches
                // the client as a FaultException.
                Assert.Throws<FaultException>(() => client.CreateCustomer(new CustomerDto { CompanyName = "Nameless one" }));
                Assert.Equal(50.0, client.GetEmployeesTotalOrders(new DateTime(2010, 1, 1), new DateTime(2010, 12, 31))["Anne Dodsworth"]);
                // Dictionary results, nested by series name and date, survive the round trip.
                Assert.Equal(30.0, client.GetEmployeeTotalOrdersPercentByPeriod(Nancy, new DateTime(2010, 1, 1), new DateTime(2010, 2, 1))["RepData"][new DateTime(2010, 2, 1)]);
                factory.Close();
                // A line on the host's standard input makes it shut down; WaitForExit gives it ten
                // seconds.
                host.StandardInput.WriteLine();
                Assert.True(host.WaitForExit(10000));
            }
        }
    }
}
