// Stand-in for the registration/account server's logic: accounts, organisations and device
// registrations kept in memory while it runs, and the software manifest read from a folder.
// Application product keys are never identified or registered, and no activation code is issued.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.IQ.Urs.DeviceService;

namespace UrsServer
{
    /// <summary>
    /// One public method per SOAP operation, named and typed as in the client proxies. Calls
    /// are serialised by the caller (lock on this instance).
    /// </summary>
    public class UrsService
    {
        private const string KeyStatusRegistered = "Registered";
        private const string KeyStatusUnregistered = "Unregistered";
        private const string ModelsNamespace = "http://schemas.datacontract.org/2004/07/URS.Models";

        private readonly Dictionary<string, DeviceRecord> devices = new Dictionary<string, DeviceRecord>();
        private readonly string filesAddress;
        private readonly string manifestFolder;
        private readonly Dictionary<string, SO_OrgDetails> orgs = new Dictionary<string, SO_OrgDetails>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, UserRecord> users = new Dictionary<string, UserRecord>(StringComparer.OrdinalIgnoreCase);
        private int nextOrgReference = 100001;

        public UrsService(string manifestFolder, string filesAddress)
        {
            this.manifestFolder = manifestFolder;
            this.filesAddress = filesAddress;
        }

        // Device.svc ----------------------------------------------------------

        public SO_DeviceAppIdentifyResp AppIdentify(SO_DeviceAppIdentifyReq payload)
        {
            // licence server: product keys are always refused
            return new SO_DeviceAppIdentifyResp { ErrorCode = (int)DeviceResponseCode.ProductKeyNotAccepted, ErrorCodeSpecified = true };
        }

        public SO_DeviceAppRegisterResp AppRegister(SO_DeviceAppRegisterReq payload)
        {
            // licence server: always refused, no activation code
            return new SO_DeviceAppRegisterResp { ErrorCode = (int)RegistrationResponseCode.ProductKeyNotAccepted, ErrorCodeSpecified = true };
        }

        public SO_AppRegistered AppsRegisteredGet(SO_DeviceAuth model)
        {
            // no application is ever registered here
            return new SO_AppRegistered { Apps = new AppRegistered[0], ErrorCode = 0, ErrorCodeSpecified = true };
        }

        public SO_DeviceDetails DeviceRegister(SO_DeviceRegister model)
        {
            var details = new SO_DeviceDetails { ErrorCodeSpecified = true };
            UserRecord user;

            if (model == null || !model.ProductIdSpecified || !model.SerialNumberSpecified)
                details.ErrorCode = (int)RegistrationResponseCode.InvalidRequest;
            else if (model.UserName == null || !users.TryGetValue(model.UserName, out user))
                details.ErrorCode = (int)RegistrationResponseCode.UserNotFound;
            else if (model.OrgReference != null && !orgs.ContainsKey(model.OrgReference))
                details.ErrorCode = (int)RegistrationResponseCode.OrgNotFound;
            else if (model.OrgReference != null && !string.Equals(model.OrgReference, user.Details.OrgReference, StringComparison.OrdinalIgnoreCase))
                details.ErrorCode = (int)RegistrationResponseCode.UserNotFound;
            else
            {
                devices[DeviceKey(model.ProductId, model.SerialNumber)] = new DeviceRecord
                {
                    Nickname = model.DeviceNickname,
                    OrgReference = user.Details.OrgReference,
                    UserName = user.Details.Username
                };

                details.DeviceNickname = model.DeviceNickname;
                details.KeyStatus = KeyStatusRegistered;
                Console.WriteLine("  device {0}/{1} registered to {2}", model.ProductId, model.SerialNumber, user.Details.Username);
            }

            return details;
        }

        public SO_DeviceStatus DeviceStatusGet(SO_DeviceAuth model)
        {
            var status = new SO_DeviceStatus
            {
                ErrorCodeSpecified = true,
                IsLoanerSpecified = true,
                IsLockedSpecified = true,
                KeyStatus = KeyStatusUnregistered
            };
            DeviceRecord device;

            if (model == null || !model.ProductIdSpecified || !model.SerialNumberSpecified)
                status.ErrorCode = (int)DeviceResponseCode.InvalidRequest;
            else if (devices.TryGetValue(DeviceKey(model.ProductId, model.SerialNumber), out device))
            {
                status.AssignedUserName = device.UserName;
                status.DeviceNickname = device.Nickname;
                status.KeyStatus = KeyStatusRegistered;
                status.OrgName = orgs[device.OrgReference].OrgName;
                status.OrgReference = device.OrgReference;
            }

            return status;
        }

