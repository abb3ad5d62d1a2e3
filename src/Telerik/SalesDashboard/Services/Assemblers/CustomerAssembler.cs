/*
 * Maps a Customer to a CustomerDto and back by copying its ten members one by one. The list forms
 * come from the Assembler base class, which calls these two methods for each element.
 */
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public class CustomerAssembler : Assembler<CustomerDto, Customer>, ICustomerAssembler
    {
        /// <summary>
        /// Copies the scalar members; DtoKey is the key as text.
        /// </summary>
        public override CustomerDto Assemble(Customer entity)
        {
            CustomerDto dto = new CustomerDto();
            // The key is already text, so DtoKey is CustomerID unchanged; a null CustomerID gives
            // a null DtoKey.
            dto.DtoKey = entity.CustomerID;
            dto.CustomerID = entity.CustomerID;
            dto.CompanyName = entity.CompanyName;
            dto.ContactName = entity.ContactName;
            dto.ContactTitle = entity.ContactTitle;
            dto.Address = entity.Address;
            dto.City = entity.City;
            dto.Region = entity.Region;
            dto.PostalCode = entity.PostalCode;
            dto.Country = entity.Country;
            dto.Phone = entity.Phone;
            return dto;
        }

        public override Customer Assemble(Customer entity, CustomerDto dto)
        {
            // A null entity, which the base list form passes, yields a new Customer. A given
            // entity is updated in place and returned.
            if (entity == null)
            {
                entity = new Customer();
            }
            // The key is copied like any other member, so a passed entity takes the DTO's
            // CustomerID. DtoKey is never read on this path.
            entity.CustomerID = dto.CustomerID;
            entity.CompanyName = dto.CompanyName;
            entity.ContactName = dto.ContactName;
            entity.ContactTitle = dto.ContactTitle;
            entity.Address = dto.Address;
            entity.City = dto.City;
            entity.Region = dto.Region;
            entity.PostalCode = dto.PostalCode;
            entity.Country = dto.Country;
            entity.Phone = dto.Phone;
            return entity;
        }
    }
}
