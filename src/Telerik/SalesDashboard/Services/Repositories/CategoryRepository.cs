using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public class CategoryRepository : Repository<Category>, ICategoryRepository
    {
        public CategoryRepository(IEntitiesModelUnitOfWork unitOfWork) : base(unitOfWork) { }
    }
}
