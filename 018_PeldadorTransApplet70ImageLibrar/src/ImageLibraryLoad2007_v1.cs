/*
 * Declares a class whose only member is an empty parameterless constructor.
 */
namespace Peldador.TransApplet70.ImageLibrary70
{
	public class ImageLibraryLoad2007_v1
	{
		public ImageLibraryLoad2007_v1()
		{
		}
	}
}
