#if __IOS__
using Foundation;
#endif
using System;

namespace LanveDex
{
    public static class DateConverter
    {
#if __IOS__
        public static NSDate DateTimeToNSDate(this DateTime date)
        {
            if (date.Kind == DateTimeKind.Unspecified)
                date = DateTime.SpecifyKind(date, DateTimeKind.Utc);

            return (NSDate)date;
        }

        public static DateTime NSDateToDateTime(this NSDate date)
        {
            DateTime reference = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return reference.AddSeconds(date.SecondsSinceReferenceDate).ToLocalTime();
        }
#endif
    }
}
