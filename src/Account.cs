using System;
using System.Collections.Generic;

namespace LanveDex
{
    /// <summary>
    /// The Accounts feature is a way to group users under their respective organizations and update the Account attributes that are relevant to the accounts of the users in your product. Accounts provide you the flexibility to group users under the organizations and drive account-based engagement apart from the traditional user-based engagements.
    /// </summary>
    public class Account
    {
        /// <summary>
        /// AccountID is a unique attribute used to identify SessionPX Account in your client product.
        /// </summary>
        public string AccountID { get; private set; }

        /// <summary>
        /// Name is SessionPX Account name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// TrackedSubscriptionId is a plan Id of the organization SessionPX Account belongs to.
        /// </summary>
        public string TrackedSubscriptionId { get; set; }

        /// <summary>
        /// Industry of the SessionPX Account organization
        /// </summary>
        public string Industry { get; set; }

        /// <summary>
        /// NumberOfEmployees is an approximate number of employees in SessionPX Account organization.
        /// </summary>
        public int? NumberOfEmployees { get; set; }

        /// <summary>
        /// SicCode is the 8-digit number associated with a SessionPX Account’s industry.
        /// </summary>
        public string SicCode { get; set; }

        /// <summary>
        /// WebSite is the URL of the Account’s organization website
        /// </summary>
        public string WebSite { get; set; }

        /// <summary>
        /// NaicsCode is a six-digit North American Industry Classification System (NAICS) code to classify business establishments for industry analytics.
        /// </summary>
        public string NaicsCode { get; set; }

        /// <summary>
        /// Plan is the organization’s plan within your product eg. Free, Startup, Gold, or Platinum
        /// </summary>
        public string Plan { get; set; }

        /// <summary>
        /// CountryCode is a SessionPX Account organization country in ISO 3166-1 Alpha-2 format.
        /// </summary>
        public string CountryCode { get; set; }

        /// <summary>
        /// CountryName is a SessionPX Account organization country.
        /// </summary>
        public string CountryName { get; set; }

        /// <summary>
        /// StateCode is a SessionPX Account organization state.
        /// </summary>
        public string StateCode { get; set; }

        /// <summary>
        /// StateName is full name of the SessionPX Account organization state.
        /// </summary>
        public string StateName { get; set; }

        /// <summary>
        /// City is the SessionPX Account organization city.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Street is the SessionPX Account organization street.
        /// </summary>
        public string Street { get; set; }

        /// <summary>
        /// StreetName is the SessionPX Account organization street name
        /// </summary>
        public string StreetName { get; set; }

        /// <summary>
        /// Continent is the SessionPX Account organization continent.
        /// </summary>
        public string Continent { get; set; }

        /// <summary>
        /// PostalCode is the SessionPX Account organization postal code.
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// RegionName is the region name of the SessionPX Account organization.
        /// </summary>
        public string RegionName { get; set; }

        /// <summary>
        /// TimeZone is the preferred timezone of the SessionPX Account organization.
        /// </summary>
        public string TimeZone { get; set; }

        /// <summary>
        /// Latitude is the latitude value of SessionPX Account organization.
        /// </summary>
        public Double? Latitude { get; set; }

        /// <summary>
        /// Longitude is the longitude value of SessionPX Account organization.
        /// </summary>
        public Double? Longitude { get; set; }

        /// <summary>
        /// SfdcId is an optional attribute which is applicable if you have SessionPX integration with your Salesforce product.
        /// </summary>
        public string SfdcId { get; set; }

        /// <summary>
        /// CustomAttributes are your key-value pairs of Account custom attributes
        /// </summary>
        public Dictionary<String, Object> CustomAttributes { get; set; }

        /// <summary>
        /// Initialize a SessionPX account.
        /// </summary>
        /// <param name="id">SessionPX Account identifier</param>
        public Account(string id)
        {
            // Only this constructor sets AccountID, since its setter is private. The id is stored
            // exactly as passed, with no check for null, empty or duplicate values, so uniqueness
            // is not enforced here. Every other property starts unset: the strings,
            // NumberOfEmployees, Latitude and Longitude are all null. CustomAttributes is also
            // null rather than an empty dictionary, so a caller must assign a dictionary before
            // adding entries to it. No property is checked for format or range here. SicCode,
            // NaicsCode and CountryCode accept any string, and Latitude and Longitude accept any
            // double.
            AccountID = id;
        }
    }
}
