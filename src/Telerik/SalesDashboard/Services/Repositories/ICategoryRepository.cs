using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public interface ICategoryRepository : IRepository<Category>
    {
    }
}
