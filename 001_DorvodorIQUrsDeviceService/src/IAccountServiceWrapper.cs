using System.Collections.Generic;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// The account service as the program calls it: blocking calls that report every failure as
    /// a response code, never as an exception.
    /// </summary>
    public interface IAccountServiceWrapper
    {
        UserResponseCode AuthenticateUser(string username, string password, out SO_UserDetails userDetails);

        UserResponseCode ResetPassword(string username);

        UserResponseCode CreateAccount(SO_AccountDetail accountDetail, out SO_UserDetails userDetails);

        UserResponseCode GetCountries(out List<SO_Country> countries);

        UserResponseCode GetRegions(string countryCode, out List<SO_Region> regions);

        UserResponseCode GetOrg(string orgReference, out SO_OrgDetails orgDetails);

        UserResponseCode GetUser(SO_DeviceOrgUser user, out SO_UserDetails userDetails);
    }
}
