using System;

using Com.Gainsight.PX.Mobile;


namespace LanveDex
{	
	/// <summary>
	/// Builds the Android SDK user from a User. Each field is copied only when it is not null;
	/// nothing here checks the values.
	/// </summary>
	static class AndroidUser
	{		
		/// <summary>
		/// Xuser must not be null; UserID is passed as it is, even when null.
		/// </summary>
		internal static Com.Gainsight.PX.Mobile.User GetUser(LanveDex.User Xuser)
		{

			//User(String id)
			Com.Gainsight.PX.Mobile.User user = new Com.Gainsight.PX.Mobile.User(Xuser.UserID);

			//putEmail	
			if (Xuser.Email!=null)
			{ user.PutEmail(Xuser.Email); }

			//User putIdentifyIdHash(String identifyIdHash)
			if (Xuser.UserHash != null)
			{ user.PutIdentifyIdHash(Xuser.UserHash); }

			//User putGender(User.Gender gender)
			if (Xuser.Gender != null)
			{
				// Matched case-insensitively, so "Male" and "MALE" both map to Male. Any other
				// text, including an empty string, sets NotSet; a null Gender sets nothing.
				switch (Xuser.Gender.ToLower())
				{
					case "male":
						user.PutGender(Com.Gainsight.PX.Mobile.User.Gender.Male);
						break;
					case "female":
						user.PutGender(Com.Gainsight.PX.Mobile.User.Gender.Female);
						break;
					case "other":
						user.PutGender(Com.Gainsight.PX.Mobile.User.Gender.Other);
						break;
					default:
						user.PutGender(Com.Gainsight.PX.Mobile.User.Gender.NotSet);
						break;
				}
			}

			//User putFirstName(String firstName)
			if (Xuser.FirstName != null)
			{ user.PutFirstName(Xuser.FirstName); }

			//User putLastName(String lastName)
			if (Xuser.LastName != null)
			{ user.PutLastName(Xuser.LastName); }

			//User putSignUpDate(Date signUpDate)
			if (Xuser.SignUpDate != null)
			{
				// ConvertToDate copies year through second into a Java Calendar in the device's
				// time zone; DateTimeKind is not consulted.
				user.PutSignUpDate(Xuser.SignUpDate.Value.ConvertToDate());
			}

			//User putTitle(String title)
			if (Xuser.Title != null)
			{ user.PutTitle(Xuser.Title); }

			//User putRole(String role)
			if (Xuser.Role != null)
			{ user.PutRole(Xuser.Role); }

			//User putScore(double score)
			if (Xuser.Score != null)
			{ user.PutScore(Xuser.Score.Value); }

			//User putSubscriptionId(String subscriptionId)
			if (Xuser.SubscriptionId != null)
			{ user.PutSubscriptionId(Xuser.SubscriptionId); }

			//User putPhone(String phone)
			if (Xuser.Phone != null)
			{ user.PutPhone(Xuser.Phone); }

			//User putCountryCode(String countryCode)
			if (Xuser.CountryCode != null)
			{ user.PutCountryCode(Xuser.CountryCode); }

			//User putCountryName(String countryName)
			if (Xuser.CountryName != null)
			{ user.PutCountryName(Xuser.CountryName); }

			//User putStateCode(String stateCode)
			if (Xuser.StateCode != null)
			{ user.PutStateCode(Xuser.StateCode); }

			//User putStateName(String stateName)
			if (Xuser.StateName != null)
			{ user.PutStateName(Xuser.StateName); }

			//User putCity(String city)
			if (Xuser.City != null)
			{ user.PutCity(Xuser.City); }

			//User putStreet(String street)
			if (Xuser.Street != null)
			{ user.PutStreet(Xuser.Street); }

			//User putContinentCode(String continentCode)
			if (Xuser.Continent != null)
			{ user.PutContinentCode(Xuser.Continent); }

			//User putPostalCode(String postalCode)
			if (Xuser.PostalCode != null)
			{ user.PutPostalCode(Xuser.PostalCode); }

			//User putRegionName(String regionName)
			if (Xuser.RegionName != null)
			{ user.PutRegionName(Xuser.RegionName); }

			//User putLatitude(double latitude)
			if (Xuser.Latitude != null)
			{
				// Latitude and longitude are set independently, so one can be sent without the
				// other.
				user.PutLatitude(Xuser.Latitude.Value);
			}

			//User putLongitude(double longitude)
			if (Xuser.Longitude != null)
			{
				user.PutLongitude(Xuser.Longitude.Value);
			}

			//User putTimeZone(String timeZone)
			if (Xuser.TimeZone != null)
			{ user.PutTimeZone(Xuser.TimeZone); }

			//User putOrganizationName(String organizationName)
			if (Xuser.Organization != null)
			{ user.PutOrganizationName(Xuser.Organization); }

			//User putOrganizationEmployees(String organizationEmployees)
			if (Xuser.OrganizationEmployees != null)
			{ user.PutOrganizationEmployees(Xuser.OrganizationEmployees); }

			//User putOrganizationRevenue(String organizationRevenue)
			if (Xuser.OrganizationRevenue != null)
			{ user.PutOrganizationRevenue(Xuser.OrganizationRevenue); }

			//User putOrganizationIndustry(String organizationIndustry)
			if (Xuser.OrganizationIndustry != null)
			{ user.PutOrganizationIndustry(Xuser.OrganizationIndustry); }

			//User putOrganizationSicCode(String organizationSicCode)
			if (Xuser.OrganizationSicCode != null)
			{ user.PutOrganizationSicCode(Xuser.OrganizationSicCode); }

			//User putOrganizationDuns(long organizationDuns)
			if (Xuser.OrganizationDuns != null)
			{
				// The int widens to the long the SDK setter takes.
				user.PutOrganizationDuns(Xuser.OrganizationDuns.Value);
			}

			//User putAccountId(String accountId)
			if (Xuser.AccountId != null)
			{ user.PutAccountId(Xuser.AccountId); }

			//User putFirstVisitDate(Date firstVisitDate)
			if (Xuser.FirstVisitDate != null)
			{
				// SetFirstVisitDate turns epoch milliseconds into local time, so those local field
				// values are what reaches the Calendar.
				user.PutFirstVisitDate(Xuser.FirstVisitDate.Value.ConvertToDate());
			}

			//User putSfdcContactId(String sfdcContactId)
			if (Xuser.SfdcContactId != null)
			{ user.PutSfdcContactId(Xuser.SfdcContactId); }

			//User putCustomAttributes(Map<String, Object> customAttributes)
			if (Xuser.CustomAttributes != null)
			{ user.PutCustomAttributes(Xuser.CustomAttributes.ToIDictionaryWithJavaObject()); }


			return user;
		}		
    }
}
