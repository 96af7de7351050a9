/*
 * Converts a shared Account into a PXKit.PXAccount for the iOS side. GetAccount creates the native
 * object from AccountID, then copies each remaining property only when it is non-null, so an
 * absent value leaves the native default in place instead of writing null.
 */
using System;
using LanveDex;

static class IOSAccount
{
    internal static PXKit.PXAccount GetAccount(Account Xaccount)
    {
        // AccountID goes to the constructor and is the one value copied without a null check.
        PXKit.PXAccount Account = new PXKit.PXAccount(Xaccount.AccountID);

        if (Xaccount.Name != null) { Account.Name = Xaccount.Name; }
        if (Xaccount.Industry != null) { Account.Industry = Xaccount.Industry; }
        if (Xaccount.NumberOfEmployees != null) { Account.NumberOfEmployees = (Foundation.NSNumber)Xaccount.NumberOfEmployees; }
        if (Xaccount.TrackedSubscriptionId != null) { Account.TrackedSubscriptionId = Xaccount.TrackedSubscriptionId; }
        if (Xaccount.SicCode != null) { Account.SicCode = Xaccount.SicCode; }
        if (Xaccount.WebSite != null) { Account.Website = Xaccount.WebSite; }
        if (Xaccount.NaicsCode != null) { Account.NaicsCode = Xaccount.NaicsCode; }
        if (Xaccount.Plan != null) { Account.Plan = Xaccount.Plan; }
        if (Xaccount.CountryCode != null) { Account.CountryCode = Xaccount.CountryCode; }
        if (Xaccount.CountryName != null) { Account.CountryName = Xaccount.CountryName; }
        if (Xaccount.StateCode != null) { Account.StateCode = Xaccount.StateCode; }
        if (Xaccount.StateName != null) { Account.StateName = Xaccount.StateName; }
        if (Xaccount.City != null) { Account.City = Xaccount.City; }
        if (Xaccount.Street != null) { Account.Street = Xaccount.Street; }
        if (Xaccount.Continent != null) { Account.Continent = Xaccount.Continent; }
        if (Xaccount.PostalCode != null) { Account.PostalCode = Xaccount.PostalCode; }
        if (Xaccount.RegionName != null) { Account.RegionName = Xaccount.RegionName; }
        if (Xaccount.TimeZone != null) { Account.TimeZone = Xaccount.TimeZone; }
        if (Xaccount.Latitude != null) { Account.Latitude = (Foundation.NSNumber)Xaccount.Latitude; }
        if (Xaccount.Longitude != null) { Account.Longitude = (Foundation.NSNumber)Xaccount.Longitude; }
        if (Xaccount.SfdcId != null) { Account.SfdcId = Xaccount.SfdcId; }
        // ToNSDictionary maps strings, numbers, bools and DateTime to Foundation objects and
        // anything else to its ToString text; a failing entry is dropped, and a failed conversion
        // returns null, leaving CustomAttributes null.
        if (Xaccount.CustomAttributes != null) { Account.CustomAttributes = DictionaryExtensionsClass.ToNSDictionary(Xaccount.CustomAttributes); }

        return Account;
    }
}
