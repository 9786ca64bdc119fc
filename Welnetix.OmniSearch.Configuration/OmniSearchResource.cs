/*
 * Loads images and icons by name through the assembly's generated resource class, using its
 * ResourceManager and Culture.
 */
using System;

namespace Welnetix.OmniSearch.Configuration
{
    public class OmniSearchResource
    {
        public OmniSearchResource()
        {
        }

        /// <summary>
        /// Retrieve an image resource
        /// </summary>
        /// <param name="name">The name</param>
        public static System.Drawing.Bitmap GetImage(System.String name)
        {
            // GetObject returns null for an unknown name, and a found object of another type makes
            // the cast throw.
            return (System.Drawing.Bitmap)global::Welnetix.OmniSearch.Configuration.Properties.Resources.ResourceManager.GetObject(name, global::Welnetix.OmniSearch.Configuration.Properties.Resources.Culture);
        }

        /// <summary>
        /// Retrieve an icon resource
        /// </summary>
        /// <param name="name">The name</param>
        public static System.Drawing.Icon GetIcon(System.String name)
        {
            // Same lookup cast to Icon, so a bitmap stored under name throws here.
            return (System.Drawing.Icon)global::Welnetix.OmniSearch.Configuration.Properties.Resources.ResourceManager.GetObject(name, global::Welnetix.OmniSearch.Configuration.Properties.Resources.Culture);
        }
    }
}
