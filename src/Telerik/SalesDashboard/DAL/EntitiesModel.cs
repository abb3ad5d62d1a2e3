using System;
using Telerik.OpenAccess;

namespace Telerik.SalesDashboard.DAL
{
	/// <summary>
	/// The model's context: reads and writes Employee, Order, OrderDetail, Product, Category and
	/// Customer.
	/// </summary>
	public partial class EntitiesModel : OpenAccessContext, IEntitiesModelUnitOfWork
	{
		/// <summary>
		/// Name of the entry of the application's &lt;connectionStrings&gt; that the parameterless
		/// constructor uses.
		/// </summary>
		public const string ConnectionStringName = "SalesDashboardConnection";

		public EntitiesModel()
			: base(ConnectionStringName)
		{
		}

		/// <summary>
		/// Takes a connection string (or the name of another entry of &lt;connectionStrings&gt;).
		/// </summary>
		public EntitiesModel(string connection)
			: base(connection)
		{
		}
	}

	/// <summary>
	/// The unit of work the repositories and the service share; SaveChanges writes what was added,
	/// changed and deleted through it.
	/// </summary>
	public interface IEntitiesModelUnitOfWork : IUnitOfWork
	{
	}
}
