/*
 * Declares a view that exposes the user's account fields as read-write strings. A presenter can
 * fill them and read back the user's edits. The view is also a smart part and disposable.
 */
using OpenNETCF.IoC.UI;
using Dorvodor.PocketIQ.Infrastructure.Views;
using System;

namespace Dorvodor.PocketIQ.Main.Views
{
    public interface IAccountDetailsView : IPocketView, ISmartPart, IDisposable
    {
        // User account properties modified from view
        string Username { get; set; }
        string FullName { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string PostalCode { get; set; }
        string CompanyName { get; set; }
        string UserPhone { get; set; }
        string Email { get; set; }
        string OrgReference { get; set; }
        string Country { get; set; }
        string Region { get; set; }
        string CompanyPhone { get; set; }
    }
}
