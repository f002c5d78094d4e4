/*
 * Shared helpers: a monitor lock that throws after a timeout, string constants, an invariant date
 * format, enum descriptions and one console logger factory for the whole process.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Utils.Common
{
    /// <summary>A lock that gives up, with an exception, after a time instead of waiting forever.</summary>
    public struct TimedLock : IDisposable
    {
        private readonly object _target;

        private TimedLock(object target)
        {
            _target = target;
        }

        /// <summary>
        /// Waits at most 10 seconds.
        /// </summary>
        public static TimedLock Lock(object target) => Lock(target, TimeSpan.FromSeconds(10));

        public static TimedLock Lock(object target, TimeSpan timeout)
        {
            // On timeout no TimedLock is returned, so there is nothing to release; on success the
            // caller must dispose it exactly once, on the same thread, to exit the monitor.
            if (!Monitor.TryEnter(target, timeout))
                throw new TimeoutException("Timeout waiting for lock");
            return new TimedLock(target);
        }

        public void Dispose() => Monitor.Exit(_target);
    }

    public static class StaticText
    {
        public const string TICKET_NONE_REGION = "PRJ-";
        public const string TICKET_MANUAL_REGION = "M-";
        public const string TICKET_CODE_REGION = "C-";
        public const string TICKET_REGION_DELIMITER = "-";
    }

    public static class CtrlPanelInfoConstants
    {
        public const string REQUIRED_TEXT_KEY = "Label.Required";
    }

    public static class Format
    {
        /// <summary>
        /// Gives whole seconds with no fraction or zone, and ignores DateTime.Kind; the invariant
        /// culture keeps the separators the same on every machine.
        /// </summary>
        public static string FormatISODateTime(DateTime dateTime) => dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
    }

    public static class EnumExtensions
    {
        /// <summary>The value's [Description], else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            // A flags combination or an undefined value has no field of that name (ToString gives
            // "A, B" or a number), so the name text is returned.
            var field = value.GetType().GetField(value.ToString());
            return field != null && Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute d
                ? d.Description
                : value.ToString();
        }
    }

    public static class AppLogger
    {
        /// <summary>
        /// Built once by the static initializer and shared by every logger made here.
        /// </summary>
        private static readonly ILoggerFactory Factory = LoggerFactory.Create(builder => builder.AddSimpleConsole());

        /// <summary>
        /// A null type gives the category "PELDEBEX".
        /// </summary>
        public static ILogger CreateLogger(Type type) => Factory.CreateLogger(type?.FullName ?? "PELDEBEX");
    }
}
