/*
 * Holds a user profile for identification. The id is fixed at construction, every other attribute
 * is freely settable and most are nullable, and CustomAttributes holds any extra data.
 * SetFirstVisitDate takes the first-visit value in several raw forms and turns each into
 * FirstVisitDate.
 */
using System;

namespace LanveDex;

public class User
{
    public string UserID { get; private set; }
    public string Email { get; set; }
    public string UserHash { get; set; }
    public string Gender { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public DateTime? SignUpDate { get; set; }
    public string Title { get; set; }
    public string Role { get; set; }
    public int? Score { get; set; }
    public string SubscriptionId { get; set; }
    public string Phone { get; set; }
    public string CountryCode { get; set; }
    public string CountryName { get; set; }
    public string StateCode { get; set; }
    public string StateName { get; set; }
    public string City { get; set; }
    public string Street { get; set; }
    public string Continent { get; set; }
    public string PostalCode { get; set; }
    public string RegionName { get; set; }
    public string TimeZone { get; set; }
    public double? Latitude { get; set; }
    public double? Longitude { get; set; }
    public string Organization { get; set; }
    public string OrganizationEmployees { get; set; }
    public string OrganizationRevenue { get; set; }
    public string OrganizationIndustry { get; set; }
    public string OrganizationSicCode { get; set; }
    public int? OrganizationDuns { get; set; }
    public string AccountId { get; set; }
    public DateTime? FirstVisitDate { get; set; }
    public string SfdcContactId { get; set; }
    public Dictionary<string, object> CustomAttributes { get; set; }

    public User(string id)
    {
        UserID = id;
    }

    /// <summary>
    /// Only a boxed long, a string or a DateTime is recognized. Anything else, including null or a
    /// boxed int, leaves FirstVisitDate as it was.
    /// </summary>
    public void SetFirstVisitDate(object firstDateValue)
    {
        if (firstDateValue is long milliseconds)
        {
            // The long counts milliseconds since the Unix epoch in UTC and is then shifted to the
            // device's local time; for example, 3600000 is one hour past the epoch in UTC before
            // that shift.
            FirstVisitDate = DateTime.UnixEpoch.AddMilliseconds(milliseconds).ToLocalTime();
        }
        else if(firstDateValue is string dateString){

            // Parsing uses the current culture and throws FormatException when the text is not a
            // recognizable date.
            FirstVisitDate = DateTime.Parse(dateString);
        }
        else if (firstDateValue is DateTime dateValue)
        {
            FirstVisitDate = dateValue;
        }
    }
}
