using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
#if __IOS__
using ObjCRuntime;
#endif

namespace LanveDex
{
    public static class DictionaryExtensionsClass
    {
#if __IOS__
        public static Foundation.NSDictionary<Foundation.NSString, Foundation.NSObject> ToNSDictionary(Dictionary<string, object> properties)
        {
            if (properties == null) { return null; }
            try
            {
                Foundation.NSMutableDictionary<Foundation.NSString, Foundation.NSObject> Dictionary = new Foundation.NSMutableDictionary<Foundation.NSString, Foundation.NSObject>();

                foreach (string key in properties.Keys)
                {
                    object value = properties[key];

                    try
                    {
                        if (value is string @string)
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSString(@string));
                        }
                        else if (value is int @int)
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSNumber(@int));
                        }
                        else if (value is long @long)
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSNumber(@long));
                        }
                        else if (value is float @float)
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSNumber(@float));
                        }
                        else if (value is NFloat @nfloat)
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSNumber(@nfloat));
                        }
                        else if (value is double @double)
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSNumber(@double));
                        }
                        else if (value is bool @bool)
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSNumber(@bool));
                        }
                        else if (value is DateTime date)
                        {
                            Dictionary.Add(new Foundation.NSString(key), date.DateTimeToNSDate());
                        }
                        else
                        {
                            Dictionary.Add(new Foundation.NSString(key), new Foundation.NSString(value.ToString()));
                        }
                    }
                    catch (Exception e)
                    {
                        if (value != null)
                            e.Data.Add("value", value);
                    }
                }
                return Foundation.NSDictionary<Foundation.NSString, Foundation.NSObject>.FromObjectsAndKeys(Dictionary.Values, Dictionary.Keys);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Dictionary<string, object> ToDictionary(Foundation.NSDictionary<Foundation.NSString, Foundation.NSObject> properties)
        {
            if (properties == null) { return null; }
            try
            {
                Dictionary<string, object> Dictionary = new Dictionary<string, object>();

                foreach (Foundation.NSString key in properties.Keys)
                {
                    Dictionary[(string)key] = properties[key];
                }
                return Dictionary;
            }
            catch (Exception)
            {
                return null;
            }
        }
#endif
    }
}
