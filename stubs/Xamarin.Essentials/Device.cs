// Device stand-in for Xamarin.Essentials: the members the app calls, answered by this machine.
// EVVOVEL_LOCATION ("lat,lon" or "lat,lon,accuracy_m") is the GPS fix, unset = no fix;
// EVVOVEL_PHOTO is the JPEG the camera takes, unset = the user cancels;
// EVVOVEL_PDF is the PDF the document picker picks, unset = the user cancels.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : Exception
    {
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class FeatureNotEnabledException : Exception
    {
        public FeatureNotEnabledException(string message) : base(message) { }
    }

    public class PermissionException : Exception
    {
        public PermissionException(string message) : base(message) { }
    }

    /// <summary>
    /// Only Best is defined in this stub, while Xamarin.Essentials also has Default, Lowest, Low,
    /// Medium and High.
    /// </summary>
    public enum GeolocationAccuracy
    {
        Best = 5,
    }

    public class GeolocationRequest
    {
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
            DesiredAccuracy = accuracy;
            Timeout = timeout;
        }

        public GeolocationAccuracy DesiredAccuracy { get; }
        public TimeSpan Timeout { get; }
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Accuracy { get; set; }
    }

    public static class Geolocation
    {
        const double DefaultAccuracy = 10;

        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(ReadFix());

        public static Task<Location> GetLocationAsync() => Task.FromResult(ReadFix());

        /// <summary>
        /// The request's accuracy and timeout are ignored in this stub, unlike Xamarin.Essentials,
        /// which uses them when asking the device for a fix.
        /// </summary>
        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return Task.FromResult(ReadFix());
        }

        static Location ReadFix()
        {
            var value = Environment.GetEnvironmentVariable("EVVOVEL_LOCATION");
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            var parts = value.Split(',');
            return new Location
            {
                Latitude = double.Parse(parts[0].Trim(), CultureInfo.InvariantCulture),
                Longitude = double.Parse(parts[1].Trim(), CultureInfo.InvariantCulture),
                Accuracy = parts.Length > 2 ? double.Parse(parts[2].Trim(), CultureInfo.InvariantCulture) : DefaultAccuracy,
            };
        }
    }

    public class FileResult
    {
        readonly string fullPath;

        public FileResult(string fullPath, string contentType, string fileName = null)
        {
            this.fullPath = fullPath;
            ContentType = contentType;
            FileName = fileName ?? Path.GetFileName(fullPath);
        }

        public string FileName { get; }
        public string ContentType { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(fullPath));
    }

    public static class MediaPicker
    {
        static int counter;

        public static Task<FileResult> CapturePhotoAsync()
        {
            var path = Environment.GetEnvironmentVariable("EVVOVEL_PHOTO");
            if (string.IsNullOrWhiteSpace(path))
            {
                return Task.FromResult<FileResult>(null);
            }
            // A camera names each shot anew.
            var name = "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture) + "_" + Interlocked.Increment(ref counter) + ".jpg";
            return Task.FromResult(new FileResult(path, "image/jpeg", name));
        }
    }

    public class FilePickerFileType
    {
        public static FilePickerFileType Pdf { get; } = new FilePickerFileType();
    }

    public class PickOptions
    {
        public string PickerTitle { get; set; }
        public FilePickerFileType FileTypes { get; set; }
    }

    public static class FilePicker
    {
        /// <summary>
        /// The picker title and file types in options are ignored in this stub, unlike
        /// Xamarin.Essentials, which uses them for the system picker and its filter.
        /// </summary>
        public static Task<FileResult> PickAsync(PickOptions options)
        {
            var path = Environment.GetEnvironmentVariable("EVVOVEL_PDF");
            if (string.IsNullOrWhiteSpace(path))
            {
                return Task.FromResult<FileResult>(null);
            }
            return Task.FromResult(new FileResult(path, "application/pdf"));
        }
    }

    public static class FileSystem
    {
        public static string CacheDirectory
        {
            get
            {
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "cache");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Manufacturer is a fixed value and Model is the machine name in this stub, unlike
        /// Xamarin.Essentials, which reports the phone's own.
        /// </summary>
        public static string Manufacturer => "stand-in";
        public static string Model => Environment.MachineName;
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
    }

    /// <summary>
    /// The system browser: the stand-in shows each address it is asked to open.
    /// </summary>
    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.Out.WriteLine("[browser] " + uri);
            return Task.CompletedTask;
        }
    }
}
