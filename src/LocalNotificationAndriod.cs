/*
 * Schedules localized local notifications through AndroidNotificationManager at set clock times
 * chosen from the current hour. Each Schedule method picks a target time and a message from
 * ELVOVEXServiceController's language words, then passes both to ScheduleNotificationInDate, which
 * turns the target time into a delay in seconds from now. The first reminder can be later today,
 * while the second and third always land one and two days ahead.
 */
using UnityEngine;
using System;
using Fenvivan.Language;

public class LocalNotificationAndriod
{
    public LocalNotificationAndriod()
    {
    }

    public static void ScheduleFirstNotification()
    {
        ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance.LanguageWord;

        // Hours use the local clock from 0 to 23; for example at 9 the target is 13:00 today, at
        // 12 it is 17:00, at 16 it is 19:00, and from 17 onward it is noon tomorrow.
        int hour = System.DateTime.Now.Hour;
        if (hour < 11)
        {
            var date = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 13, 0, 0);
            LocalNotificationAndriod.ScheduleNotificationInDate(date, word.noti_1_body_1);
        }
        else if (hour < 15)
        {
            var date = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 17, 0, 0);
            LocalNotificationAndriod.ScheduleNotificationInDate(date, word.noti_1_body_2);
        }
        else if (hour < 17)
        {
            var date = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 19, 0, 0);
            LocalNotificationAndriod.ScheduleNotificationInDate(date, word.noti_1_body_3);
        }
        else
        {
            // Adding a day before reading the year, month and day handles month and year ends.
            var date = System.DateTime.Now.AddDays(1);
            var dateSchedule = new System.DateTime(date.Year, date.Month, date.Day, 12, 0, 0);

            LocalNotificationAndriod.ScheduleNotificationInDate(dateSchedule, word.noti_1_body_4);
        }
    }

    public static void ScheduleSecondNotification()
    {
        Fenvivan.Language.ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance.LanguageWord;

        // Always the next day: before noon at 12:30, from noon to 16:59 at 17:30, and from 17:00
        // onward at 19:00.
        int hour = System.DateTime.Now.Hour;
        if (hour < 12)
        {
            var date = System.DateTime.Now.AddDays(1);
            var dateSchedule = new System.DateTime(date.Year, date.Month, date.Day, 12, 30, 0);

            LocalNotificationAndriod.ScheduleNotificationInDate(dateSchedule, word.noti_2_body_1);
        }
        else if (hour < 17)
        {
            var date = System.DateTime.Now.AddDays(1);
            var dateSchedule = new System.DateTime(date.Year, date.Month, date.Day, 17, 30, 0);

            LocalNotificationAndriod.ScheduleNotificationInDate(dateSchedule, word.noti_2_body_2);
        }
        else
        {
            var date = System.DateTime.Now.AddDays(1);
            var dateSchedule = new System.DateTime(date.Year, date.Month, date.Day, 19, 0, 0);

            LocalNotificationAndriod.ScheduleNotificationInDate(dateSchedule, word.noti_2_body_3);
        }
    }

    public static void ScheduleThirdNotification()
    {
        Fenvivan.Language.ELVOVEXGameLanguageWord word = ELVOVEXServiceController.getInstance.LanguageWord;

        int hour = System.DateTime.Now.Hour;
        // Same hour bands as the second reminder, but two days ahead.
        if (hour < 12)
        {
            var date = System.DateTime.Now.AddDays(2);
            var dateSchedule = new System.DateTime(date.Year, date.Month, date.Day, 12, 30, 0);

            LocalNotificationAndriod.ScheduleNotificationInDate(dateSchedule, word.noti_3_body_1);
        }
        else if (hour < 17)
        {
            var date = System.DateTime.Now.AddDays(2);
            var dateSchedule = new System.DateTime(date.Year, date.Month, date.Day, 17, 30, 0);

            LocalNotificationAndriod.ScheduleNotificationInDate(dateSchedule, word.noti_3_body_2);
        }
        else
        {
            var date = System.DateTime.Now.AddDays(2);
            var dateSchedule = new System.DateTime(date.Year, date.Month, date.Day, 19, 0, 0);

            LocalNotificationAndriod.ScheduleNotificationInDate(dateSchedule, word.noti_3_body_3);
        }
    }

    public static void ScheduleNotificationInDate(System.DateTime date, string body)
    {
        var diff = System.DateTime.Now;
        // The delay is the target minus now; for example, at 9:00 with a 13:00 target it is 14400
        // seconds.
        double second = date.Subtract(diff).TotalSeconds;

        // The fractional part of the seconds is dropped, and every notification gets the same
        // fixed title.
        AndroidNotificationManager.instance.ScheduleLocalNotification("Boru", body, (int)second);
    }

    public static void ClearNotification()
    {
        // Cancels every pending local notification, not only those scheduled here.
        AndroidNotificationManager.instance.CancelAllLocalNotifications();
    }
}
