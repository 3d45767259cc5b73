// Stand-in for FFImageLoading.Forms.CachedImage: an Image; the host renders and fetches its source.
using System;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public TimeSpan? CacheDuration { get; set; }
    }
}
