using System.Collections.Generic;
using System.Drawing;

namespace PortalGeneratorStandaloneUI.Properties
{
    /// <summary>
    /// The form's images, embedded as PNG files under src/Resources and loaded once each. They
    /// are plain placeholders of one colour: the check green, the cross red, the logos blue.
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<string, Bitmap> _images = new Dictionary<string, Bitmap>();

        private static Bitmap Load(string name)
        {
            lock (_images)
            {
                Bitmap image;
                if (!_images.TryGetValue(name, out image))
                {
                    image = new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("PortalGeneratorStandaloneUI.Resources." + name + ".png"));
                    _images.Add(name, image);
                }
                return image;
            }
        }

        internal static Bitmap _24_em_check { get { return Load("24_em_check"); } }
        internal static Bitmap _24_em_cross { get { return Load("24_em_cross"); } }
        internal static Bitmap collab_logo_square { get { return Load("collab_logo_square"); } }
        internal static Bitmap collab_logo_welcome { get { return Load("collab_logo_welcome"); } }
    }
}