        /// <summary>
        /// Items of manifest.xml in the manifest folder for the product and zone, changed after
        /// LastUpdateDt (an item without AppModifiedDt counts as changed when the file was).
        /// Relative links point at /files/ of this server.
        /// </summary>
        public SO_ManifestResp ManifestGet(SO_ManifestReq model)
        {
            var response = new SO_ManifestResp { ErrorCodeSpecified = true };
            var items = new List<ManifestItem>();
            string file = Path.Combine(manifestFolder, "manifest.xml");

            if (File.Exists(file))
            {
                ManifestItem[] all;

                using (var stream = File.OpenRead(file))
                    all = (ManifestItem[])new XmlSerializer(typeof(ManifestItem[]), new XmlRootAttribute("Manifest") { Namespace = ModelsNamespace }).Deserialize(stream);

                foreach (var item in all)
                {
                    DateTime modified = item.AppModifiedDtSpecified ? item.AppModifiedDt : File.GetLastWriteTime(file);

                    if (model.ProductIdSpecified && item.ProductIdSpecified && item.ProductId != model.ProductId)
                        continue;

                    if (!string.IsNullOrEmpty(item.AppZone) && !string.Equals(item.AppZone, model.ZoneCode, StringComparison.OrdinalIgnoreCase))
                        continue;

                    if (model.LastUpdateDtSpecified && modified <= model.LastUpdateDt)
                        continue;

                    item.AppLink = FileLink(item.AppLink);
                    item.GuideLink = FileLink(item.GuideLink);
                    item.LogoLink = FileLink(item.LogoLink);
                    items.Add(item);
                }
            }

            response.ErrorCode = items.Count == 0 ? (int)DeviceResponseCode.NoManifests : 0;
            response.Manifest = items.ToArray();

            return response;
        }

        // Account.svc ---------------------------------------------------------

        public SO_UserDetails UserAuthenticate(string username, string password)
        {
            UserRecord user;

            if (username != null && users.TryGetValue(username, out user) && user.Password == password)
                return Copy(user.Details);

            return new SO_UserDetails { ErrorCode = (int)UserResponseCode.InvalidCredentials, ErrorCodeSpecified = true };
        }

        public int PasswordReset(string username)
        {
            if (username == null || !users.ContainsKey(username))
                return (int)UserResponseCode.UserNotFound;

            // a real server would mail a temporary password; the password stays as it is
            Console.WriteLine("  password reset requested for {0}", username);
            return 0;
        }

        public SO_UserDetails AccountCreate(SO_AccountDetail model)
        {
            var error = new SO_UserDetails { ErrorCodeSpecified = true };

            if (model == null || string.IsNullOrEmpty(model.Username) || string.IsNullOrEmpty(model.Password))
            {
                error.ErrorCode = (int)UserResponseCode.InvalidRequest;
                return error;
            }

            if (users.ContainsKey(model.Username))
            {
                error.ErrorCode = (int)UserResponseCode.UsernameTaken;
                return error;
            }

            string orgReference;

            if (model.HasOrgReferenceSpecified && model.HasOrgReference)
            {
                if (model.OrgReference == null || !orgs.ContainsKey(model.OrgReference))
                {
                    error.ErrorCode = (int)UserResponseCode.OrgNotFound;
                    return error;
                }

                orgReference = orgs[model.OrgReference].OrgReference;
            }
            else
            {
                orgReference = (nextOrgReference++).ToString();
                orgs[orgReference] = new SO_OrgDetails
                {
                    Address1 = model.Address,
                    Address2 = model.Address2,
                    City = model.City,
                    Country = model.CountryCode,
                    ErrorCodeSpecified = true,
                    OrgName = string.IsNullOrEmpty(model.CompanyName) ? model.FullName : model.CompanyName,
                    OrgPhone = model.PhoneNumber,
                    OrgReference = orgReference,
                    PostalCode = model.PostalCode,
                    Region = model.Region
                };
            }

            var user = new UserRecord
            {
                Details = new SO_UserDetails
                {
                    Email = model.Email,
                    ErrorCodeSpecified = true,
                    FullName = model.FullName,
                    OrgReference = orgReference,
                    UserPhone = model.PhoneNumber,
                    Username = model.Username
                },
                Password = model.Password
            };

            users[model.Username] = user;
            Console.WriteLine("  account {0} created in organization {1}", model.Username, orgReference);

            return Copy(user.Details);
        }

