using System;
using Com.Gainsight.PX.Mobile;


namespace LanveDex
{
	/// <summary>
	/// Builds the Android SDK account from an Account. Each field is copied only when it is not
	/// null, so unset fields are never sent as null.
	/// </summary>
	static class AndroidAccount
	{
		/// <summary>
		/// Xaccount must not be null, as its fields are read without a check.
		/// </summary>
		internal static Com.Gainsight.PX.Mobile.Account GetAccount(LanveDex.Account Xaccount)
		{
			//Account(String accountId);
			Com.Gainsight.PX.Mobile.Account account = new Com.Gainsight.PX.Mobile.Account(Xaccount.AccountID);

			//Account putName(String name);
			if (Xaccount.Name != null)
			{ account.PutName(Xaccount.Name); }

			//Account putIndustry(String industry);
			if (Xaccount.Industry != null)
			{ account.PutIndustry(Xaccount.Industry); }

			//Account putEmployees(long employees);
			if (Xaccount.NumberOfEmployees != null)
			{
				account.PutEmployees(Xaccount.NumberOfEmployees.Value);
			}

			//Account putSubscriptionId(String subscriptionId);
			if (Xaccount.TrackedSubscriptionId != null)
			{ account.PutSubscriptionId(Xaccount.TrackedSubscriptionId); }

			//Account putSicCode(String sicCode);
			if (Xaccount.SicCode != null)
			{ account.PutSicCode(Xaccount.SicCode); }

			//Account putWebsite(String website);
			if (Xaccount.WebSite != null)
			{ account.PutWebsite(Xaccount.WebSite); }

			//Account putNaicsCode(String naicsCode);
			if (Xaccount.NaicsCode != null)
			{ account.PutNaicsCode(Xaccount.NaicsCode); }

			//Account putPlan(String plan);
			if (Xaccount.Plan != null)
			{ account.PutPlan(Xaccount.Plan); }

			//Account putCountryCode(String countryCode);
			if (Xaccount.CountryCode != null)
			{ account.PutCountryCode(Xaccount.CountryCode); }

			//Account putCountryName(String countryName);
			if (Xaccount.CountryName != null)
			{ account.PutCountryName(Xaccount.CountryName); }

			//Account putStateCode(String stateCode);
			if (Xaccount.StateCode != null)
			{ account.PutStateCode(Xaccount.StateCode); }

			//Account putStateName(String stateName);
			if (Xaccount.StateName != null)
			{ account.PutStateName(Xaccount.StateName); }

			//Account putCity(String city);
			if (Xaccount.City != null)
			{ account.PutCity(Xaccount.City); }

			//Account putStreet(String street);
			if (Xaccount.Street != null)
			{ account.PutStreet(Xaccount.Street); }

			//Account putContinent(String continent);
			if (Xaccount.Continent != null)
			{ account.PutContinent(Xaccount.Continent); }

			//Account putPostalCode(String postalCode);
			if (Xaccount.PostalCode != null)
			{ account.PutPostalCode(Xaccount.PostalCode); }

			//Account putRegionName(String regionName);
			if (Xaccount.RegionName != null)
			{ account.PutRegionName(Xaccount.RegionName); }

			//Account putTimeZone(String timeZone);
			if (Xaccount.TimeZone != null)
			{ account.PutTimeZone(Xaccount.TimeZone); }

			//Account putLatitude(double latitude);
			if (Xaccount.Latitude != null)
			{
				// Latitude and longitude are set independently, so one can be sent without the
				// other.
				account.PutLatitude(Xaccount.Latitude.Value);
			}

			//Account putLongitude(double longitude);
			if (Xaccount.Longitude != null)
			{
				account.PutLongitude(Xaccount.Longitude.Value);
			}

			//Account putSfdcContactId(String sfdcContactId);
			if (Xaccount.SfdcId != null)
			{
				// SfdcId is sent through the SDK's contact id setter.
				account.PutSfdcContactId(Xaccount.SfdcId);
			}

			//Account putCustomAttributes(Map<String, Object> customAttributes);
			if (Xaccount.CustomAttributes != null)
			{
				// Values that are null, or of a type ToIDictionaryWithJavaObject does not handle,
				// such as float or decimal, are dropped.
				account.PutCustomAttributes(Xaccount.CustomAttributes.ToIDictionaryWithJavaObject());
			}


			return account;
		}
	}
}
