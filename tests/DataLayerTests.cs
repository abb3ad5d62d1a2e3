/*
 * Checks the DAL round trip against a real SQLite file. SalesDatabase has VSchema create the
 * tables from the DAL assembly, and the test then writes, reads, changes and deletes entities
 * through three separate EntitiesModel instances. Each instance is disposed before the next one
 * opens, so every assertion after the first block reads what SaveChanges stored, not objects
 * cached in memory.
 */
using System.IO;
using System.Linq;
using Telerik.SalesDashboard.DAL;
using Xunit;

namespace Tests
{
    public class DataLayerTests
    {
        /// <summary>
        /// A database with the tables VSchema makes from the DAL assembly; returns its connection string.
        /// </summary>
        public static string SalesDatabase()
        {
            // Each call gets a new folder, so every test has its own database file; url is used
            // both as the tool's -url and as the model's connection string.
            string dir = Helpers.TempDir(), url = "Data Source=" + Path.Combine(dir, "sales.db"), output;
            int code = Helpers.VSchema(dir, out output, "-create", "-direct", "-url:" + url, "-assembly:" + Path.Combine(Helpers.Bin, "Telerik.SalesDashboard.DAL.dll"));
            Assert.True(code == 0, output);
            return url;
        }

        [Fact]
        public void EntitiesAreSavedReadChangedAndDeletedThroughNewContexts()
        {
            string url = SalesDatabase();
            using (var model = new EntitiesModel(url))
            {
                var category = new Category { CategoryName = "Beverages" };
                model.Add(category);
                var product = new Product { ProductName = "Chai", CategoryID = category.CategoryID, UnitPrice = 18.5m };
                model.Add(product);
                // Product copied CategoryID on the line above, so Add must already have set the
                // key, before SaveChanges.
                Assert.Equal(1, category.CategoryID);
                model.Add(new Order { CustomerID = "ALFKI", ShipCountry = "Germany", OrderDate = new System.DateTime(2010, 5, 1) });
                // OrderID 1 assumes the order is the first one in this new database.
                model.Add(new OrderDetail { OrderID = 1, ProductID = product.ProductID, UnitPrice = 18.5m, Quantity = 3, Discount = 0.5f });
                model.SaveChanges();
            }
            using (var model = new EntitiesModel(url))
            {
                OrderDetail line = model.GetAll<OrderDetail>().Single();
                Assert.Equal("Beverages", line.Product.Category.CategoryName);
                // Same instance, not just equal: within one context, the navigation property and
                // the query resolve to one object.
                Assert.Same(line.Product, model.GetAll<Product>().Single());
                Assert.Equal(0.5f, line.Discount);
                Assert.Equal(new System.DateTime(2010, 5, 1), model.GetAll<Order>().Single().OrderDate);
                line.Product.ProductName = "Chang";
                model.Delete(line);
                model.SaveChanges();
            }
            using (var model = new EntitiesModel(url))
            {
                Assert.Equal("Chang", model.GetAll<Product>().Single().ProductName);
                Assert.Equal(18.5m, model.GetAll<Product>().Single().UnitPrice);
                Assert.Empty(model.GetAll<OrderDetail>());
            }
        }
    }
}
