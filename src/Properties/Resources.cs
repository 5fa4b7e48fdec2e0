/*
 * The library's own resources: the About background images and the plug-in example project.
 * Their originals are not part of this repository, so the images are blank and the example is
 * empty.
 */
using System.Drawing;

namespace Common.Properties
{
    internal static class Resources
    {
        internal static Bitmap About { get { return new Bitmap(566, 275); } }
        internal static Bitmap Default { get { return new Bitmap(566, 275); } }
        internal static byte[] PluginDemo { get { return new byte[0]; } }
    }
}
