/*
 * Abstract base types for data transfer objects: a root type, a generic variant keyed by a primary
 * key of any type, and an int-keyed shorthand.
 */
namespace TelroVo.Core.Mobile.Abstractions.Models
{
    public abstract class WKEntityBase
    {
        public WKEntityBase()
        {
        }

        public static void Localize(WKEntityBase dto, int languageId)
        {

        }
    }

    public abstract class WKEntityDto : WKEntityDto<int>
    {
        public WKEntityDto()
        {
        }

        public WKEntityDto(int id) : base(id)
        {
        }
    }

    public abstract class WKEntityDto<TPrimaryKey> : WKEntityBase
    {
        public WKEntityDto()
        {
        }

        /// <summary>
        /// Without this constructor, Id stays default(TPrimaryKey), such as 0 for int.
        /// </summary>
        public WKEntityDto(TPrimaryKey id)
        {
            Id = id;
        }

        public TPrimaryKey Id { get; set; }
    }

}
