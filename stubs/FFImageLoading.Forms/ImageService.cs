// Stand-in for FFImageLoading (Xamarin.FFImageLoading, .Forms, .Transformations): only the members
// the app calls. The image work itself (decode, downsample, rotate, JPEG encode) is done by SkiaSharp.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FFImageLoading.Work;
using SkiaSharp;

namespace FFImageLoading
{
    public interface IImageService
    {
        TaskParameter LoadFile(string filepath);
        TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream);
    }

    public class ImageService : IImageService
    {
        public static IImageService Instance { get; } = new ImageService();

        public TaskParameter LoadFile(string filepath)
        {
            return new TaskParameter(ct => Task.FromResult<Stream>(File.OpenRead(filepath)));
        }

        public TaskParameter LoadStream(Func<CancellationToken, Task<Stream>> stream)
        {
            return new TaskParameter(stream);
        }
    }

    public static class TaskParameterExtensions
    {
        /// <summary>
        /// Decodes the source, scales it down to the requested width keeping the aspect ratio
        /// (a narrower image keeps its size), applies the rotation and returns it as JPEG.
        /// </summary>
        public static async Task<Stream> AsJPGStreamAsync(this TaskParameter parameters, int quality)
        {
            SKBitmap source;
            using (var input = await parameters.Source(CancellationToken.None))
            {
                source = SKBitmap.Decode(input);
            }
            if (source == null)
            {
                throw new InvalidOperationException("Image could not be decoded");
            }

            using (source)
            {
                var bitmap = source;
                if (parameters.Width > 0 && source.Width > parameters.Width)
                {
                    int height = (int)Math.Round((double)source.Height * parameters.Width / source.Width);
                    bitmap = source.Resize(new SKImageInfo(parameters.Width, Math.Max(1, height)), new SKSamplingOptions(SKFilterMode.Linear, SKMipmapMode.Linear));
                }

                double degrees = parameters.Rotation % 360;
                if (degrees != 0)
                {
                    bitmap = Rotate(bitmap, degrees);
                }

                using (bitmap == source ? null : bitmap)
                using (var image = SKImage.FromBitmap(bitmap))
                using (var data = image.Encode(SKEncodedImageFormat.Jpeg, quality))
                {
                    return new MemoryStream(data.ToArray());
                }
            }
        }

        static SKBitmap Rotate(SKBitmap bitmap, double degrees)
        {
            double radians = Math.PI * degrees / 180;
            double sin = Math.Abs(Math.Sin(radians)), cos = Math.Abs(Math.Cos(radians));
            int width = (int)Math.Round(bitmap.Width * cos + bitmap.Height * sin);
            int height = (int)Math.Round(bitmap.Width * sin + bitmap.Height * cos);
            var rotated = new SKBitmap(width, height);
            using (var canvas = new SKCanvas(rotated))
            {
                canvas.Clear(SKColors.Black);
                canvas.Translate(width / 2f, height / 2f);
                canvas.RotateDegrees((float)degrees);
                canvas.Translate(-bitmap.Width / 2f, -bitmap.Height / 2f);
                canvas.DrawBitmap(bitmap, 0, 0);
            }
            return rotated;
        }
    }
}

namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }

    public class TaskParameter
    {
        internal Func<CancellationToken, Task<Stream>> Source { get; }
        internal int Width { get; private set; }
        internal double Rotation { get; private set; }

        internal TaskParameter(Func<CancellationToken, Task<Stream>> source)
        {
            Source = source;
        }

        /// <summary>
        /// This stub takes only a width, while FFImageLoading's DownSample also takes a height and
        /// an upscale flag.
        /// </summary>
        public TaskParameter DownSample(int width)
        {
            Width = width;
            return this;
        }

        public TaskParameter Transform(ITransformation transformation)
        {
            // This stub keeps only rotations and silently drops any other transformation, while
            // FFImageLoading applies every transformation it is given.
            if (transformation is Transformations.RotateTransformation rotate)
            {
                Rotation += rotate.Degrees;
            }
            return this;
        }
    }
}

namespace FFImageLoading.Transformations
{
    public class RotateTransformation : Work.ITransformation
    {
        internal double Degrees { get; }

        public RotateTransformation(double degrees)
        {
            Degrees = degrees;
        }
    }
}
