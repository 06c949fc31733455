// Stand-in for the rest of the Windows Runtime that src/ calls: suspension, launch, languages,
// events, the dispatcher (which runs its work at once, with no threads) and the accelerometer, a
// device that hands on each reading it is given.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.ApplicationModel
{
    public class SuspendingEventArgs
    {
        public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation();
    }

    public class SuspendingOperation
    {
        public SuspendingDeferral GetDeferral()
        {
            return new SuspendingDeferral();
        }
    }

    public class SuspendingDeferral
    {
        public void Complete()
        {
        }
    }
}

namespace Windows.ApplicationModel.Activation
{
    public class LaunchActivatedEventArgs
    {
        public string Arguments { get; set; }
    }
}

namespace Windows.Globalization
{
    public static class ApplicationLanguages
    {
        public static IReadOnlyList<string> Languages => new[] { CultureInfo.CurrentUICulture.Name };
    }
}

namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}

namespace Windows.UI.Core
{
    public enum CoreDispatcherPriority
    {
        Normal
    }

    public class CoreDispatcher
    {
        public Task RunAsync(CoreDispatcherPriority priority, Action agileCallback)
        {
            agileCallback();
            return Task.CompletedTask;
        }
    }

    public class VisibilityChangedEventArgs
    {
        public bool Visible { get; set; }
    }
}

namespace Windows.Devices.Sensors
{
    public class Accelerometer
    {
        private static readonly Accelerometer device = new Accelerometer();

        public uint MinimumReportInterval => 16;
        /// <summary>
        /// This stub stores the value but never uses it, because readings arrive only through
        /// Report; the real sensor paces its readings by this interval.
        /// </summary>
        public uint ReportInterval { get; set; }
        public event TypedEventHandler<Accelerometer, AccelerometerReadingChangedEventArgs> ReadingChanged;

        /// <summary>
        /// This stub always returns the one device, unlike the Windows Runtime, which returns null
        /// on a phone without an accelerometer.
        /// </summary>
        public static Accelerometer GetDefault()
        {
            return device;
        }

        /// <summary>One reading of the device, in g, handed to the subscribers.</summary>
        public void Report(double x, double y, double z)
        {
            var reading = new AccelerometerReading { AccelerationX = x, AccelerationY = y, AccelerationZ = z };
            this.ReadingChanged?.Invoke(this, new AccelerometerReadingChangedEventArgs { Reading = reading });
        }
    }

    public class AccelerometerReadingChangedEventArgs
    {
        public AccelerometerReading Reading { get; set; }
    }

    public class AccelerometerReading
    {
        public double AccelerationX { get; set; }
        public double AccelerationY { get; set; }
        public double AccelerationZ { get; set; }
    }
}
