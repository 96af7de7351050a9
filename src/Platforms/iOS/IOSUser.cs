/*
 * Converts a shared User into a PXKit.PXUser for the iOS side. GetIOSUser builds the native user
 * from UserID, then copies each remaining field only when it is non-null, so absent values keep
 * the native defaults rather than being overwritten with null.
 */
using System;
using LanveDex;

static class IOSUser
{
    internal static PXKit.PXUser GetIOSUser(User Xuser)
    {
        // UserID goes to the constructor and is the one value copied without a null check.
        PXKit.PXUser User = new PXKit.PXUser(Xuser.UserID);

        if (Xuser.Email != null) { User.Email = Xuser.Email; }
        if (Xuser.UserHash != null) { User.UserHash = Xuser.UserHash; }
        if (Xuser.Gender != null) { User.Gender = Xuser.Gender; }
        if (Xuser.FirstName != null) { User.FirstName = Xuser.FirstName; }
        if (Xuser.LastName != null) { User.LastName = Xuser.LastName; }
        // The nullable date is unwrapped only after the null check and converted by
        // DateTimeToNSDate, which treats an Unspecified kind as UTC: a value of 09:00 with no kind
        // becomes 09:00 UTC, not 09:00 local time.
        if (Xuser.SignUpDate != null) { User.SignUpDate = ((DateTime)Xuser.SignUpDate).DateTimeToNSDate(); }
        if (Xuser.Title != null) { User.Title = Xuser.Title; }
        if (Xuser.Role != null) { User.Role = Xuser.Role; }
        // Score, Latitude, Longitude and OrganizationDuns are cast to NSNumber, whereas
        // OrganizationEmployees and OrganizationRevenue are assigned directly.
        if (Xuser.Score != null) { User.Score = (Foundation.NSNumber)Xuser.Score; }
        if (Xuser.SubscriptionId != null) { User.SubscriptionId = Xuser.SubscriptionId; }
        if (Xuser.Phone != null) { User.Phone = Xuser.Phone; }
        if (Xuser.CountryCode != null) { User.CountryCode = Xuser.CountryCode; }
        if (Xuser.CountryName != null) { User.CountryName = Xuser.CountryName; }
        if (Xuser.StateCode != null) { User.StateCode = Xuser.StateCode; }
        if (Xuser.StateName != null) { User.StateName = Xuser.StateName; }
        if (Xuser.City != null) { User.City = Xuser.City; }
        if (Xuser.Street != null) { User.Street = Xuser.Street; }
        if (Xuser.Continent != null) { User.Continent = Xuser.Continent; }
        if (Xuser.PostalCode != null) { User.PostalCode = Xuser.PostalCode; }
        if (Xuser.RegionName != null) { User.RegionName = Xuser.RegionName; }
        if (Xuser.TimeZone != null) { User.TimeZone = Xuser.TimeZone; }
        if (Xuser.Latitude != null) { User.Latitude = (Foundation.NSNumber)Xuser.Latitude; }
        if (Xuser.Longitude != null) { User.Longitude = (Foundation.NSNumber)Xuser.Longitude; }
        if (Xuser.Organization != null) { User.Organization = Xuser.Organization; }
        if (Xuser.OrganizationEmployees != null) { User.OrganizationEmployees = Xuser.OrganizationEmployees; }
        if (Xuser.OrganizationRevenue != null) { User.OrganizationRevenue = Xuser.OrganizationRevenue; }
        if (Xuser.OrganizationIndustry != null) { User.OrganizationIndustry = Xuser.OrganizationIndustry; }
        if (Xuser.OrganizationSicCode != null) { User.OrganizationSicCode = Xuser.OrganizationSicCode; }
        if (Xuser.OrganizationDuns != null) { User.OrganizationDuns = (Foundation.NSNumber)Xuser.OrganizationDuns; }
        if (Xuser.AccountId != null) { User.AccountId = Xuser.AccountId; }
        if (Xuser.FirstVisitDate != null) { User.FirstVisitDate = ((DateTime)Xuser.FirstVisitDate).DateTimeToNSDate(); }
        if (Xuser.SfdcContactId != null) { User.SfdcContactId = Xuser.SfdcContactId; }
        // Same conversion as for accounts: unsupported values become ToString text, failing
        // entries are dropped, and a failed conversion leaves CustomAttributes null.
        if (Xuser.CustomAttributes != null) { User.CustomAttributes = DictionaryExtensionsClass.ToNSDictionary(Xuser.CustomAttributes); }

        return User;
    }
}
