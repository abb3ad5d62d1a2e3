/*
 * Maps a Category to a CategoryDto and back by copying its three members. The list forms come from
 * the Assembler base class, which calls these two methods for each element.
 */
using System.Globalization;
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public class CategoryAssembler : Assembler<CategoryDto, Category>, ICategoryAssembler
    {
        /// <summary>
        /// Copies the scalar members; DtoKey is the key as text.
        /// </summary>
        public override CategoryDto Assemble(Category entity)
        {
            CategoryDto dto = new CategoryDto();
            // For example, CategoryID 7 gives DtoKey "7"; the invariant culture keeps the text
            // free of local number formatting.
            dto.DtoKey = string.Format(CultureInfo.InvariantCulture, "{0}", entity.CategoryID);
            dto.CategoryID = entity.CategoryID;
            dto.CategoryName = entity.CategoryName;
            dto.Description = entity.Description;
            return dto;
        }

        public override Category Assemble(Category entity, CategoryDto dto)
        {
            // A null entity, which the base list form passes, yields a new Category. A given
            // entity is overwritten in place, its key included, and then returned.
            if (entity == null)
            {
                entity = new Category();
            }
            entity.CategoryID = dto.CategoryID;
            entity.CategoryName = dto.CategoryName;
            entity.Description = dto.Description;
            return entity;
        }
    }
}
