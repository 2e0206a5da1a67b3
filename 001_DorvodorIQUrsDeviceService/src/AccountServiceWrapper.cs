/*
 * Maps each account-service call to a UserResponseCode plus an out value. The inherited Invoke
 * runs one proxy call and yields an int code together with the call's return value. UserResult and
 * GetOrg then let an ErrorCode that is actually present in the reply override that code.
 * ResetPassword uses its bare int reply only when the code is 0. The two list getters return
 * Invoke's code unchanged.
 */
using System.Collections.Generic;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// IAccountServiceWrapper over the Account proxy at serviceAddress + "Account.svc". A
    /// response's ErrorCode, when present, is the code returned. Out values are never null.
    /// </summary>
    public class AccountServiceWrapper : ServiceWrapperBase<Account>, IAccountServiceWrapper
    {
        public AccountServiceWrapper(string serviceAddress)
            : base(serviceAddress, "Account.svc")
        {
        }

        public UserResponseCode AuthenticateUser(string username, string password, out SO_UserDetails userDetails)
        {
            int code = Invoke(c => c.UserAuthenticate(username, password), out userDetails);

            return UserResult(code, ref userDetails);
        }

        public UserResponseCode ResetPassword(string username)
        {
            int result;

            int code = Invoke(c => c.PasswordReset(username), out result);

            // Worked example: a code of 0 with a reply of 4 returns 4, while a code of 2 returns 2
            // and the reply is ignored.
            return (UserResponseCode)(code == 0 ? result : code);
        }

        public UserResponseCode CreateAccount(SO_AccountDetail accountDetail, out SO_UserDetails userDetails)
        {
            int code = Invoke(c => c.AccountCreate(accountDetail), out userDetails);

            return UserResult(code, ref userDetails);
        }

        public UserResponseCode GetCountries(out List<SO_Country> countries)
        {
            SO_Country[] result;

            int code = Invoke(c => c.CountriesGet(), out result);

            // The List constructor copies the array, and a null result becomes an empty list. Null
            // entries inside a non-null array are kept.
            countries = new List<SO_Country>(result ?? new SO_Country[0]);

            return (UserResponseCode)code;
        }

        public UserResponseCode GetRegions(string countryCode, out List<SO_Region> regions)
        {
            SO_Region[] result;

            int code = Invoke(c => c.RegionsGet(countryCode), out result);

            regions = new List<SO_Region>(result ?? new SO_Region[0]);

            return (UserResponseCode)code;
        }

        public UserResponseCode GetOrg(string orgReference, out SO_OrgDetails orgDetails)
        {
            int code = Invoke(c => c.OrgGet(orgReference), out orgDetails);

            // Follows the same rule as UserResult, written out again here for SO_OrgDetails.
            if (orgDetails == null)
                orgDetails = new SO_OrgDetails();
            else if (orgDetails.ErrorCodeSpecified)
                code = orgDetails.ErrorCode;

            return (UserResponseCode)code;
        }

        public UserResponseCode GetUser(SO_DeviceOrgUser user, out SO_UserDetails userDetails)
        {
            int code = Invoke(c => c.UserGet(user), out userDetails);

            return UserResult(code, ref userDetails);
        }

        /// <summary>
        /// The reply's code wins even over a nonzero Invoke code: a code of 0 with ErrorCode 3
        /// present returns 3. A null reply keeps Invoke's code and hands back an empty object. The
        /// enum cast accepts any int, including values that no UserResponseCode member names.
        /// </summary>
        private static UserResponseCode UserResult(int code, ref SO_UserDetails userDetails)
        {
            if (userDetails == null)
                userDetails = new SO_UserDetails();
            else if (userDetails.ErrorCodeSpecified)
                code = userDetails.ErrorCode;

            return (UserResponseCode)code;
        }
    }
}
