/*
 * Loads an image from this assembly's embedded resources by its full resource ID, which XAML can
 * give as the extension's content; a blank ID yields no image source.
 */
using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace IXLANO.GALTAZO.Terminal
{
    /// <summary>
    /// XAML markup extension for an image embedded in this assembly, e.g.
    /// {local:EmbeddedImage ResourceId=IXLANO.GALTAZO.Terminal.Images.ixlano_logo.png}.
    /// </summary>
    [ContentProperty(nameof(ResourceId))]
    public class EmbeddedImage : IMarkupExtension<ImageSource>
    {
        public string ResourceId { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrWhiteSpace(ResourceId))
            {
                return null;
            }

            // The assembly is taken from this type, so the ID must name a resource compiled into
            // the same assembly as EmbeddedImage, with its full dotted name.
            return ImageSource.FromResource(ResourceId, typeof(EmbeddedImage).GetTypeInfo().Assembly);
        }

        /// <summary>
        /// The XAML loader may call the non-generic member; forwarding keeps both paths identical.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
