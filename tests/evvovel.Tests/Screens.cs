/*
 * Test helpers that read a text dump of the program's screen and make a sample photo file. After
 * finds a line below an anchor by its kind and label and returns the number in the brackets at its
 * start. Photo draws a picture, saves it as a JPEG in a new temp folder and returns the file's
 * path.
 */
using System;
using System.IO;
using System.Linq;
using SkiaSharp;

namespace evvovel.Tests
{
    static class Screens
    {
        /// <summary>The number of the first `kind` line after the line holding `near` whose text is `text`.</summary>
        public static string After(string screen, string near, string text, string kind = "button")
        {
            var lines = screen.Split('\n');
            int start = Array.FindIndex(lines, l => l.Contains(near));
            if (start < 0)
            {
                throw new InvalidOperationException("not on the screen: " + near + "\n" + screen);
            }
            // The search includes the anchor line itself, and First throws if no line below
            // matches.
            var line = lines.Skip(start).First(l => l.Contains("] " + kind) && l.TrimEnd().EndsWith(": " + text));
            // Example: "  [12] button: Save" trims to "[12] button: Save", where ']' is at 3, so
            // Substring(1, 2) gives "12".
            return line.Trim().Substring(1, line.Trim().IndexOf(']') - 1);
        }

        /// <summary>A JPEG photo as a phone camera takes it (wider than 1280 px).</summary>
        public static string Photo()
        {
            var path = Path.Combine(Directory.CreateTempSubdirectory("evvovel-photo-").FullName, "kamera.jpg");
            using var bitmap = new SKBitmap(2000, 1500);
            // The canvas is disposed before the bitmap is turned into an image, so the drawing is
            // finished first.
            using (var canvas = new SKCanvas(bitmap))
            {
                canvas.Clear(SKColors.SkyBlue);
                canvas.DrawRect(600, 500, 800, 700, new SKPaint { Color = SKColors.SaddleBrown });
            }
            using var image = SKImage.FromBitmap(bitmap);
            File.WriteAllBytes(path, image.Encode(SKEncodedImageFormat.Jpeg, 90).ToArray());
            return path;
        }
    }
}
