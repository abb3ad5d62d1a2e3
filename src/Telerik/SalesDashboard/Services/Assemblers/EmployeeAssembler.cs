/*
 * Maps an Employee to an EmployeeDto and back, copying the same eighteen members in each
 * direction. DtoKey is written only on the way to the DTO. The list forms come from the Assembler
 * base class, which calls these two methods for each element, so any member added to one method
 * must be added to the other to round-trip.
 */
using System.Globalization;
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public class EmployeeAssembler : Assembler<EmployeeDto, Employee>, IEmployeeAssembler
    {
        /// <summary>
        /// Copies the scalar members; DtoKey is the key as text.
        /// </summary>
        public override EmployeeDto Assemble(Employee entity)
        {
            EmployeeDto dto = new EmployeeDto();
            // For example, EmployeeID 5 gives DtoKey "5"; the invariant culture keeps the text
            // free of local number formatting.
            dto.DtoKey = string.Format(CultureInfo.InvariantCulture, "{0}", entity.EmployeeID);
            dto.EmployeeID = entity.EmployeeID;
            dto.LastName = entity.LastName;
            dto.FirstName = entity.FirstName;
            dto.Title = entity.Title;
            dto.TitleOfCourtesy = entity.TitleOfCourtesy;
            dto.BirthDate = entity.BirthDate;
            dto.HireDate = entity.HireDate;
            dto.Address = entity.Address;
            dto.City = entity.City;
            dto.Region = entity.Region;
            dto.PostalCode = entity.PostalCode;
            dto.Country = entity.Country;
            dto.HomePhone = entity.HomePhone;
            dto.Extension = entity.Extension;
            dto.Photo = entity.Photo;
            dto.Notes = entity.Notes;
            dto.ReportsTo = entity.ReportsTo;
            dto.PhotoPath = entity.PhotoPath;
            return dto;
        }

        public override Employee Assemble(Employee entity, EmployeeDto dto)
        {
            // A null entity, which the base list form passes, yields a new Employee. A given
            // entity is overwritten in place and returned.
            if (entity == null)
            {
                entity = new Employee();
            }
            // The key is set from the DTO like every other member, so a passed entity takes the
            // DTO's EmployeeID. DtoKey is not read on this path.
            entity.EmployeeID = dto.EmployeeID;
            entity.LastName = dto.LastName;
            entity.FirstName = dto.FirstName;
            entity.Title = dto.Title;
            entity.TitleOfCourtesy = dto.TitleOfCourtesy;
            entity.BirthDate = dto.BirthDate;
            entity.HireDate = dto.HireDate;
            entity.Address = dto.Address;
            entity.City = dto.City;
            entity.Region = dto.Region;
            entity.PostalCode = dto.PostalCode;
            entity.Country = dto.Country;
            entity.HomePhone = dto.HomePhone;
            entity.Extension = dto.Extension;
            entity.Photo = dto.Photo;
            entity.Notes = dto.Notes;
            entity.ReportsTo = dto.ReportsTo;
            entity.PhotoPath = dto.PhotoPath;
            return entity;
        }
    }
}
