/*
 * Plain data holder for the registered organisation and user, written to and read from Owner.xml
 * by OwnerSettings through XmlSerializer.
 */
namespace Dorvodor.PocketIQ.Common
{
    /// <summary>
    /// The organisation and user the device is registered to.
    /// </summary>
    public class Owner
    {
        public string FullName { get; set; }
        public string Username { get; set; }
        public string Email { get; set; }
        public string UserPhone { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        /// <summary>
        /// PrintCommon joins City, Region and PostalCode into one comma-separated header line and
        /// skips the empty ones.
        /// </summary>
        public string City { get; set; }
        public string Region { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public string OrganizationName { get; set; }
        public string OrganizationReference { get; set; }
        public string CompanyPhone { get; set; }
    }
}