        public SO_Country[] CountriesGet()
        {
            var countries = new List<SO_Country>();

            foreach (string country in Countries)
            {
                string[] parts = country.Split('|');
                countries.Add(new SO_Country { CountryCode = parts[0], Country = parts[1], RegionType = parts[2] });
            }

            return countries.ToArray();
        }

        public SO_Region[] RegionsGet(string countryCode)
        {
            var regions = new List<SO_Region>();

            foreach (string country in Countries)
            {
                string[] parts = country.Split('|');

                if (parts[0] != countryCode || parts[3].Length == 0)
                    continue;

                foreach (string region in parts[3].Split(';'))
                    regions.Add(new SO_Region { RegionCode = region.Substring(0, region.IndexOf(' ')), Region = region.Substring(region.IndexOf(' ') + 1) });
            }

            return regions.ToArray();
        }

        public SO_OrgDetails OrgGet(string orgReference)
        {
            SO_OrgDetails org;

            if (orgReference != null && orgs.TryGetValue(orgReference, out org))
                return org;

            return new SO_OrgDetails { ErrorCode = (int)UserResponseCode.OrgNotFound, ErrorCodeSpecified = true };
        }

        public SO_UserDetails UserGet(SO_DeviceOrgUser model)
        {
            UserRecord user;

            if (model != null && model.UserName != null && users.TryGetValue(model.UserName, out user)
                && (model.OrgReference == null || string.Equals(model.OrgReference, user.Details.OrgReference, StringComparison.OrdinalIgnoreCase)))
            {
                return Copy(user.Details);
            }

            return new SO_UserDetails { ErrorCode = (int)UserResponseCode.UserNotFound, ErrorCodeSpecified = true };
        }

        // ---------------------------------------------------------------------

        /// <summary>
        /// Code|name|region type|regions ("code name;...").
        /// </summary>
        private static readonly string[] Countries =
        {
            "US|United States|State|AL Alabama;AK Alaska;AZ Arizona;AR Arkansas;CA California;CO Colorado;CT Connecticut;DE Delaware;DC District of Columbia;FL Florida;GA Georgia;HI Hawaii;ID Idaho;IL Illinois;IN Indiana;IA Iowa;KS Kansas;KY Kentucky;LA Louisiana;ME Maine;MD Maryland;MA Massachusetts;MI Michigan;MN Minnesota;MS Mississippi;MO Missouri;MT Montana;NE Nebraska;NV Nevada;NH New Hampshire;NJ New Jersey;NM New Mexico;NY New York;NC North Carolina;ND North Dakota;OH Ohio;OK Oklahoma;OR Oregon;PA Pennsylvania;RI Rhode Island;SC South Carolina;SD South Dakota;TN Tennessee;TX Texas;UT Utah;VT Vermont;VA Virginia;WA Washington;WV West Virginia;WI Wisconsin;WY Wyoming",
            "CA|Canada|Province|AB Alberta;BC British Columbia;MB Manitoba;NB New Brunswick;NL Newfoundland and Labrador;NS Nova Scotia;NT Northwest Territories;NU Nunavut;ON Ontario;PE Prince Edward Island;QC Quebec;SK Saskatchewan;YT Yukon",
            "MX|Mexico|State|",
            "GB|United Kingdom|County|",
            "DE|Germany|State|",
            "AU|Australia|State|"
        };

        private static string DeviceKey(int productId, int serialNumber)
        {
            return productId + "/" + serialNumber;
        }

        private static SO_UserDetails Copy(SO_UserDetails details)
        {
            return new SO_UserDetails
            {
                Email = details.Email,
                ErrorCodeSpecified = true,
                FullName = details.FullName,
                OrgReference = details.OrgReference,
                UserPhone = details.UserPhone,
                Username = details.Username
            };
        }

        private string FileLink(string link)
        {
            if (string.IsNullOrEmpty(link) || link.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                return link;

            return filesAddress + Uri.EscapeDataString(link);
        }

        private class DeviceRecord
        {
            public string Nickname;
            public string OrgReference;
            public string UserName;
        }

        private class UserRecord
        {
            public SO_UserDetails Details;
            public string Password;
        }
    }
}
