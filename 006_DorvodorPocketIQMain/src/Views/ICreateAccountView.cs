/*
 * Account-registration form whose fields are plain read-write properties, read back when
 * CreateAccount fires. Country and region lists are supplied separately, through ShowCountries and
 * ShowRegions, and CountrySelected reports a country choice in between. Login is a payload-free
 * route to sign-in.
 */
using System;
using System.Collections.Generic;
using Dorvodor.PocketIQ.Infrastructure.Interfaces;
using Dorvodor.PocketIQ.Infrastructure.Views;
using OpenNETCF.IoC.UI;
using Dorvodor.IQ.Common;
using Dorvodor.IQ.Urs.AccountService;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface ICreateAccountView : ISmartPart, IPocketView
    {
        event EventHandler CountrySelected;
        event EventHandler CreateAccount;
        event EventHandler Login;

        bool HasOrgReference { get; set; }
        bool UpdatingCountries { get; set; }

        /// <summary>
        /// Countries, a CountrySelection array, is separate from the SO_Country list given to
        /// ShowCountries and from the single SO_Country in Country.
        /// </summary>
        CountrySelection[] Countries { get; set; }
        string Username { get; set; }
        /// <summary>
        /// Password1 and Password2 are independent properties, and nothing in the interface ties
        /// them to each other.
        /// </summary>
        string Password1 { get; set; }
        string Password2 { get; set; }
        string FullName { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string RegionDescription { get; set; }
        string PostalCode { get; set; }
        string CompanyName { get; set; }
        string PhoneNumber { get; set; }
        string Email { get; set; }
        string OrgReference { get; set; }

        SO_Country Country { get; set; }
        SO_Region Region { get; set; }

        void ShowCountries(List<SO_Country> countries);
        void ShowRegions(List<SO_Region> regions);
    }
}
